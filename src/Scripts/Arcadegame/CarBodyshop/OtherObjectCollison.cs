/*
 * Drives the car body shop mini-game tools by reacting to trigger contacts. The same component
 * sits on each tool object and picks its behaviour from that object's name (Gun, Hammer, Vaccum,
 * Handle, AirPumpWire, Welding, SiliconTube, BufferMachine) together with
 * CarBodyShopManager._instance.currentStates. Trigger callbacks either start one-shot work, such
 * as loosening nuts, starting a dent or starting a fuel fill, or apply progress on every physics
 * step, such as shrinking weld spots and oil, fading cracks and filling drops. Update runs the
 * timed fuel fill and dent fade, and each counter's goal advances currentStates, moves the guide
 * arrow and adds stars. The transitions set here run Welding, Hammer, SiliconTube, BufferMachine,
 * Vaccum, GameOver, and GameOver() runs once both the oil is vacuumed and the petrol filled, in
 * either order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
/// <summary>
/// Every Unity message below is shared by all tools, so each branch tests the object's name first;
/// renaming a tool object in the scene leaves its branch unreachable.
/// </summary>
public class OtherObjectCollison : MonoBehaviour
{
    public Vector3 current_Pos;
    /// <summary>
    /// Static, so shared by every tool instance: set by the Gun on entering anything and by the air
    /// pump wire while it touches a tyre, and cleared by any instance's OnTriggerExit.
    /// </summary>
    public static bool enter_Collision = false;
    /// <summary>
    /// Countdown in seconds reused by two features: the fuel fill on the Handle instance and the
    /// dent fade on the Hammer instance. Awake copies its starting value into maxTimeToFillFuel,
    /// which Update uses to restore it after a dent and to compute fade fractions.
    /// </summary>
    public float TimeToFillFuel;
    float maxTimeToFillFuel;
    /// <summary>
    /// True from a dent hit until its fade finishes; while set, touching another dent does not
    /// start a second fade.
    /// </summary>
    bool IsHammering;
    bool IsRoof;
    /// <summary>
    /// Set by MoveToPos once the gauge reaches its fill position; Update then counts the fuel down.
    /// </summary>
    bool IsFuelFilling;
    /// <summary>
    /// Images of the dent being faded: ImageMin fades out and ImagePlus, when present, fades in.
    /// </summary>
    Image ImagePlus;
    Image ImageMin;
    public int countSecond;
    /// <summary>
    /// Distinct positions of hammered dents; StarForHammer places a star on each and then clears
    /// the list.
    /// </summary>
    List<Vector3> hammerPoints = new List<Vector3>();

    /// <summary>
    /// One flag per nut for the Rigidbody coroutines; static so each nut adds to fCount or rCount
    /// once, however many instances run them.
    /// </summary>
    public static bool first, second, third, fourth;

    public float iRot = 35f;
    /// <summary>
    /// Meaning depends on the instance: on the Gun fCount and rCount count loosened front and rear
    /// nuts, on the Hammer fCount counts finished dents; wCount counts weld spots, stCount counts
    /// silicon drops (filled on the tube, cleared on the buffer) and krackCount counts faded
    /// cracks.
    /// </summary>
    public int fCount,rCount, hCount, wCount, stCount, krackCount;
    /// <summary>
    /// Drops filled by the silicon tube; their colliders are re-enabled when that stage ends so the
    /// buffer can touch them.
    /// </summary>
    public List<GameObject> dropList;
    /// <summary>
    /// On the Hammer these decide which sibling images pair up for dents named 1 and 2; on the air
    /// pump wire they mark a tyre brought into the replaced pressure window.
    /// </summary>
    public bool is2Done, is1Done;


    /// <summary>
    /// Opens the tyre selection panel after 0.8 seconds for the axle that has two loosened nuts
    /// while its tyre is still damaged; the front is tested first and the rear only if the front
    /// does not match. Counts are tested before the wait and reset to 0 after the panel opens, so
    /// each pair opens it once. The rear case also re-enables the air pump button.
    /// </summary>
    IEnumerator ActivateTyreSelection()
    {
        if (fCount == 2 && CarBodyShopManager._instance.StatOTire1 == CarBodyShopManager.T1is.damaged)
        {
            yield return new WaitForSeconds(0.8f);
            CarBodyShopManager._instance.tyresSelectionPanel.SetActive(true);
            fCount = 0;
        }
        else if (rCount == 2 && CarBodyShopManager._instance.StatOTire2 == CarBodyShopManager.T2is.damaged)
        {
            yield return new WaitForSeconds(0.8f);
            CarBodyShopManager._instance.tyresSelectionPanel.SetActive(true);
            if (!CarBodyShopManager._instance.airPumpTool.GetComponent<Button>().enabled)
                CarBodyShopManager._instance.airPumpTool.GetComponent<Button>().enabled = true;
            rCount = 0;
        }
        Debug.Log("ActivateTyreSelection Routine()");
    }

    /// <summary>
    /// Handles the first contact of a tool. The branch is chosen by this object's name, and for the
    /// Hammer and Vaccum also by the current tool state; the last branch is chosen by the touched
    /// tyre's name instead.
    /// </summary>
    private void OnTriggerEnter(Collider collisionInfo)
    {
        if (name == "Gun")
        {
            enter_Collision = true;
            // Only registered nuts count, and none while the tyre panel is flagged open. Disabling
            // the nut's collider makes each nut register once; ScrewInt indexes NutBool, where 0
            // and 1 form the front pair and 2 and 3 the rear pair.
            if (CarBodyShopManager._instance.Nuts.Contains(collisionInfo.gameObject) && !CarBodyShopManager._instance.IsTyreSelectionOpen)
            {
                collisionInfo.GetComponent<Animator>().SetTrigger("1");
                collisionInfo.GetComponent<BoxCollider>().enabled = false;
                CarBodyShopManager._instance.NutBool[collisionInfo.GetComponent<NutScript>().ScrewInt] = true;
                // Both pairs are checked on every nut. The hit that completes the front pair sets
                // fCount to 2 and flags the panel open, and that flag blocks further nut hits
                // while it stays true.
                if (CarBodyShopManager._instance.NutBool[0] && CarBodyShopManager._instance.NutBool[1])
                {
                    Debug.Log("NutBool 0 is " + CarBodyShopManager._instance.NutBool[0]);
                    Debug.Log("NutBool 1 is " + CarBodyShopManager._instance.NutBool[1]);
                    fCount = 2;
                    CarBodyShopManager._instance.IsTyreSelectionOpen = true;
                    CarBodyShopManager._instance.TireIn = CarBodyShopManager.WhichTires.Front;
                    StartCoroutine(ActivateTyreSelection());
                }
                if (CarBodyShopManager._instance.NutBool[2] && CarBodyShopManager._instance.NutBool[3])
                {
                    rCount = 2;
                    CarBodyShopManager._instance.IsTyreSelectionOpen = true;
                    CarBodyShopManager._instance.TireIn = CarBodyShopManager.WhichTires.Rear;
                    StartCoroutine(ActivateTyreSelection());
                    Debug.Log("NutBool 2 is " + CarBodyShopManager._instance.NutBool[2]);
                    Debug.Log("NutBool 3 is " + CarBodyShopManager._instance.NutBool[3]);
                }
                CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
                CarBodyShopManager._instance.AudioClass.PlayScrewAirGunSound();
            }
        }

        //hammer and dent
        else if (name == "Hammer" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Hammer)
        {
            if (collisionInfo.tag == "Dent")
            {
                // While a dent is still fading, a newly touched dent is left enabled and only gets
                // the arrow call below, so it can be hammered later.
                if (!IsHammering)
                {
                    IsRoof = false;
                    ImageMin = null;
                    ImagePlus = null;
                    // Choose the images to cross-fade. Fender and Bonnet only fade out their own
                    // image; Roof fades its own image out and its first child in, and IsRoof makes
                    // Update copy both alphas to the dirt layers.
                    if (collisionInfo.name == "Fender" || collisionInfo.name == "Bonnet")
                    {
                        ImageMin = collisionInfo.GetComponent<Image>();
                    }
                    else if (collisionInfo.name == "Roof")
                    {
                        ImageMin = collisionInfo.GetComponent<Image>();
                        ImagePlus = collisionInfo.transform.GetChild(0).GetComponent<Image>();
                        IsRoof = true;
                    }
                    else if (collisionInfo.name == "1")
                    {
                        if (!is2Done)
                        {
                            ImagePlus = collisionInfo.GetComponent<Image>();
                            ImageMin = collisionInfo.transform.parent.GetChild(0).GetComponent<Image>();
                        }

                        else
                        {
                            ImageMin = collisionInfo.transform.parent.GetChild(2).GetComponent<Image>();
                            ImagePlus = collisionInfo.transform.parent.GetChild(3).GetComponent<Image>();
                        }
                        is1Done = true;
                    }
                    else if (collisionInfo.name == "2")
                    {
                        ImageMin = collisionInfo.GetComponent<Image>();
                        if (!is1Done)
                        {
                            ImagePlus = collisionInfo.GetComponent<Image>();
                            ImageMin = collisionInfo.transform.parent.GetChild(0).GetComponent<Image>();
                        }
                        else
                        {
                            ImageMin = collisionInfo.transform.parent.GetChild(1).GetComponent<Image>();
                            ImagePlus = collisionInfo.transform.parent.GetChild(3).GetComponent<Image>();
                        }

                            is2Done = true;
                    }

                    // The dent leaves the arrow's target list and its collider is disabled, so it
                    // can be hammered only once; repeated positions are skipped because
                    // StarForHammer adds one star per entry.
                    CarBodyShopManager._instance.HammerPositions.Remove(collisionInfo.gameObject);
                    IsHammering = true;
                    StartCoroutine(SetHammerActive(collisionInfo.transform.Find("Hammer")));
                    collisionInfo.enabled = false;
                    if (!hammerPoints.Contains(collisionInfo.transform.position))
                    {
                        hammerPoints.Add(collisionInfo.transform.position);
                    }
                }
                CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
            }
        }

        //vaccum
        else if (name == "Vaccum" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Vaccum)
        {
            // Entering the oil only starts the vacuum sound; shrinking happens in OnTriggerStay
            // and the sound stops on exit or completion.
            if (collisionInfo.name == "SpilledOil")
            {
                CarBodyShopManager._instance.AudioClass.PlayVaccumeSound();
            }
        }
        //petrol handle tool
        else if (name == "Handle")
        {
            // First touch of the tank starts the fill. Both colliders are disabled so this runs
            // once; the gauge (child 3 of the petrol tool) grows to 0.4, and MoveToPos slides it
            // to child 1 and sets IsFuelFilling 1.5 seconds later. The tool's own images stay
            // hidden until Update ends the fill.
            if (collisionInfo.name == "OilTank")
            {
                iTween.ScaleTo(CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(3).gameObject, iTween.Hash("x", .4f, "y", .4f, "easeType", "easeInOutQuad", "time", 0.6f));
                GetComponent<BoxCollider>().enabled = false;
                collisionInfo.enabled = false;
                isGauged = true;
                StartCoroutine(MoveToPos(0f, 1));
                collisionInfo.transform.GetChild(0).gameObject.SetActive(true);
                collisionInfo.GetComponent<ButtonBehaviour>().isTankOpen = true;
                CarBodyShopManager._instance.PsudofuelGO.SetActive(true);
                TurnImages(false);
                CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
                CarBodyShopManager._instance.AudioClass.PlayRefuelingSound();
            }
        }
        //air pump tool
        else if (collisionInfo.gameObject.name == "FrontTire" || collisionInfo.gameObject.name == "RearTire")
        {
            if (gameObject.name == "AirPumpWire")
            {
                CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
            }
        }
    }

    IEnumerator SetHammerActive(Transform PsedoHammer)
    {
        GetComponent<Image>().enabled = false;
        CarBodyShopManager._instance.PsudoHammer.transform.position = PsedoHammer.position;
        CarBodyShopManager._instance.PsudoHammer.SetActive(true);
        yield return new WaitForSeconds(TimeToFillFuel);
        CarBodyShopManager._instance.PsudoHammer.SetActive(false);
        GetComponent<Image>().enabled = true;
    }
    /// <summary>
    /// Captures the starting countdown before anything decrements it; both timed features use this
    /// copy to reset and to compute fractions.
    /// </summary>
    void Awake()
    {
        maxTimeToFillFuel = TimeToFillFuel;
    }

    /// <summary>
    /// Shows or hides the tool's own sprites (children 0, 1 and 2 and the first child of child 2);
    /// hidden during the fuel fill and restored when it ends.
    /// </summary>
    void TurnImages(bool SetIt)
    {
        transform.GetChild(0).GetComponent<Image>().enabled = SetIt;
        transform.GetChild(1).GetComponent<Image>().enabled = SetIt;
        transform.GetChild(2).GetComponent<Image>().enabled = SetIt;
        transform.GetChild(2).GetChild(0).GetComponent<Image>().enabled = SetIt;
    }
    /// <summary>
    /// Runs the two timed features started by OnTriggerEnter and MoveToPos; each one counts
    /// TimeToFillFuel down by frame time.
    /// </summary>
    void Update()
    {
        if (IsFuelFilling)
        {
            if (TimeToFillFuel > 0)
            {

                TimeToFillFuel -= Time.deltaTime;
                // Comparing the angle with its clamp tests that the needle's z angle lies within
                // 215 to 346 degrees. Only then is it turned back by deltaTime times remaining
                // time times 11 degrees, so it slows as the fill ends; with 2 seconds left at 60
                // frames per second it turns about 0.37 degrees that frame, and once below 215 it
                // stops.
                if (CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(3).GetChild(0).localEulerAngles.z == Mathf.Clamp(CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(3).GetChild(0).localEulerAngles.z, 215, 346))
                {
                    CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(3).GetChild(0).localEulerAngles
                        -= new Vector3(0f, 0f, Time.deltaTime * TimeToFillFuel * 11f);
                }
            }
            else
            {
                iTween.ScaleTo(CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(3).gameObject, iTween.Hash("x", .1f, "y", .1f,"time",0.51f));
                isGauged = true;
                StartCoroutine(MoveToPos(0f, 0));
                CarBodyShopManager._instance.AddStars(0.2f, CarBodyShopManager._instance.PsudofuelGO.transform.position, true, 7);
                CarBodyShopManager._instance.PsudofuelGO.SetActive(false);

                CarBodyShopManager._instance.oilTank.transform.GetChild(0).gameObject.SetActive(false);

                IsFuelFilling = false;
                TurnImages(true);
                CarBodyShopManager._instance.IsPetrolFilled = true;
                CarBodyShopManager._instance.AudioClass.StopPlayinSound();

                // If the oil was vacuumed first, the state is already GameOver and the game ends
                // here; in the other order the vacuum branch calls GameOver.
                if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.GameOver)
                {
                    GameOver();
                }
            }
        }

        // Cross-fade for the current dent: ImageMin alpha is remaining over max and ImagePlus
        // alpha is elapsed over max. With a 2 second max and 0.5 seconds gone, ImageMin sits at
        // 0.75 and ImagePlus at 0.25; for the roof the same colors go to dirtLayer 0 and 1.
        if (IsHammering){
            Color alpha = ImageMin.color;
            if (TimeToFillFuel > 0)
            {

                TimeToFillFuel -= Time.deltaTime;
                alpha.a = TimeToFillFuel / maxTimeToFillFuel;
                if (ImagePlus != null)
                {
                    Color alphaplus = ImagePlus.color;
                    alphaplus.a = (maxTimeToFillFuel - TimeToFillFuel) / maxTimeToFillFuel;

                    ImagePlus.color = alphaplus;
                    if (IsRoof)
                    {
                        CarBodyShopManager._instance.dirtLayer[1].color = alphaplus;
                        CarBodyShopManager._instance.dirtLayer[0].color = alpha;
                    }
                }
                ImageMin.color = alpha;
            }
            else
            {
                // Fade done: restore the timer, hide the faded image and count the dent. When
                // fCount exceeds 4, the fifth dent if it started at 0, StarForHammer ends the
                // hammer stage.
                IsHammering = false;
                TimeToFillFuel = maxTimeToFillFuel;
                ImageMin.enabled = false;
                fCount++;
                if (fCount > 4)
                {
                    StarForHammer();
                }
                else
                {
                    // Otherwise the arrow points back at the hammer tool when the tool sits within
                    // 0.5 units of its MovementTools original position, and at a random remaining
                    // dent when it is farther away.
                    if (Vector3.Distance(transform.position, GetComponent<MovementTools>().orignalPos) < .5f)
                        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.hammerTool);
                    else
                        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGameObjectForHammer());
                }
            }

        }
    }

    /// <summary>
    /// Applies progress on each physics step while a tool overlaps a target, so the amounts added
    /// or removed per call scale with the fixed timestep rather than the frame rate.
    /// </summary>
    private void OnTriggerStay(Collider collisionInfo)
    {
        //air pump tool
        if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.AirPump)
        {
            // Air pump: only tyres that are not damaged respond. CountDownStart is called on each
            // step while timeLeft is under 50, and timeLeft then picks the result: strictly
            // between 30 and 39 the tyre becomes replaced and shows psiSprites[1], strictly
            // between 40 and 49 the alarm plays and the tyre becomes inflated with psiSprites[2].
            // Values such as 30 or 39.5 change nothing.
            if (collisionInfo.gameObject.name == "FrontTire" || collisionInfo.gameObject.name == "RearTire")
            {
                if (gameObject.name == "AirPumpWire")
                {
                    enter_Collision = true;
                    TyreAir.isInflating = true;
                    if (collisionInfo.gameObject.name == "FrontTire")
                    {
                        if (CarBodyShopManager._instance.StatOTire1 != CarBodyShopManager.T1is.damaged)
                        {
                            Debug.Log("CarBodyShopManager._instance.StatOTire1 == CarBodyShopManager.T1is.replaced ");
                            CarBodyShopManager._instance.TireIn = CarBodyShopManager.WhichTires.Front;
                            CarBodyShopManager._instance.aircheckTyre.gameObject.SetActive(true);
                            // Keeps the gauge's clip as it is before the alarm clip may replace it
                            // below.
                            TempAudioClip = CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().clip;
                            if (TyreAir.timeLeft < 50.0f && TyreAir.isInflating)
                            {
                                TyreAir._instance.CountDownStart();
                                if (TyreAir.timeLeft > 30.0f && TyreAir.timeLeft < 39.0f)
                                {
                                    CarBodyShopManager._instance.StatOTire1 = CarBodyShopManager.T1is.replaced;
                                    CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite = CarBodyShopManager._instance.psiSprites[1];
                                    is1Done = true;
                                    // Starts the tyre's scale tween only if it is not already
                                    // running.
                                    if (!CarBodyShopManager._instance.tireRenderer[0].GetComponent<TweenScale>().isActiveAndEnabled)
                                        CarBodyShopManager._instance.tireRenderer[0].GetComponent<TweenScale>().enabled = true;
                                }
                                else if (TyreAir.timeLeft > 40.0f && TyreAir.timeLeft < 49.0f && TyreAir.isInflating)
                                {
                                    CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().clip = CarBodyShopManager._instance.AirPressureAlarm;
                                    if (!CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().isPlaying)
                                    {
                                        CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().Play();
                                        CarBodyShopManager._instance.aircheckTyre.gameObject.SetActive(true);
                                    }
                                    CarBodyShopManager._instance.StatOTire1 = CarBodyShopManager.T1is.inflated;
                                    CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite = CarBodyShopManager._instance.psiSprites[2];
                                }
                            }
                        }
                    }
                    else if (collisionInfo.gameObject.name == "RearTire")
                    {
                        // Rear tyre mirrors the front branch with StatOTire2, tireRenderer[1] and
                        // is2Done, without saving the clip.
                        if (CarBodyShopManager._instance.StatOTire2 != CarBodyShopManager.T2is.damaged)
                        {
                            CarBodyShopManager._instance.TireIn = CarBodyShopManager.WhichTires.Rear;
                            CarBodyShopManager._instance.aircheckTyre.gameObject.SetActive(true);
                            if (TyreAir.timeLeft < 50.0f && TyreAir.isInflating)
                            {
                                TyreAir._instance.CountDownStart();
                                if (TyreAir.timeLeft > 30.0f && TyreAir.timeLeft < 39.0f)
                                {
                                    CarBodyShopManager._instance.StatOTire2 = CarBodyShopManager.T2is.replaced;
                                    CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite = CarBodyShopManager._instance.psiSprites[1];
                                    is2Done = true;
                                    if (!CarBodyShopManager._instance.tireRenderer[1].GetComponent<TweenScale>().isActiveAndEnabled)
                                        CarBodyShopManager._instance.tireRenderer[1].GetComponent<TweenScale>().enabled = true;
                                }
                                else if (TyreAir.timeLeft > 40.0f && TyreAir.timeLeft < 49.0f && TyreAir.isInflating)
                                {
                                    CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().clip = CarBodyShopManager._instance.AirPressureAlarm;
                                    if (!CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().isPlaying)
                                    {
                                        CarBodyShopManager._instance.aircheckTyre.GetComponent<AudioSource>().Play();
                                        CarBodyShopManager._instance.aircheckTyre.gameObject.SetActive(true);
                                    }
                                    CarBodyShopManager._instance.StatOTire2 = CarBodyShopManager.T2is.inflated;
                                    CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite = CarBodyShopManager._instance.psiSprites[2];
                                }
                            }
                        }
                    }
                    Debug.Log(name + enter_Collision + "Collision.");
                }
            }
        }
        else if (name == "Welding" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Welding)
        {

            // Welding: each step on a spot shows the torch effects (children 0 and 1 of child 0)
            // and shrinks the spot by 0.01 while its x scale is above 0.02, about eight steps from
            // 0.1. The else branch is reached once x is 0.02 or less: the spot is counted, its
            // collider disabled and removed from WeldingPositions, and the arrow moves to a random
            // remaining spot until five are done.
            if (collisionInfo.tag == "Welding")
            {
                transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);

                transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                if (collisionInfo.transform.localScale.x > 0.02f)
                {
                    collisionInfo.transform.localScale -= new Vector3(0.01f, 0.01f, 0f);
                }
                else if (collisionInfo.transform.localScale.x <= 0.2f)
                {
                    wCount++;
                    collisionInfo.GetComponent<BoxCollider>().enabled = false;
                    CarBodyShopManager._instance.WeldingPositions.Remove(collisionInfo.gameObject);
                    if (wCount < 5)
                    {
                        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGOForWelding());
                    }
                }

                // The fifth spot ends the stage: reset the count, switch to Hammer, award stars
                // and call SetupToolSet for the new state.
                if (wCount == 5)
                {
                    wCount = 0;
                    CarBodyShopManager._instance.currentStates = CarBodyShopManager.ToolsState.Hammer;
                    CarBodyShopManager._instance.AddStars(0.3f, collisionInfo.transform.position, true, 7);
                    CarBodyShopManager._instance.SetupToolSet();
                    Debug.Log("Change Tool : Hammer");
                }
                Debug.Log("Welding Now");
            }



        }
        else if (name == "SiliconTube" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.SiliconTube)
        {
            // Silicon: a drop counts only while its x scale is exactly 0.1, its untouched size;
            // the grow tween to 1 and the disabled collider stop it counting twice. The drop
            // leaves its crack's CrackScript list on the drop's grandparent, and an emptied crack
            // leaves CrackForSilicon, with the arrow moving to a random remaining crack.
            if (collisionInfo.tag == "Drop")
            {

                if (collisionInfo.transform.localScale.x == 0.1f)
                {
                    stCount++;
                    iTween.ScaleTo(collisionInfo.gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutQuad", "delay", 0f));
                    dropList.Add(collisionInfo.gameObject);

                    collisionInfo.GetComponent<BoxCollider>().enabled = false;
                    CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
                    GetComponent<MovementTools>().OnlyOnceArrow = true;
                    collisionInfo.transform.parent.parent.GetComponent<CrackScript>().DropList.Remove(collisionInfo.gameObject);

                    if (collisionInfo.transform.parent.parent.GetComponent<CrackScript>().DropList.Count > 0)
                    {

                    }
                    else
                    {
                        CarBodyShopManager._instance.CrackForSilicon.Remove(collisionInfo.transform.parent.parent.gameObject);
                        if (CarBodyShopManager._instance.CrackForSilicon.Count > 0)
                        {
                            CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGameObjectForSilicon());
                        }
                    }
                    // Returning skips the completion check, so the stage can only end on a later
                    // step that is not a fresh drop.
                    return;
                }
            }
            // More than 45 drops ends the stage: switch to the buffer, reset the count and
            // re-enable every filled drop's collider so the buffer can clear them.
            if (stCount > 45)
            {
                CarBodyShopManager._instance.currentStates = CarBodyShopManager.ToolsState.BufferMachine;
                CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.bufferTool);
                CarBodyShopManager._instance.AddStars(0.3f, collisionInfo.transform.position, true, 7);
                stCount = 0;
                for (int i = 0; i < dropList.Count; i++)
                {
                    dropList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        else if (name == "BufferMachine" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.BufferMachine)
        {

            // Buffer: each drop touched is counted and hidden. Past 46 drops the sound stops, and
            // if four cracks are already gone the stage passes to the vacuum; otherwise the crack
            // branch below switches when the fourth crack fades, so either order finishes the
            // stage.
            if (collisionInfo.tag == "Drop")
            {
                stCount++;
                collisionInfo.gameObject.SetActive(false);
                Debug.Log("not Drop'd");
                if (stCount > 46)
                {
                    CarBodyShopManager._instance.AudioClass.StopPlayinSound();
                    Debug.Log("not Drop'd 3");
                    if (krackCount == 4)
                    {
                        transform.GetChild(0).GetComponent<Rotate>().enabled = false;
                        CarBodyShopManager._instance.currentStates = CarBodyShopManager.ToolsState.Vaccum;
                        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.vaccumTool);
                        CarBodyShopManager._instance.AddStars(0.2f, collisionInfo.transform.position, true, 7);
                        Debug.Log("Drop'd");
                    }
                }
                GetComponent<MovementTools>().OnlyOnceArrow = true;
            }
            // Each step on a crack lowers its alpha by 0.05, about 20 steps from 1 to 0. The else
            // branch runs once alpha is 0 or less: the crack is counted, removed from CrackGOList
            // and its collider disabled, and the arrow goes to a random remaining crack.
            if (collisionInfo.name == "Crack")
            {
                if (collisionInfo.GetComponent<Image>().color.a > 0)
                {
                    collisionInfo.GetComponent<Image>().color -= new Color(0f, 0f, 0f, 0.05f);
                    Debug.Log(" not Krack'd");
                    GetComponent<MovementTools>().OnlyOnceArrow = true;
                }
                else if (collisionInfo.GetComponent<Image>().color.a <= 0.05f)
                {
                    krackCount++;
                    Debug.Log(" not Krack'd " + krackCount);
                    CarBodyShopManager._instance.CrackGOList.Remove(collisionInfo.gameObject);
                    if (CarBodyShopManager._instance.CrackGOList.Count > 0)
                    {
                        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGameObjectForBuffer());
                        Debug.Log(" next Pos ");
                    }
                    else
                    {
                        Debug.Log(" No Next Pos ");
                    }

                    if (krackCount == 4 && stCount > 46)
                    {
                        CarBodyShopManager._instance.AudioClass.StopPlayinSound();
                        transform.GetChild(0).GetComponent<Rotate>().enabled = false;
                        CarBodyShopManager._instance.currentStates = CarBodyShopManager.ToolsState.Vaccum;
                        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.vaccumTool);
                        CarBodyShopManager._instance.AddStars(0.2f, collisionInfo.transform.position, true, 7);
                        Debug.Log("Krack'd");
                    }
                    collisionInfo.GetComponent<BoxCollider>().enabled = false;
                }
                // Skipped once the stage has moved to the vacuum, so the call with false does not
                // follow the call that targets the vacuum tool.
                if (CarBodyShopManager._instance.currentStates != CarBodyShopManager.ToolsState.Vaccum)
                {
                    CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
                }
            }

        }
        else if (name == "Vaccum" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Vaccum)
        {
            // Vacuum: each step shrinks the oil by 0.005 while its x scale is above 0.01, roughly
            // 19 steps from 0.1. Below 0.01 the state becomes GameOver; GameOver() runs now if
            // petrol is filled, otherwise the arrow points at the petrol tool and Update finishes
            // the game when the fill ends. OilCleanin is set on each shrinking step and cleared on
            // exit while the state is still Vaccum.
            if (collisionInfo.name == "SpilledOil")
            {
                CarBodyShopManager._instance.ResetArrowPosition(false, gameObject);
                if (collisionInfo.transform.localScale.x > 0.01f)
                {
                    collisionInfo.transform.localScale -= new Vector3(0.005f, 0.005f, 0f);

                    if (collisionInfo.transform.localScale.x < 0.01f)
                    {
                        CarBodyShopManager._instance.currentStates = CarBodyShopManager.ToolsState.GameOver;
                        CarBodyShopManager._instance.AudioClass.StopPlayinSound();
                        CarBodyShopManager._instance.AddStars(0.3f, collisionInfo.transform.position, true, 7);
                        if (CarBodyShopManager._instance.IsPetrolFilled)
                            GameOver();
                        else
                            CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.petrolHandleTool);
                        Debug.Log("Oil Vaccumed! | GameOver | Move to next scene!");
                    }
                    CarBodyShopManager._instance.OilCleanin = true;
                }



            }

        }


    }

    /// <summary>
    /// Ends the session by having the manager close all tools; reached from both completion orders
    /// of the fuel and oil stages.
    /// </summary>
    void GameOver()
    {
        CarBodyShopManager._instance.CloseAllTools();
    }

    /// <summary>
    /// Ends the hammer stage: switch to SiliconTube, point the arrow at the silicon tube, stop the
    /// hammer animation, add a star at every recorded dent and one at the tool, then clear the
    /// list.
    /// </summary>
    void StarForHammer()
    {
        CarBodyShopManager._instance.currentStates = CarBodyShopManager.ToolsState.SiliconTube;
        CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.siliconTubeTool);
        GetComponent<Animator>().SetBool("Play", false);
        foreach (Vector3 point in hammerPoints)
        {
            CarBodyShopManager._instance.AddStars(0.3f, point, false, 2);
        }
        CarBodyShopManager._instance.AddStars(0.3f, transform.position, true, 0);
        hammerPoints.Clear();
    }

    /// <summary>
    /// Any exit by any tool clears the shared enter_Collision flag, whatever the target.
    /// </summary>
    void OnTriggerExit(Collider collisionInfo)
    {
        enter_Collision = false;
        // If the state has already moved on to Welding when the wire leaves a tyre, stars appear
        // at both tyres and the gauge is hidden; the return skips the wire reset below.
        if (collisionInfo.gameObject.name == "FrontTire" || collisionInfo.gameObject.name == "RearTire")
        {
            if (gameObject.name == "AirPumpWire" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Welding)
            {
                CarBodyShopManager._instance.AddStars(0.1f, CarBodyShopManager._instance.tireRenderer[0].position, false, 4);
                CarBodyShopManager._instance.AddStars(0.1f, CarBodyShopManager._instance.tireRenderer[1].position, true, 4);
                CarBodyShopManager._instance.aircheckTyre.gameObject.SetActive(false);
                return;
            }
        }
        // Otherwise the wire leaving anything puts the pump button back at airPumpOP, resets the
        // gauge to psiSprites[0], stops both tyre scale tweens and hides the gauge.
        if (gameObject.name == "AirPumpWire")
        {
            CarBodyShopManager._instance.airPumpBtn.transform.position = CarBodyShopManager._instance.airPumpOP;
            CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite = CarBodyShopManager._instance.psiSprites[0];
            if (CarBodyShopManager._instance.tireRenderer[0].GetComponent<TweenScale>().isActiveAndEnabled)
                CarBodyShopManager._instance.tireRenderer[0].GetComponent<TweenScale>().enabled = false;
            if (CarBodyShopManager._instance.tireRenderer[1].GetComponent<TweenScale>().isActiveAndEnabled)
                CarBodyShopManager._instance.tireRenderer[1].GetComponent<TweenScale>().enabled = false;
            CarBodyShopManager._instance.aircheckTyre.gameObject.SetActive(false);

        }
        //petral handle
        else if (name == "Handle" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.PetrolHandle)
        {
            isGauged = true;
            Debug.Log("Handle OnTriggerExit");
        }
        else if (name == "Vaccum" && CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Vaccum)
        {
            if (collisionInfo.name == "SpilledOil")
            {
                CarBodyShopManager._instance.OilCleanin = false;
                CarBodyShopManager._instance.AudioClass.StopPlayinSound();
            }
        }
    }
    /// <summary>
    /// Public wrapper around the manager's hammer sound.
    /// </summary>
    public void HammerSound()
    {
        CarBodyShopManager._instance.AudioClass.PlayHammerSound();
    }

    /// <summary>
    /// Set true when a gauge move starts or when the handle leaves during the petrol stage; set
    /// false in StopMoveToInitPos.
    /// </summary>
    public bool isGauged;

    void StopMoveToInitPos()
    {
        StopCoroutine("MoveToPos");
        isGauged = false;
        Debug.Log("StopMoveToInitPos");
    }
    /// <summary>
    /// Slides the fuel gauge (child 3 of the petrol tool) to the x and y of child childIndex over
    /// 1.5 seconds after Wait seconds; the target is read before the wait. For any index but 0 it
    /// waits out the tween and then sets IsFuelFilling, so Update fills only after the gauge
    /// arrives; index 0 is the return trip and starts nothing.
    /// </summary>
    public IEnumerator MoveToPos(float Wait,int childIndex)
    {
        Vector3 target = CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(childIndex).position;
        yield return new WaitForSeconds(Wait);
        iTween.MoveTo(CarBodyShopManager._instance.petrolHandleTool.transform.GetChild(3).gameObject,iTween.Hash("x",target.x,"y",target.y,"time",1.5f));
        if(childIndex!=0)
		{
			yield return new WaitForSeconds(1.5f);
			IsFuelFilling=true;
		}
    }

    public bool isFins;

    /// <summary>
    /// Holds the gauge's audio clip captured on front-tyre contact.
    /// </summary>
    AudioClip TempAudioClip;
    /// <summary>
    /// Releases nut 0: plays the gun sound and counts it toward the front pair once through the
    /// static first flag. It then makes the nut's collider solid, waits one second, checks whether
    /// the tyre panel should open and lets the nut fall under gravity.
    /// </summary>
    public IEnumerator FirstRigidbody()
    {
        CarBodyShopManager._instance.AudioClass.PlayScrewAirGunSound();
        if (!first)
        {
            first = true;
            fCount++;
        }
        CarBodyShopManager._instance.Nuts[0].GetComponent<BoxCollider>().isTrigger = false;
        yield return new WaitForSeconds(1);
        StartCoroutine(ActivateTyreSelection());
        CarBodyShopManager._instance.Nuts[0].GetComponent<Rigidbody>().isKinematic = false;
        CarBodyShopManager._instance.Nuts[0].GetComponent<Rigidbody>().useGravity = true;
    }

    /// <summary>
    /// Same as FirstRigidbody for nut 1, counted toward fCount through the second flag.
    /// </summary>
    public IEnumerator SecondRigidbody()
    {
        CarBodyShopManager._instance.AudioClass.PlayScrewAirGunSound();
        if (!second)
        {
            second = true;
            fCount++;
        }
        CarBodyShopManager._instance.Nuts[1].GetComponent<BoxCollider>().isTrigger = false;
        yield return new WaitForSeconds(1);
        StartCoroutine(ActivateTyreSelection());
        CarBodyShopManager._instance.Nuts[1].GetComponent<Rigidbody>().isKinematic = false;
        CarBodyShopManager._instance.Nuts[1].GetComponent<Rigidbody>().useGravity = true;
    }
    /// <summary>
    /// Same pattern for nut 2, counted toward the rear pair in rCount through the third flag.
    /// </summary>
    public IEnumerator ThirdRigidbody()
    {
        CarBodyShopManager._instance.AudioClass.PlayScrewAirGunSound();
        if (!third)
        {
            third = true;
            rCount++;
        }
        CarBodyShopManager._instance.Nuts[2].GetComponent<BoxCollider>().isTrigger = false;
        yield return new WaitForSeconds(1);
        StartCoroutine(ActivateTyreSelection());
        CarBodyShopManager._instance.Nuts[2].GetComponent<Rigidbody>().isKinematic = false;
        CarBodyShopManager._instance.Nuts[2].GetComponent<Rigidbody>().useGravity = true;
    }
    /// <summary>
    /// Same pattern for nut 3, counted toward rCount through the fourth flag.
    /// </summary>
    public IEnumerator FourthRigidbody()
    {
        CarBodyShopManager._instance.AudioClass.PlayScrewAirGunSound();
        if (!fourth)
        {
            rCount++;
            fourth = true;
        }
        CarBodyShopManager._instance.Nuts[3].GetComponent<BoxCollider>().isTrigger = false;
        yield return new WaitForSeconds(1);
        StartCoroutine(ActivateTyreSelection());

        CarBodyShopManager._instance.Nuts[3].GetComponent<Rigidbody>().isKinematic = false;
        CarBodyShopManager._instance.Nuts[3].GetComponent<Rigidbody>().useGravity = true;
    }
}
