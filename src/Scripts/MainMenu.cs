/*
 * Holds the spaceship being repaired; each Awake makes itself _instance.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public static MainMenu _instance;

    public GameObject spaceship_Repair;

    void Awake()
    {
        _instance = this;
    }
}
