/*
 * Holds the scanner popups' cut and joined springs and wires, paired by part; each Awake makes
 * itself _instance.
 */
using UnityEngine;

public class Scan : MonoBehaviour
{
    public static Scan _instance;

    public GameObject _cut_Spring_First, _joined_Spring_First;
    public GameObject _cut_Spring_Second, _joined_Spring_Second;
    public GameObject _cut_Wire_Red, _joined_Wire_Red;
    public GameObject _cut_Wire_Green, _joined_Wire_Green;
    public GameObject _cut_wire_Yellow, _joined_Wire_Yellow;

    void Awake()
    {
        _instance = this;
    }
}
