/*
 * Holds the garage's foam prefab, effects, tool bar, tutorial hands, indexed colliders and
 * garbage; each Awake makes itself _instance.
 */
using UnityEngine;

public class GarageAlienshipWash : MonoBehaviour
{
    public static GarageAlienshipWash _instance;

    public GameObject prefab;
    public GameObject[] particleEffects;
    public GameObject[] bottomElemetns;
    public GameObject[] handForTut;
    public GameObject[] ColliderElements;
    public GameObject[] binGarbage;

    void Awake()
    {
        _instance = this;
    }
}
