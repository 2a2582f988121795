/*
 * Drives a garage repair minigame through a fixed sequence of stages, with this component placed
 * on tools and garbage pieces that are each identified by their GameObject name. On every physics
 * step of overlap, OnTriggerStay checks this object's name, the other object's name and
 * GarageManager's currentState. In most stages it fades the other object's Image alpha by a fixed
 * amount per step, and when the alpha crosses 0 or 1 while that object's BoxCollider is still
 * enabled, it counts the object once and disables its collider. When this instance's count reaches
 * the stage's target, it resets to zero, moves currentState on, and switches tutorial hands, tool
 * bars and scene pieces held by GarageAlienshipWash. The scanner and hammer stages add timed steps
 * through coroutines and Invoke calls, and a static flag records contact and is cleared by
 * OnTriggerExit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CollisionDetectionGarage : MonoBehaviour
{


    /// <summary>
    /// HideInInspector applies to both fields declared on the next line, so neither appears in the
    /// Inspector although both stay public.
    /// </summary>
    [HideInInspector]
    public Vector3 current_Position, current_scale;
    public static bool isShopDone;
    /// <summary>
    /// Progress counter for the current stage on this component only; each stage increments it once
    /// per finished target and sets it back to 0 on reaching that stage's target, so the sponge,
    /// which handles Shop and then Dust, starts Dust from zero.
    /// </summary>
    int count = 0;
    public Vector3 _start_Position;
    /// <summary>
    /// Spots finished in the ShopMod stage are collected here so their colliders can be enabled
    /// again when that stage ends; the BrushOil stage enables the colliders of this instance's list
    /// once more.
    /// </summary>
    public List<GameObject> listOfSpots;
    /// <summary>
    /// Counts calls to BackToGameElectricRepair and is only written to the log.
    /// </summary>
    int backToGameCount = 0;
    /// <summary>
    /// Static, so one value is shared by every instance: any trigger stay below sets it true and
    /// any trigger exit sets it false.
    /// </summary>
    public static bool isEnterCollision = false;
    void Start()
    {

    }

    /// <summary>
    /// Unity calls this on every physics step for each collider overlapping this trigger, so each
    /// fade below advances by one fixed amount per step of contact rather than once per touch.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        #region For Shop
        if (other.gameObject.name == "_Shop_Mod_Collider1" || other.gameObject.name == "_Shop_Mod_Collider2" ||
            other.gameObject.name == "_Shop_Mod_Collider3" || other.gameObject.name == "_Shop_Mod_Collider4"
            || other.gameObject.name == "_Shop_Mod_Collider5" || other.gameObject.name == "_Shop_Mod_Collider6" || other.gameObject.name == "_Shop_Mod_Collider7" ||
            other.gameObject.name == "_Shop_Mod_Collider8" || other.gameObject.name == "_Shop_Mod_Collider9" || other.gameObject.name == "_Shop_Mod_Collider10" ||
            other.gameObject.name == "_Shop_Mod_Collider11" || other.gameObject.name == "_Shop_Mod_Collider12")
        {

            // Liquid stage: each step raises the spot's alpha by 0.07, so from alpha 0 a spot
            // needs about 15 steps to reach 1 (14 × 0.07 = 0.98, 15 × 0.07 = 1.05).
            if (gameObject.name == ("_Liguid_Shop") && GarageManager._instance.currentState == GarageManager.ObjectState.ShopMod)
            {
                if (other.GetComponent<Image>().color.a <= 1)
                {
                    other.GetComponent<Image>().color += new Color(0, 0, 0, .07f);
                    // Counting only while the collider is still enabled, and disabling it on the
                    // same step, makes each spot count once.
                    if (other.GetComponent<Image>().color.a >= 1 && other.GetComponent<BoxCollider>().enabled)
                    {

                        count++;
                        listOfSpots.Add(other.gameObject);

                        other.GetComponent<BoxCollider>().enabled = false;
                        Debug.Log("Shop Bottle count && alpha " + count + "    ------" + other.GetComponent<Image>().color.a);



                        // All 12 spots have been filled, so the state moves to Shop, where the
                        // sponge fades the same spots back down.
                        if (count == 12)
                        {
                            count = 0;
                            GarageManager._instance.currentState = GarageManager.ObjectState.Shop;


                            //*Deactive Turm On Partical Effect

                            GarageAlienshipWash._instance.particleEffects[0].SetActive(false);

                            // Colliders are enabled again so that the sponge stage, which also
                            // requires an enabled collider, can count these same spots; a
                            // StopToolMoving call is scheduled one second later for each spot in
                            // the list.
                            foreach (GameObject go in listOfSpots)
                            {
                                go.GetComponent<BoxCollider>().enabled = true;
                                Invoke("StopToolMoving", 1);

                                Debug.Log(" Change Position of Tools If you Want " + gameObject.transform.position);

                            }
                        }
                    }

                }
                // Set on every step that the liquid touches a spot in this state, whether or not
                // the fade has finished.
                isEnterCollision = true;
                Debug.Log(other.name + " / " + isEnterCollision);
            }
        }
        #endregion
        #region For Shop

        if (other.gameObject.name == "_Shop_Mod_Collider1" || other.gameObject.name == "_Shop_Mod_Collider2" ||
        other.gameObject.name == "_Shop_Mod_Collider3" || other.gameObject.name == "_Shop_Mod_Collider4"
           || other.gameObject.name == "_Shop_Mod_Collider5" || other.gameObject.name == "_Shop_Mod_Collider6" || other.gameObject.name == "_Shop_Mod_Collider7" ||
           other.gameObject.name == "_Shop_Mod_Collider8" || other.gameObject.name == "_Shop_Mod_Collider9" || other.gameObject.name == "_Shop_Mod_Collider10" ||
           other.gameObject.name == "_Shop_Mod_Collider11" || other.gameObject.name == "_Shop_Mod_Collider12")
        {

            // Sponge stage: each step of contact shows the effect prefab and lowers the spot's
            // alpha by 0.012, so a spot at alpha 1 needs 84 steps to reach 0 (83 × 0.012 = 0.996,
            // 84 × 0.012 = 1.008).
            if (gameObject.name == ("_Sponze") && GarageManager._instance.currentState == GarageManager.ObjectState.Shop)
            {
                GarageAlienshipWash._instance.prefab.SetActive(true);
                Debug.Log("I am testing names " + GarageAlienshipWash._instance.bottomElemetns[1].name);
                if (other.GetComponent<Image>().color.a >= 0)
                {
                    other.GetComponent<Image>().color -= new Color(0, 0, 0, .012f);
                    if (other.GetComponent<Image>().color.a <= 0 && other.GetComponent<BoxCollider>().enabled)
                    {
                        count++;
                        other.GetComponent<BoxCollider>().enabled = false;
                        Debug.Log("Spongfe count && alpha " + count + "    ------" + other.GetComponent<Image>().color.a);

                        // Twelve spots are cleared: the state moves to Dust, tutorial hands 0 and
                        // 1 and the prefab are hidden, and only the spot that finished last is
                        // deactivated.
                        if (count == 12)
                        {
                            count = 0;

                            GarageManager._instance.currentState = GarageManager.ObjectState.Dust;
                            GarageAlienshipWash._instance.handForTut[0].SetActive(false);
                            GarageAlienshipWash._instance.handForTut[1].SetActive(false);
                            GarageAlienshipWash._instance.prefab.SetActive(false);
                            other.gameObject.SetActive(false);
                        }

                    }
                }
                isEnterCollision = true;
            }
        }

        #endregion
        #region For Removing Dust

        // Dust stage: the sponge lowers each dust spot's alpha by 0.09, which takes 12 steps from
        // alpha 1 (11 × 0.09 = 0.99, 12 × 0.09 = 1.08), and the stage ends after 56 spots reach
        // zero.
        if (other.gameObject.name == ("_Spot_Dust") && gameObject.name == ("_Sponze") && GarageManager._instance.currentState == GarageManager.ObjectState.Dust)
        {

            if (other.GetComponent<Image>().color.a >= 0)
            {
                other.GetComponent<Image>().color -= new Color(0, 0, 0, .09f);
                if (other.GetComponent<Image>().color.a <= 0 && other.GetComponent<BoxCollider>().enabled)
                {
                    count++;
                    other.GetComponent<BoxCollider>().enabled = false;
                    Debug.Log("DUst FOr Check " + count);
                    if (count == 56)
                    {
                        count = 0;
                        GarageManager._instance.currentState = GarageManager.ObjectState.WeldingMachine;
                        // Only the last cleared dust spot is destroyed; the others remain with
                        // their colliders disabled.
                        Destroy(other.gameObject);
                        GarageAlienshipWash._instance.handForTut[2].SetActive(true);
                        GarageAlienshipWash._instance.handForTut[3].SetActive(true);
                    }
                }

            }
        }
        #endregion

        #region For_Welding_Machine

        // Five panel names are accepted, but the stage ends when the count reaches 4, so whichever
        // four panels are finished first complete it.
        if (other.gameObject.name == ("_Damaged_panel_Collider1")
            || other.gameObject.name == ("_Damaged_panel_Collider2")
            || other.gameObject.name == ("_Damaged_panel_Collider3")
             || other.gameObject.name == ("_Damaged_panel_Collider4")
              || other.gameObject.name == ("_Damaged_panel_Collider5"))

        {


            if (gameObject.name == ("_Welding_Machine") && GarageManager._instance.currentState == GarageManager.ObjectState.WeldingMachine)
            {
                if (other.GetComponent<Image>().color.a >= 0)
                {
                    // At 0.009 per step, a panel at alpha 1 needs 112 steps to reach zero (111 ×
                    // 0.009 = 0.999).
                    other.GetComponent<Image>().color -= new Color(0, 0, 0, .009f);
                    if (other.GetComponent<Image>().color.a <= 0 && other.GetComponent<BoxCollider>().enabled)
                    {
                        count++;
                        other.GetComponent<BoxCollider>().enabled = false;
                        Debug.Log("Welding count && alpha " + count + "    ------" + other.GetComponent<Image>().color.a);

                        if (count == 4)
                        {
                            count = 0;
                            GarageManager._instance.currentState = GarageManager.ObjectState.Scanner;

                            // Swaps the tool bar by hiding bottom elements 0 to 2 and showing 3 to
                            // 5, while the tutorial hands move from 2 and 3 to 4 and 5.
                            for (int i = 0; i < 3; i++)
                            {
                                GarageAlienshipWash._instance.bottomElemetns[i].SetActive(false);
                            }

                            for (int i = 3; i < 6; i++)
                            {
                                GarageAlienshipWash._instance.bottomElemetns[i].SetActive(true);
                            }

                            GarageAlienshipWash._instance.handForTut[2].SetActive(false);
                            GarageAlienshipWash._instance.handForTut[3].SetActive(false);
                            GarageAlienshipWash._instance.handForTut[4].SetActive(true);
                            GarageAlienshipWash._instance.handForTut[5].SetActive(true);


                        }

                    }
                    // Runs on every welding step on panel 2 while its alpha is still at or above
                    // 0, switching collider element 15 on and element 7 off; element 15 is the one
                    // the hammer stage later waits on.
                    if (other.gameObject.name == ("_Damaged_panel_Collider2") && gameObject.name == ("_Welding_Machine"))
                    {
                        Debug.Log("its working");
                        GarageAlienshipWash._instance.ColliderElements[15].SetActive(true);
                        GarageAlienshipWash._instance.ColliderElements[7].SetActive(false);
                    }
                }

                // The flag is true at this point, so welding particle effect 3 is switched on for
                // each welding step; this method does not switch it off.
                isEnterCollision = true;
                if (isEnterCollision)
                {
                    GarageAlienshipWash._instance.particleEffects[3].SetActive(true);
                }
                else
                {
                    GarageAlienshipWash._instance.particleEffects[3].SetActive(false);
                }
            }
            else
            {

            }
        }
        #endregion

        #region For_Scanner

        if (other.gameObject.name == ("_Scanner_Spring_Collider") || other.gameObject.name == ("_Scanner_Wire_Collider"))
        {
            // Scanner stage: each part is handled on its first step of contact, because its
            // collider is disabled right away, and its popup opens after the coroutine's 1.8
            // second wait.
            if (gameObject.name == ("_scanner") && GarageManager._instance.currentState == GarageManager.ObjectState.Scanner)
            {
                GarageUiManager._instance._color_change_Scanner.SetActive(true);

                #region For_Scanner_Bolt_Remove  

                if (other.gameObject.name == ("_Scanner_Spring_Collider") && other.gameObject.GetComponent<BoxCollider>().enabled)
                {
                    count++;
                    other.gameObject.GetComponent<BoxCollider>().enabled = false;
                    // StartCoroutine with a string finds the coroutine by method name, so renaming
                    // SpringJoinPopup or WireJoinPopup without changing these strings stops the
                    // popups from opening.
                    StartCoroutine("SpringJoinPopup");

                    Debug.Log("SpringJoinPopup");

                }

                else if (other.gameObject.name == "_Scanner_Wire_Collider" && other.gameObject.GetComponent<BoxCollider>().enabled)
                {
                    count++;
                    other.gameObject.GetComponent<TweenScale>().enabled = true;
                    other.gameObject.GetComponent<BoxCollider>().enabled = false;
                    StartCoroutine("WireJoinPopup");
                    Debug.Log("WireJoinPopup");
                }
                #endregion

                #region For_Scanner Activation

                // Checked on every scanner contact step; the state moves to SiliconTube as soon as
                // collider elements 26 and 27 both have disabled colliders.
                if (GarageAlienshipWash._instance.ColliderElements[27].gameObject.GetComponent<BoxCollider>().enabled == false &&
                    GarageAlienshipWash._instance.ColliderElements[26].gameObject.GetComponent<BoxCollider>().enabled == false)
                {
                    Debug.Log("jsdbvjdsbvjbvjdsbvbjdsbjsdbjbj");
                    GarageManager._instance.currentState = GarageManager.ObjectState.SiliconTube;
                    GarageAlienshipWash._instance.handForTut[4].SetActive(false);
                    GarageAlienshipWash._instance.handForTut[5].SetActive(false);
                    GarageAlienshipWash._instance.handForTut[6].SetActive(true);
                }
                #endregion
            }

        }

        // Spring joining inside the popup: dragging each spring piece onto its blank swaps the cut
        // model for the joined one, and once both joined springs are active,
        // BackToGameElectricRepair runs.
        if (other.gameObject.name == ("_Meet_blank_collider") && (gameObject.name == "_Drag_Object"))
        {
            GarageUiManager._instance._color_change_Scanner.SetActive(false);
            count++;
            Debug.Log("count :" + count);
            Scan._instance._cut_Spring_First.SetActive(false);
            Scan._instance._joined_Spring_First.SetActive(true);
            // Because this handler runs on every step of overlap, BackToGameElectricRepair is
            // called again on each further step while both springs stay joined and the drag object
            // is still touching its blank.
            if (Scan._instance._joined_Spring_First.activeSelf && Scan._instance._joined_Spring_Second.activeSelf)
                BackToGameElectricRepair();

        }

        if (other.gameObject.name == ("_Meet_Second_Collider") && (gameObject.name == "_Drag_Second"))
        {
            count++;
            Debug.Log("count :" + count);
            Scan._instance._cut_Spring_Second.SetActive(false);
            Scan._instance._joined_Spring_Second.SetActive(true);
            if (Scan._instance._joined_Spring_Second.activeSelf && Scan._instance._joined_Spring_First.activeSelf)
                BackToGameElectricRepair();

        }
        // Wire joining works the same way with three wires, and only the red wire also hides the
        // scanner colour-change object.
        if (other.gameObject.name == ("Blank_collider_Red") && (gameObject.name == "DragObject_Red"))
        {
            Scan._instance._cut_Wire_Red.SetActive(false);
            Scan._instance._joined_Wire_Red.SetActive(true);


            GarageUiManager._instance._color_change_Scanner.SetActive(false);
            if (Scan._instance._joined_Wire_Red.activeSelf && Scan._instance._joined_Wire_Green.activeSelf && Scan._instance._joined_Wire_Yellow.activeSelf)
                BackToGameElectricRepair();

        }

        if (other.gameObject.name == ("Blank_collider_green") && (gameObject.name == "DragObject_Green"))
        {
            Scan._instance._cut_Wire_Green.SetActive(false);
            Scan._instance._joined_Wire_Green.SetActive(true);

            if (Scan._instance._joined_Wire_Green.activeSelf && Scan._instance._joined_Wire_Red.activeSelf && Scan._instance._joined_Wire_Yellow.activeSelf)
                BackToGameElectricRepair();

        }
        if (other.gameObject.name == ("Blank_collider_Yellow") && (gameObject.name == "DragObject_Yellow"))
        {
            Scan._instance._cut_wire_Yellow.SetActive(false);
            Scan._instance._joined_Wire_Yellow.SetActive(true);
            if (Scan._instance._joined_Wire_Yellow.activeSelf && Scan._instance._joined_Wire_Green.activeSelf && Scan._instance._joined_Wire_Red.activeSelf)
                BackToGameElectricRepair();


        }
        #endregion
        #region For_Silicon_Tube
        if (other.gameObject.name == ("_Damaged_glass_Collider1")
             || other.gameObject.name == ("_Damaged_glass_Collider2")
             || other.gameObject.name == ("_Damaged_glass_Collider3")
              || other.gameObject.name == ("_Damaged_glass_Collider4"))

        {

            // Silicon stage: the four glass spots fade by 0.012 per step (84 steps from alpha 1),
            // and glass spots 1 and 2 also have their TweenScale enabled on each step of contact.
            if (gameObject.name == ("_Silicon_Tube") && GarageManager._instance.currentState == GarageManager.ObjectState.SiliconTube)
            {
                if (other.GetComponent<Image>().color.a >= 0)
                {
                    other.GetComponent<Image>().color -= new Color(0, 0, 0, .012f);
                    if (other.gameObject.name == ("_Damaged_glass_Collider1"))
                    {

                        other.gameObject.GetComponent<TweenScale>().enabled = true;

                    }
                    else if (other.gameObject.name == ("_Damaged_glass_Collider2"))
                    {
                        other.gameObject.GetComponent<TweenScale>().enabled = true;
                    }
                    Debug.Log(other.name + " / " + isEnterCollision);

                    if (other.GetComponent<Image>().color.a <= 0 && other.GetComponent<BoxCollider>().enabled)
                    {
                        count++;
                        other.GetComponent<BoxCollider>().enabled = false;


                        // All four glass spots are cleared, so the state moves to Hammer and hand
                        // 6 is swapped for hands 7 and 5.
                        if (count == 4)
                        {
                            count = 0;
                            GarageManager._instance.currentState = GarageManager.ObjectState.Hammer;
                            GarageAlienshipWash._instance.handForTut[6].SetActive(false);
                            GarageAlienshipWash._instance.handForTut[7].SetActive(true);
                            GarageAlienshipWash._instance.handForTut[5].SetActive(true);
                        }

                    }

                }
                isEnterCollision = true;
            }
        }
        #endregion
        #region For_Hammer

        if (other.gameObject.name == ("_Hammer_Collider1")
             || other.gameObject.name == ("_Hammer_Collider2"))

        {


            // Hammer stage: the first step on each hammer collider disables it and starts the
            // animator on bottom element 5, and three seconds later the matching handler swaps
            // collider elements and stops the animator.
            if (gameObject.name.Equals("_Hammer") && GarageManager._instance.currentState == GarageManager.ObjectState.Hammer)
            {
                Move.isHammering = true;
                Debug.Log("Hammmer in under");
                if (other.gameObject.name == ("_Hammer_Collider1") && other.gameObject.GetComponent<BoxCollider>().enabled)
                {
                    Debug.Log("_Hammer_Collider1");
                    // Invoke also resolves the method by name, so HandleHammerFirst,
                    // HandleHammerSecond, ActivateTools, WaitForEnd and StopToolMoving must keep
                    // these exact names.
                    Invoke("HandleHammerFirst", 3);

                    other.gameObject.GetComponent<BoxCollider>().enabled = false;
                    GarageAlienshipWash._instance.bottomElemetns[5].gameObject.GetComponent<Animator>().enabled = true;



                }
                if (other.gameObject.name == ("_Hammer_Collider2") && other.gameObject.GetComponent<BoxCollider>().enabled)
                {
                    Debug.Log("_Hammer_Collider2");
                    GarageAlienshipWash._instance.bottomElemetns[5].gameObject.GetComponent<Animator>().enabled = true;
                    Invoke("HandleHammerSecond", 3);
                    other.gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                // The colliders of elements 15 and 17 are disabled in HandleHammerFirst and
                // HandleHammerSecond, so tools are activated three seconds after both hammer hits
                // have been handled; every further hammer step while this holds schedules another
                // ActivateTools call.
                if (GarageAlienshipWash._instance.ColliderElements[15].gameObject.GetComponent<BoxCollider>().enabled == false
                   && GarageAlienshipWash._instance.ColliderElements[17].gameObject.GetComponent<BoxCollider>().enabled == false)
                {
                    Invoke("ActivateTools", 3);
                }

                isEnterCollision = true;
                Debug.Log("is ksdkfkdf" + isEnterCollision);
            }
        }
        #endregion
        #region For_Paint_Spray

        // Paint stage: alpha rises by 0.005 per step, so the single paint target needs 200 steps
        // from alpha 0, and one finished target (count 1) moves the state to BrushOil.
        if (other.gameObject.name == ("_Paint_Spray_Active") && gameObject.name == ("_Paint_Spray_Bottle") && GarageManager._instance.currentState == GarageManager.ObjectState.PaintSprayBottle)
        {
            if (other.GetComponent<Image>().color.a <= 1)
            {
                other.GetComponent<Image>().color += new Color(0, 0, 0, .005f);
                Debug.Log(other.name + " / " + isEnterCollision);
                if (other.GetComponent<Image>().color.a >= 1 && other.GetComponent<BoxCollider>().enabled)
                {
                    count++;
                    other.GetComponent<BoxCollider>().enabled = false;
                    if (count == 1)
                    {
                        count = 0;
                        GarageManager._instance.currentState = GarageManager.ObjectState.BrushOil;
                        GarageAlienshipWash._instance.handForTut[8].SetActive(false);
                        GarageAlienshipWash._instance.handForTut[9].SetActive(true);
                        GarageAlienshipWash._instance.handForTut[10].SetActive(true);

                    }
                }


            }
            isEnterCollision = true;
        }
        #endregion
        #region For_Oil

        // Oil stage: three oil spots fade at 0.012 per step, and after all three the state moves
        // to BinGarbage and this instance's listOfSpots colliders are enabled again.
        if (other.gameObject.name == ("_Oil_First_Collider1") || other.gameObject.name == ("_Oil_Second_Collider2") || other.gameObject.name == ("_Oil_Third_Collider3"))
        {
            if (gameObject.name == ("_Brush_Oil") && GarageManager._instance.currentState == GarageManager.ObjectState.BrushOil)
            {
                if (other.GetComponent<Image>().color.a >= 0)
                {
                    other.GetComponent<Image>().color -= new Color(0, 0, 0, .012f);

                    Debug.Log(other.name + " / " + isEnterCollision);
                    if (other.GetComponent<Image>().color.a <= 0 && other.GetComponent<BoxCollider>().enabled)
                    {
                        //*Oil Removal Success To Proceed to the Next Step
                        count++;
                        other.GetComponent<BoxCollider>().enabled = false;
                        if (count == 3)
                        {
                            count = 0;
                            GarageManager._instance.currentState = GarageManager.ObjectState.BinGarbage;
                            GarageAlienshipWash._instance.handForTut[9].SetActive(false);
                            GarageAlienshipWash._instance.handForTut[10].SetActive(false);
                            GarageAlienshipWash._instance.handForTut[11].SetActive(true);
                            GarageAlienshipWash._instance.handForTut[12].SetActive(true);

                            foreach (GameObject go in listOfSpots)
                            {
                                go.GetComponent<BoxCollider>().enabled = true;
                            }
                        }
                    }
                }
                isEnterCollision = true;
            }
        }
        #endregion

        #region For_BinGarbage


        // Bin stage: here this component sits on the garbage piece itself and the bin is the other
        // collider; count grows on every step of overlap and is only logged.
        if (other.gameObject.name == ("_bin_Box") && GarageManager._instance.currentState == GarageManager.ObjectState.BinGarbage)
        {

            if (gameObject.name == ("_Bottle") ||
                gameObject.name == ("_Paper_garbage_first") ||
                gameObject.name == ("_paper_garbage_second") ||
                gameObject.name == ("_paper_garbage_Third") ||
                gameObject.name == ("_paper_garbage_fourth") ||
                gameObject.name == ("_paper_garbage_five"))

            {

                count++;
                Debug.Log("hi am here for count " + count);
                 // Deactivating the piece ends its trigger contacts, but the check below still
                 // runs in this same call, so the last piece dropped in is the one that moves the
                 // state on.
                 if(gameObject.GetComponent<BoxCollider>().enabled)
                {
                    gameObject.SetActive(false);
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    Debug.Log("hi am here for count " + count);
                }
            
                // All six garbage pieces must be inactive; the state then moves to Vaccum and
                // bottom element 9 is shown.
                if (GarageAlienshipWash._instance.binGarbage[0].activeSelf == false &&
                 GarageAlienshipWash._instance.binGarbage[1].activeSelf == false &&
                 GarageAlienshipWash._instance.binGarbage[2].activeSelf == false &&
                 GarageAlienshipWash._instance.binGarbage[3].activeSelf == false &&
                 GarageAlienshipWash._instance.binGarbage[4].activeSelf == false &&
                 GarageAlienshipWash._instance.binGarbage[5].activeSelf == false)
                {
                    GarageManager._instance.currentState = GarageManager.ObjectState.Vaccum;
                    GarageAlienshipWash._instance.bottomElemetns[9].SetActive(true);
                    GarageAlienshipWash._instance.handForTut[11].SetActive(false);
                    GarageAlienshipWash._instance.handForTut[12].SetActive(false);
                }

                isEnterCollision = true;
            }
        }
        // Vacuum contact has no state check: it fades the floor garbage by 0.004 per step, which
        // takes 250 steps from alpha 1, and pauses the AudioSource on bottom element 9 once alpha
        // reaches zero, repeating that on every further step.
        if (other.gameObject.name.Equals("_floor_garbage") && gameObject.name.Equals("_Vaccum"))
        {


            if (other.GetComponent<Image>().color.a >= 0)
            {
                other.GetComponent<Image>().color -= new Color(0, 0, 0, .004f);
                Debug.Log(other.name + " / " + isEnterCollision);

            }
            if (other.GetComponent<Image>().color.a <= 0)
            {
                GarageAlienshipWash._instance.bottomElemetns[9].GetComponent<AudioSource>().Pause();
            }
            isEnterCollision = true;
        }

        #endregion


    }

    #region For_Coroutine
    /// <summary>
    /// Waits 1.8 seconds, hides the repair scene, shows the spring popup instead of the wire popup,
    /// and swaps collider element 26 for element 17; deactivating element 26 leaves its already
    /// disabled collider in place for the scanner check.
    /// </summary>
    public IEnumerator SpringJoinPopup()
    {

        yield return new WaitForSeconds(1.8f);
        MainMenu._instance.spaceship_Repair.SetActive(false);

        Debug.Log("--------------SpringJoinPopup() up----------------");

        GarageUiManager._instance._spring_Join_Popup.SetActive(true);
        GarageUiManager._instance._wire_Join_Popup.SetActive(false);
        Debug.Log("--------------SpringJoinPopup() Down----------------");
        GarageAlienshipWash._instance.ColliderElements[17].gameObject.SetActive(true);
        GarageAlienshipWash._instance.ColliderElements[26].gameObject.SetActive(false);
    }

    /// <summary>
    /// Works like SpringJoinPopup for the wire: it shows the wire popup instead of the spring popup
    /// and swaps collider element 27 for element 28.
    /// </summary>
    public IEnumerator WireJoinPopup()
    {

        yield return new WaitForSeconds(1.8f);
        MainMenu._instance.spaceship_Repair.SetActive(false);

        Debug.Log("--------------WireJoinPopup() up----------------");

        GarageUiManager._instance._wire_Join_Popup.SetActive(true);
        GarageUiManager._instance._spring_Join_Popup.SetActive(false);
        Debug.Log("--------------WireJoinPopup() Down----------------");
        GarageAlienshipWash._instance.ColliderElements[28].gameObject.SetActive(true);
        GarageAlienshipWash._instance.ColliderElements[27].gameObject.SetActive(false);
        
    }
    public void StopToolMoving()
    {
    }

        /// <summary>
        /// Each call schedules its own WaitForEnd two seconds later, so repeated calls from
        /// OnTriggerStay queue several identical calls.
        /// </summary>
        public void BackToGameElectricRepair()
        {
            backToGameCount++;
            Debug.Log("-------------SiliconTube---------------"+backToGameCount);
            Invoke("WaitForEnd", 2f);

        }
        /// <summary>
        /// Closes both join popups and shows the repair scene again, undoing what the popup
        /// coroutines hid.
        /// </summary>
        public void WaitForEnd()
        {
            Debug.Log("--------------WaitForEnd()----------------");
            GarageUiManager._instance._wire_Join_Popup.SetActive(false);
            GarageUiManager._instance._spring_Join_Popup.SetActive(false);
            MainMenu._instance.spaceship_Repair.SetActive(true);
        }
        
        /// <summary>
        /// Runs three seconds after the first hammer hit; disabling the collider of element 15
        /// before deactivating it is what makes the hammer stage's check on that collider pass.
        /// </summary>
        public void HandleHammerFirst()
        {
            GarageAlienshipWash._instance.ColliderElements[15].gameObject.GetComponent<BoxCollider >().enabled =false;
            GarageAlienshipWash._instance.ColliderElements[16].gameObject.SetActive(true);
            GarageAlienshipWash._instance.ColliderElements[15].gameObject.SetActive(false);
            GarageAlienshipWash._instance.bottomElemetns[5].gameObject.GetComponent<Animator>().enabled = false;
        }

        /// <summary>
        /// Same steps for the second hammer hit, using collider elements 17 and 18.
        /// </summary>
        public void HandleHammerSecond()
        {
            GarageAlienshipWash._instance.ColliderElements[17].gameObject.GetComponent<BoxCollider >().enabled =false;
            GarageAlienshipWash._instance.ColliderElements[18].gameObject.SetActive(true);
            GarageAlienshipWash._instance.ColliderElements[17].gameObject.SetActive(false);
            GarageAlienshipWash._instance.bottomElemetns[5].gameObject.GetComponent<Animator>().enabled = false;
        }
        /// <summary>
        /// Ends the hammer stage by moving to PaintSprayBottle and replacing bottom elements 3 to 5
        /// with 6 to 8.
        /// </summary>
        public void ActivateTools()
        {
            GarageManager._instance.currentState = GarageManager.ObjectState.PaintSprayBottle;
            GarageAlienshipWash._instance.bottomElemetns[3].SetActive(false);
            GarageAlienshipWash._instance.bottomElemetns[4].SetActive(false);
            GarageAlienshipWash._instance.bottomElemetns[5].SetActive(false);

            GarageAlienshipWash._instance.bottomElemetns[6].SetActive(true);
            GarageAlienshipWash._instance.bottomElemetns[7].SetActive(true);
            GarageAlienshipWash._instance.bottomElemetns[8].SetActive(true);
        }
        #endregion



        /// <summary>
        /// Any collider leaving this trigger clears the shared static flag, even while another tool
        /// is still in contact elsewhere.
        /// </summary>
        void OnTriggerExit(Collider other)
        {
            isEnterCollision = false;
            Debug.LogError(name + " / " + isEnterCollision);
        }
    }
