/*
 * Runs an engine-repair level: it reveals tools in two staged sets, points a guide arrow at the
 * next thing to use, runs wire-join minigames, tracks dirt cleaning and spawns flying stars that
 * fill a star gauge. The currentTool_ field picks which tool set SetupToolSet reveals. EngineState
 * counts stars earned, and Update eases the displayed TempEngineState toward it. Awake registers
 * the singleton and audio. Start waits one second before InitGame slides the panels in and fills
 * TweenPosClass, which RemoveDirtGO later needs. Finishing both minigames moves on to the coolant
 * step, and clearing the last dirt object ends the level and reveals the Home and Next buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
public class EngineManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake claims this and later ones leave it unchanged;
    /// MinigameCloseAnimation reaches ResetArrowPosition through it.
    /// </summary>
    public static EngineManager     instance_;
    public AudioManager AudioClass;

    public Image StarFillImage;
    public GameObject StarGO;

    public GameObject mainEngineBlock;
    public GameObject shopPanel;
    public GameObject toolsPanel;
    public GameObject starContainer;
    public GameObject ACFillGauge;
    public GameObject NextButton;
    public GameObject[] WireJoinMiniGameGO;

    public GameObject PseduSppaner;
    public GameObject ArrowGO;
    public GameObject PsudoScanner1,PsudoScanner2;
    public Image[] BrokenWireImage;
    public Sprite[] FixedWireSprites;

    public List<GameObject> EndPointRefrence;

    public GameObject CoolentMeter;
    public Image engineOilMeter;

    public Image engineOilContainer, coolantContainer;

    public List<GameObject> DirtGO;

    /// <summary>
    /// Half-width of the box RandomPosition scatters stars in, so each star lands within 0.5 units
    /// of its spawn point on every axis.
    /// </summary>
    float StarSpread = 0.5f;

    public float MaxEngineState;
    /// <summary>
    /// Raised by one per MakeStars call with AddStar set, and capped at MaxEngineState.
    /// </summary>
    float EngineState;
    /// <summary>
    /// The displayed gauge value, which lags EngineState while Update animates it.
    /// </summary>
    float TempEngineState;
    bool ChangingStarState;

    [Header("-------------------------------------------------------------------------")]
    public GameObject   jumpStartTool;
    public GameObject   pressureTool;
    public GameObject   spannerTool;
    public GameObject   engineOil;
    public GameObject   aCGasTool;
    public GameObject   scannerTool;
    public GameObject   engineCoolant;
    public GameObject   cloth;
    [Header("-------------------------------------------------------------------------")]
    public Image[]      valves;

    [Header("-------------------------------------------------------------------------")]
    public CurrentTool  currentTool_;

    [Header("Sprite References")]
    [Header("-------------------------------------------------------------------------")]
    public Sprite[]     batteryClamp;
    public Sprite[]     screwIt;
    public enum CurrentTool
    {
        none,
        jumpStartTool,
        pressureTool,
        spannerTool,
        engineOil ,
        aCGasTool ,
        scannerTool,
        engineCoolant,
        cloth 
    }
    public void OnHomeButtonClick()
    {
        AppLovin.ShowInterstitial();
        CarGameMainController.instance_.HomeButtonFunction();
    }
    TweenPosition[] TweenPosClass;

    void Awake()
    {
        NextButton.GetComponent<Button>().onClick.AddListener(() => { NextLevel(); });
        // Overwrites any value set in the Inspector, so CarGameMainController.instance_ must exist
        // before this Awake runs.
        AudioClass = CarGameMainController.instance_.MainAudioManager(); 
        if (!instance_)
        {
            instance_ = this;
        }
        EngineState                 = 0;
    }
    public void NextLevel()
    {
        CarGameMainController.instance_.LoadNextLevel();
    }
    void Start()
    {
        // Invoke finds the method by its name string, so renaming InitGame silently stops the
        // panels from sliding in.
        Invoke("InitGame", 1f);
    }
    void InitGame()
    {
        shopPanel.GetComponent<TweenPosition>().enabled = true;
        // Relies on the order of the TweenPosition components: index 0 plays now and index 1 is
        // enabled by RemoveDirtGO when the last dirt is cleared.
        TweenPosClass                                   = toolsPanel.GetComponents<TweenPosition>();
        TweenPosClass[0].enabled                        = true;
    }
    public void SetupToolSet()
    {
        // Only the none and aCGasTool values act. After the first call moves the state to
        // jumpStartTool, another call does nothing until something else changes currentTool_.
        switch (currentTool_)
        {
            case CurrentTool.none:
                {
                    currentTool_                =   CurrentTool.jumpStartTool;
                    // The 0.3 s delay steps make the four tools pop in one after another, and the
                    // star container follows at 1.2 s.
                    iTween.ScaleTo(jumpStartTool,iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce","delay",0f, "time", 1.2f));
                    iTween.ScaleTo(pressureTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.3f, "time", 1.2f));
                    iTween.ScaleTo(spannerTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.6f, "time", 1.2f));
                    iTween.ScaleTo(engineOil, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.9f, "time", 1.2f));
                    iTween.ScaleTo(starContainer, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 1.2f, "time", 1.2f));
                    Debug.Log("ToolSet 1");
                    ResetArrowPosition(true, jumpStartTool);
                }
                break;
            case CurrentTool.aCGasTool:
                {
                    // Hides the first tool set before the second set scales in.
                    jumpStartTool.SetActive(false);
                    pressureTool.SetActive(false);
                    spannerTool.SetActive(false);
                    engineOil.SetActive(false);
                    iTween.ScaleTo(aCGasTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0f, "time", 1.2f));
                    iTween.ScaleTo(scannerTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.3f, "time", 1.2f));
                    iTween.ScaleTo(engineCoolant, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.9f, "time", 1.2f));
                    iTween.ScaleTo(cloth, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 1.2f, "time", 1.2f));
                }
                Debug.Log("ToolSet 2");
                break;
        }
    }
    void Update()
    {
        // TempEngineState rises by 1/1.5 per second, so going from 0 to 1 takes 1.5 s; the fill is
        // TempEngineState/MaxEngineState, e.g. 2 of 3 gives 0.667.
        if (ChangingStarState)
        {
            if (TempEngineState < EngineState)
            {
                TempEngineState += Time.deltaTime / 1.5f;
            }
            else
            {
                // Snapping back to EngineState removes any overshoot from the last frame's step,
                // and the shake, particles and sound play once per catch-up.
                TempEngineState = EngineState;  
                ChangingStarState = false;
                iTween.ShakeRotation(starContainer, iTween.Hash("z", 30f, "easeType", "easeInOutQuad", "time", 0.75f));
                // Expects the first child of starContainer to carry a ParticleSystem.
                starContainer.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                AudioClass.PlayCreatShakeEffect();
            }
            StarFillImage.fillAmount = (TempEngineState/MaxEngineState); 
        }
       
    }
  
    /// <summary>
    /// Scales a child named "HomeButton" in after 2.3 s; the Next button appears 0.2 s later, about
    /// 2.5 s after the start.
    /// </summary>
    IEnumerator WaitForNextButton()
    {
        yield return new WaitForSeconds(2.3f);
        iTween.ScaleTo(transform.Find("HomeButton").gameObject,Vector3.one,0.8f);
        yield return new WaitForSeconds(0.2f);
        NextButton.SetActive(true);
    }
    /// <summary>
    /// Does nothing at all when arrows are turned off globally. Targets with EngineToolsMotion get
    /// a per-tool offset to the left and a 90° turn about z. Any other target has the arrow placed
    /// on it unrotated. Passing false still moves the arrow before hiding it.
    /// </summary>
    public void ResetArrowPosition(bool SetActive, GameObject target)
    {
        if (!CarGameMainController.ShowArrows)
        {
            return ;
        }
        if (target.GetComponent<EngineToolsMotion>())
        {
            if (target == scannerTool || target == cloth )
            {
                ArrowGO.transform.position = target.transform.position + new Vector3(-1.3f, 0f, 0f);
            }
            else if(target == spannerTool)
            {
                ArrowGO.transform.position = target.transform.position + new Vector3(-0.8f, 0.4f, 0f);
            }
            else if (target == engineOil)
            {   
                ArrowGO.transform.position = target.transform.position + new Vector3(-1.25f, 0.2f, 0f);
            }
            else if (target == engineCoolant)
            {
                ArrowGO.transform.position = target.transform.position + new Vector3(-1.28f, 0f, 0f);
            }

            else
            {
                ArrowGO.transform.position = target.transform.position + new Vector3(-1.25f, 0.4f, 0f);
            }
            ArrowGO.transform.eulerAngles = 90 * Vector3.forward;
        }
        else
        {
            ArrowGO.transform.eulerAngles = Vector3.zero;
            ArrowGO.transform.position = target.transform.position;
        }

        ArrowGO.gameObject.SetActive(SetActive);
    }
    public void StartMiniWireGame(int LevelInt)
    {
        // LevelInt is 1-based, so level 1 uses element 0.
        WireJoinMiniGameGO[LevelInt - 1].SetActive(true);
        WireJoinMiniGameGO[LevelInt - 1].GetComponent<TweenPosition>().enabled = true;
    }
    public void WireJoinGameOver(int LevelInt)
    {
        StartCoroutine(MinigameCloseAnimation(LevelInt));
    }
    int minigameCount;
    /// <summary>
    /// Swaps the broken wire for its fixed sprite, waits 0.5 s, moves the panel to world x=20 over
    /// 1 s, then hides it. The shared minigameCount makes the second completion switch to coolant
    /// and award two 3-star bursts; only the first burst raises EngineState.
    /// </summary>
    IEnumerator MinigameCloseAnimation(int LevelInt)
    {
        BrokenWireImage[LevelInt - 1].sprite = FixedWireSprites[LevelInt - 1];
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(WireJoinMiniGameGO[LevelInt - 1], new Vector3(20f, 0, 0), 1f);
        yield return new WaitForSeconds(1f);
        WireJoinMiniGameGO[LevelInt - 1].SetActive(false);
        minigameCount++;
        if (minigameCount > 1)
        {
            currentTool_ = CurrentTool.engineCoolant;
            AddStars(0, BrokenWireImage[0].transform.position, true, 3);
            AddStars(0, BrokenWireImage[1].transform.position, false, 3);
            instance_.ResetArrowPosition(true, engineCoolant);
        }
        else
        {
            // The arrow is not moved onto the scanner while the scanner is being dragged.
            if (!scannerTool.GetComponent<EngineToolsMotion>().isMoving)
            {
                instance_.ResetArrowPosition(true, scannerTool);
            }
        }

    }
    public GameObject RandomGameObjectforDirt()
    {
        // The integer form of Random.Range excludes its upper bound, so the index falls in
        // 0..Count-1.
        int index = UnityEngine.Random.Range(0, DirtGO.Count);
        return DirtGO[index];
    }

    public void RemoveDirtGO(GameObject ToRemoveDirt)
    {
        // Dirt that has already been removed is ignored, so repeated hits on it do nothing.
        if (!DirtGO.Contains(ToRemoveDirt))
        {
            return;
        }
        AudioClass.StopPlayinSound();
        Vector3 StarPos = ToRemoveDirt.transform.position;

        // Requires the dirt object to have at least one child.
        if (ToRemoveDirt.transform.GetChild(0).GetComponent<ParticleSystem>())
        {
            ToRemoveDirt.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
        DirtGO.Remove(ToRemoveDirt);
        // Disabling the collider stops further hits on this dirt.
        ToRemoveDirt.GetComponent<BoxCollider>().enabled = false;
        if (DirtGO.Count < 1)
        {
            // Clearing the last dirt awards 7 stars after 0.4 s, plays the second tools-panel
            // tween, hides the tools and shows the end buttons.
            AddStars(0.4f, StarPos , true, 7);
            Debug.Log("GameOver");
            TweenPosClass[1].enabled = true;
            SetAllButtonsOff();
            StartCoroutine(WaitForNextButton());
        }
        else
        {
            ResetArrowPosition(true, RandomGameObjectforDirt());
        }

    }

    public void AddStars(float Delay, Vector3 MakePos, bool AddStar = true, int NoOfStars = 7)
    {
        StartCoroutine(MakeStars(Delay, MakePos, AddStar, NoOfStars));
    }

    Vector3 RandomPosition(Vector3 Pos)
    {
        Pos.x = UnityEngine.Random.Range(Pos.x - StarSpread, Pos.x + StarSpread);
        Pos.y = UnityEngine.Random.Range(Pos.y - StarSpread, Pos.y + StarSpread);
        Pos.z = UnityEngine.Random.Range(Pos.z - StarSpread, Pos.z + StarSpread);
        return Pos;
    }
    /// <summary>
    /// Spawns stars 0.1 s apart, so 7 stars take 0.7 s, and the gauge only rises after all of them
    /// have spawned.
    /// </summary>
    IEnumerator MakeStars(float Delay, Vector3 MakePos, bool AddStar, int NoOfStars)
    {
        yield return new WaitForSeconds(Delay);
        AudioClass.PlayCreatStarEffect();
        for (int i = 0; i < NoOfStars; i++)
        {
            GameObject StarTempGO                           = Instantiate(StarGO);
            StarTempGO.GetComponent<StarScript>().EndPositionTransform = StarFillImage.transform;       
            // The object is parented first so the world position set on the next line is the one
            // that sticks.
            StarTempGO.transform.SetParent(this.transform.parent, false);
            StarTempGO.transform.position                   = RandomPosition(MakePos);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0f);
        // Once MaxEngineState is reached, more stars still fly but the gauge no longer rises.
        if (AddStar && EngineState < MaxEngineState)
        {           
            EngineState++;
            ChangingStarState = true;
        }
    }
    void SetAllButtonsOff()
    {
        aCGasTool.SetActive(false);
        scannerTool.SetActive(false);
        engineCoolant.SetActive(false);
        cloth.SetActive(false);
    }
    /// <summary>
    /// Disabling destroys the whole GameObject, so this manager cannot be re-enabled.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
