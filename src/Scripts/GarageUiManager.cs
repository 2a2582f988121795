/*
 * Holds the scanner light and both join popups; each Awake makes itself _instance.
 */
using UnityEngine;

public class GarageUiManager : MonoBehaviour
{
    public static GarageUiManager _instance;

    public GameObject _color_change_Scanner;
    public GameObject _spring_Join_Popup;
    public GameObject _wire_Join_Popup;

    void Awake()
    {
        _instance = this;
    }
}
