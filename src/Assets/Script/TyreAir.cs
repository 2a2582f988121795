/*
 * Simulates inflating the front or rear tyre chosen by CarBodyShopManager and shows the rounded
 * pressure in a Text. Each CountDownStart call raises that tyre's PSI, copies it into the static
 * timeLeft and checks the thresholds in LevelFinished, so it is meant to be called repeatedly
 * while the pump runs. Between 33 and 40 it triggers air-pump routine 3. Above 50 the tyre bursts:
 * the tyre is marked damaged, the nut colliders are re-enabled, the tyre is squashed, and its PSI
 * and the inflation state reset.
 */
using UnityEngine;
using UnityEngine.UI;


public class TyreAir : MonoBehaviour
{
    /// <summary>
    /// Awake keeps the first instance and destroys the GameObject of any later one.
    /// </summary>
    public static TyreAir _instance             = null;

    public AudioClip        PressureClip;
    public Text             text;

    public static bool      isInflating;
    public static float     timeLeft;
    public float            fPSI,rPSI;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
    public void CountDownStart()
    {
        if(CarBodyShopManager._instance.TireIn == CarBodyShopManager.WhichTires.Front)
        {
            // Each call adds the frame time plus 0.2, about 0.217 at 60 fps, so going from 0 to
            // past 50 takes roughly 231 calls.
            fPSI = fPSI + Time.deltaTime + 0.2f;
            timeLeft = fPSI;
        }
        else if(CarBodyShopManager._instance.TireIn == CarBodyShopManager.WhichTires.Rear)
        {
            rPSI = rPSI + Time.deltaTime + 0.2f;
            timeLeft = rPSI;
        }
        text.text           = "" + Mathf.Round(timeLeft);
        // If TireIn is neither Front nor Rear, timeLeft keeps its last value.
        LevelFinished();
    }
    void OnEnable()
    {
        // OnEnable and OnDisable both reset the clip and the scale, so the next showing starts at
        // normal size.
        GetComponent<AudioSource>().clip    = PressureClip;
        transform.localScale                = Vector3.one;
    }
    void OnDisable()
    {
        GetComponent<AudioSource>().clip    =   PressureClip;
        transform.localScale                =   Vector3.one;
    }
    public void LevelFinished()
    {
        // Nothing happens unless isInflating was set elsewhere.
        if (isInflating)
        {
            if (timeLeft < 33)
            {
                //Slow Inflating
            }
            // Both bounds are strict, so exactly 33 and everything from 40 through 50 trigger
            // nothing.
            if (timeLeft >33 && timeLeft < 40) // Foam
            {
                CarBodyShopManager._instance.CallAirPubpRoutine(3);
            }
            else if (timeLeft > 50)
            {

                CarBodyShopManager._instance.CallAirPubpRoutine(1);
                CarBodyShopManager._instance.aircheckTyre.SetActive(false);
                // Clearing these stops further threshold checks until inflation starts again.
                isInflating = false;
                timeLeft    = 0;
                CarBodyShopManager._instance.AudioClass.PlayTyreExplodinSoud();
                CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.gunTool);
                CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite =CarBodyShopManager._instance.psiSprites[0];
                if (CarBodyShopManager._instance.TireIn == CarBodyShopManager.WhichTires.Front)
                {
                    // The front tyre uses Nuts 0 and 1 and tireRenderer[0]; the rear uses Nuts 2
                    // and 3 and tireRenderer[1].
                    CarBodyShopManager._instance.StatOTire1 = CarBodyShopManager.T1is.damaged;
                    CarBodyShopManager._instance.airPumpBtn.GetComponent<OtherObjectCollison>().is1Done = false;
                    CarBodyShopManager._instance.Nuts[0].GetComponent<BoxCollider>().enabled    = true;
                    CarBodyShopManager._instance.Nuts[1].GetComponent<BoxCollider>().enabled    = true;
                    CarBodyShopManager._instance.tireRenderer[0].transform.localScale           = new Vector3(0.9f,0.97f,1);
                    // Resetting the PSI means the next inflation of this tyre starts from zero.
                    fPSI = 0;

                }
                else if (CarBodyShopManager._instance.TireIn == CarBodyShopManager.WhichTires.Rear)
                {
                    CarBodyShopManager._instance.StatOTire2 = CarBodyShopManager.T2is.damaged;
                    CarBodyShopManager._instance.airPumpBtn.GetComponent<OtherObjectCollison>().is2Done = false;
                    CarBodyShopManager._instance.Nuts[2].GetComponent<BoxCollider>().enabled    = true;
                    CarBodyShopManager._instance.Nuts[3].GetComponent<BoxCollider>().enabled    = true;
                     CarBodyShopManager._instance.tireRenderer[1].transform.localScale           = new Vector3(0.9f,0.97f,1);
                    rPSI = 0;
                }
            }
           
          
        }
    }
}
