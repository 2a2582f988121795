/*
 * Holds the garage's current stage as an ObjectState, ShopMod by default as the enum's zero value;
 * each Awake makes itself _instance.
 */
using UnityEngine;

public class GarageManager : MonoBehaviour
{
    public static GarageManager _instance;

    public ObjectState currentState;

    public enum ObjectState
    {
        ShopMod,
        Shop,
        Dust,
        WeldingMachine,
        Scanner,
        SiliconTube,
        Hammer,
        PaintSprayBottle,
        BrushOil,
        BinGarbage,
        Vaccum
    }

    void Awake()
    {
        _instance = this;
    }
}
