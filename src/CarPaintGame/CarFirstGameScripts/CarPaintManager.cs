/*
 * Runs a car paint mini-game as a chain of stages held in CurrentGameState: None, Spray, Buffer,
 * Polish, Tire, then back to None when EndGame starts. SetupToolSet moves None to Spray and pops
 * the tools in. The PaintTools trigger handlers move Spray to Buffer, Polish and Tire, while this
 * class places the arrow hint, opens the paint and tire menus and spawns stars. MakeStars raises
 * EngineState, and Update eases TempEngineState toward it to fill StarFillImage. Other scripts
 * reach this class through the static instance_, which Awake sets only when it is still unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarPaintManager : MonoBehaviour
{
	public static CarPaintManager instance_;

	[Header("-------------------------------------------------------------------------")]
	public GameObject starPrefab;
	public GameObject starCollector;
	public GameObject paintSelectionPanel;
	public GameObject tireSelectionPanel;
	public TweenPosition shopPanel;
	public GameObject SidePanel;
	public ParticleSystem SpraySelectedParticle;
	public int GameLevel;

	[Header("-------------------------------------------------------------------------")]
	public GameObject sprayTool;
	public GameObject bufferTool;
	public GameObject polishTool;
	public GameObject tireChangeTool;
	public List<ParticleSystem> EndGameEffect;
	public AudioManager AudioClass;

	/// <summary>
	/// Cap for EngineState and the divisor for the fill: with MaxEngineState 4 and EngineState 1,
	/// the image ends up a quarter full.
	/// </summary>
	public float MaxEngineState;
	public Image StarFillImage;
	/// <summary>
	/// EngineState is the target star count, and TempEngineState is the value shown, which lags
	/// behind it.
	/// </summary>
	float EngineState;
	float TempEngineState;

	bool ChangingStarState;

    public GameObject ArrowGO;
    public GameState CurrentGameState;

    [Header("-------------------------------------------------------------------------")]
    public Image frontTire;
	public Image rearTire;

	[Header("-------------------------------------------------------------------------")]
	public GameObject shinePrefab;

	public Image oldPaint;
	public Image newPaint;

	public Image sprayBottle;
	public GameObject sprayBottleGO;

	public Color[] paintColor;
	public Sprite[] paintBottle;
	public Sprite[] carPaint;
	public Sprite[] tires;

	
	/// <summary>
	/// Paint patches that ChangePaintColor tints and PaintSelectionMenu makes collidable again.
	/// </summary>
	public List<Image> pObjects = new List<Image>();
	/// <summary>
	/// Half-width of the cube that spawned stars are scattered in.
	/// </summary>
	float StarSpread = 0.5f;



	public enum GameState
	{
		None,
		Spray,
		Buffer,
		Polish,
		Tire,
	};

	public void OnHomeButtonClick()
	{
		CarGameMainController.instance_.HomeButtonFunction ();
	}

	void Awake()
	{
		// Fetched in Awake so that Start and the other methods can use it, which needs
		// CarGameMainController.instance_ to exist already.
		AudioClass = CarGameMainController.instance_.MainAudioManager();	
		if(!instance_)
		{
			instance_ = this;
		}
	}

	public void ResetArrowPosition(bool SetActive,GameObject target)
	{
        // When arrows are turned off the arrow is not moved or toggled, so it keeps whatever state
        // it already had.
        if (!CarGameMainController.ShowArrows)
            return;

		// Tools get the arrow turned 90 degrees and offset by (-1.5, 0.4) from them; any other
		// target gets an unrotated arrow at its own position. Callers pass this.gameObject with
		// false just to hide it.
		if (target.GetComponent<PaintTools> () || target == sprayTool) 
		{
			ArrowGO.transform.eulerAngles = new Vector3 (0, 0, 90);
			ArrowGO.transform.position = target.transform.position + new Vector3 (-1.5f, .4f, 0);
		} 
		else 
		{
			ArrowGO.transform.eulerAngles = Vector3.zero;
			ArrowGO.transform.position = target.transform.position;
		}

		ArrowGO.gameObject.SetActive (SetActive);
	}
	void Start()
	{
		// Starts the position tween on the paint's parent and the rotation tweens on that parent's
		// children 1 and 2; Setuptween later stops those two rotations.
		oldPaint.transform.parent.GetComponent<TweenPosition>().enabled=true;
		AudioClass.PlayEngineSound	();
		oldPaint.transform.parent.GetChild(1).GetComponent<TweenRotation>().enabled=true;
		oldPaint.transform.parent.GetChild(2).GetComponent<TweenRotation>().enabled=true;
		shopPanel.enabled=true;
	}
		
	/// <summary>
	/// Stops the engine sound started in Start, sets the main source back to full volume and halts
	/// the two rotation tweens.
	/// </summary>
	public void Setuptween()
	{
		AudioClass.StopPlayinSound();
		AudioClass.AudiosourceMain().volume=1;
		oldPaint.transform.parent.GetChild(1).GetComponent<TweenRotation>().enabled=false;
		oldPaint.transform.parent.GetChild(2).GetComponent<TweenRotation>().enabled=false;
	}

	void Update()
	{
		if(ChangingStarState)
		{
			// The shown value rises at 1/1.5 per second, so one step of EngineState takes 1.5
			// seconds. Once it reaches or passes the target it snaps to it, clears the flag, and
			// shakes the collector with a particle and a sound.
			if(TempEngineState<EngineState)
			{
				TempEngineState+=Time.deltaTime/1.5f;
			}
			else
			{
				TempEngineState=EngineState;
				ChangingStarState=false;

				iTween.ShakeRotation(starCollector, iTween.Hash("z", 30f, "easeType", "easeInOutQuad", "time",0.75f));
				starCollector.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
				AudioClass.PlayCreatShakeEffect();
			}

			StarFillImage.fillAmount=TempEngineState/MaxEngineState;
		}
	}


    public void SetupToolSet()
    {
        // Only from None does this advance to Spray and scale the tools in, each 0.3 s after the
        // last, with the star collector last at 1.2 s. In any other state it only shows the arrow
        // on the spray tool.
        switch (CurrentGameState)
        {
            case GameState.None:
                CurrentGameState=GameState.Spray;
                iTween.ScaleTo(sprayTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeOutBounce", "delay",0f, "time", 1f));
                iTween.ScaleTo(bufferTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeOutBounce", "delay",0.3f, "time", 1f));
                iTween.ScaleTo(polishTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeOutBounce", "delay",0.6f, "time", 1f));
                iTween.ScaleTo(tireChangeTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeOutBounce", "delay",0.9f, "time", 1f));
                iTween.ScaleTo(starCollector, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeOutBounce", "delay",1.2f, "time", 1f));
                break;
            default:
                break;
        }

        ResetArrowPosition(true,sprayTool);
    }

	public void PaintSelectionMenu(bool open)
	{
		// The patch colliders are re-enabled on every call, whatever the stage and whether the
		// menu opens or closes.
		foreach(Image I in pObjects)
		{
			I.GetComponent<BoxCollider>().enabled=true;
		}
		
		// The menu responds only during Spray. Closing sets the scale to zero, so the next opening
		// tweens it up from nothing.
		if(CurrentGameState==GameState.Spray)			
		{
			paintSelectionPanel.transform.parent.gameObject.SetActive(open);
			if(open)
			{
				ResetArrowPosition(false,this.gameObject);
				iTween.ScaleTo(paintSelectionPanel, iTween.Hash("x", 1.0f, "y",1.0f, "z",1.0f, "easeType", "easeInOutQuad",  "time",.6f));
				SpraySelectedParticle.Play();
			}
			else
			{
				paintSelectionPanel.transform.localScale=Vector3.zero;
			}

			AudioClass.PlayOpenPaintMenuEffect();
		}
	}


	/// <summary>
	/// The one index selects from paintColor, paintBottle and carPaint, so those arrays must line
	/// up: 2 picks the third entry of each. Resetting the bottle's pCount restarts its patch count.
	/// </summary>
	public void ChangePaintColor(int colour)
	{
		foreach (Image i in pObjects)
		{
			i.color=paintColor[colour];
		}

		sprayBottle.sprite=paintBottle[colour];
		newPaint.sprite=carPaint[colour];

		PaintSelectionMenu(false);

		sprayBottleGO.SetActive(true);
		sprayBottle.GetComponent<PaintTools>().pCount=0;
		iTween.ScaleTo(sprayBottle.gameObject, iTween.Hash("x", 1.0f, "y",1.0f, "easeType", "easeOutBounce", "time", 0.5f));
	}
	
	IEnumerator EndGame()
	{
		// Setting None first keeps the PaintTools trigger handlers from matching any stage during
		// the outro.
		CurrentGameState = GameState.None;
		yield return new WaitForSeconds (1);

		iTween.ScaleTo(sprayTool, iTween.Hash("x", 0f, "y",0f, "easeType", "easeInBounce", "delay",0f, "time", 0.5f));
		iTween.ScaleTo(bufferTool, iTween.Hash("x", 0f, "y",0f, "easeType", "easeInBounce", "delay",0.3f, "time", 0.5f));
		iTween.ScaleTo(polishTool, iTween.Hash("x", 0f, "y",0f, "easeType", "easeInBounce", "delay",0.6f, "time", 0.5f));
		iTween.ScaleTo(tireChangeTool, iTween.Hash("x", 0f, "y",0f, "easeType", "easeInBounce", "delay",0.9f, "time", 0.5f));

		yield return new WaitForSeconds (1);
		// Uses the second TweenPosition on SidePanel, so that object needs at least two of them.
		SidePanel.GetComponents<TweenPosition>()[1].enabled=true;
		yield return new WaitForSeconds (1);
		StartCoroutine (ShowEndGameAnimation ());

		// The level is saved as soon as the end animation starts, without waiting for it to
		// finish.
		PlayerPrefs.SetInt ("CarPuzzelLevel", GameLevel);
	}


	/// <summary>
	/// Acts only during Tire. Opening activates the parent before the scale tween, and closing
	/// zeroes the scale before hiding the parent.
	/// </summary>
	public void TireSelectionMenu(bool open)
	{
		if(CurrentGameState==GameState.Tire)		
		{
			if(open)
			{
				ResetArrowPosition(false,this.gameObject);
				tireSelectionPanel.transform.parent.gameObject.SetActive(open);
				iTween.ScaleTo(tireSelectionPanel, iTween.Hash("x", 1.0f, "y",1.0f, "z",1.0f, "easeType", "easeInOutQuad",  "time",.6f));
			}
			else
			{
				tireSelectionPanel.transform.localScale=Vector3.zero;
				tireSelectionPanel.transform.parent.gameObject.SetActive(open);

			}
		}
	}

	public void ChangeTires(int refNo)
	{
		// Both tires take the same sprite from tires[refNo].
		rearTire.sprite=frontTire.sprite=tires[refNo];
		TireSelectionMenu(false);

		// Both bursts show 4 stars after 1 s, but only the front-tire burst adds a step to
		// EngineState.
		AddStars(1, rearTire.transform.position, false, 4);
		AddStars(1, frontTire.transform.position, true, 4);

		AudioClass.PlayScrewAirGunSound();
		StartCoroutine (EndGame ());
	}
		
	/// <summary>
	/// Returns at once, because the stars are spawned by a coroutine; the defaults are 7 stars that
	/// count toward EngineState.
	/// </summary>
	public void AddStars(float Delay,Vector3 MakePos,bool AddStar=true,int NoOfStars=7)
	{
		StartCoroutine(MakeStars(Delay,MakePos,AddStar,NoOfStars));
	}

	Vector3 RandomPosition(Vector3 Pos)
	{
		// Each axis is drawn within plus or minus StarSpread, so x = 2 lands between 1.5 and 2.5.
		Pos.x = Random.Range (Pos.x - StarSpread, Pos.x + StarSpread);
		Pos.y = Random.Range (Pos.y - StarSpread, Pos.y + StarSpread);
		Pos.z = Random.Range (Pos.z - StarSpread, Pos.z + StarSpread);
		return Pos;
	}

	/// <summary>
	/// Spawns one star every 0.1 s; each flies toward starCollector and is parented to this
	/// object's parent before it is placed. Afterward a scoring batch raises EngineState by one
	/// while it is below the cap, and Update animates the fill.
	/// </summary>
	IEnumerator MakeStars(float Delay,Vector3 MakePos,bool AddStar,int NoOfStars)
	{	
		yield return new WaitForSeconds (Delay);
		AudioClass.PlayCreatStarEffect();
		for(int i=0;i<NoOfStars;i++)
		{
			GameObject StarTempGO = Instantiate(starPrefab);
			StarTempGO.GetComponent<StarScript>().EndPositionTransform=starCollector.transform;
			StarTempGO.transform.SetParent(transform.parent,false);
			StarTempGO.transform.position=RandomPosition(MakePos);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds (0);
		if(AddStar)
		{
			if(EngineState<MaxEngineState)	// Add to Engine State
			{
				EngineState++;
				ChangingStarState=true;
			}
		}	
	}
		
		
	/// <summary>
	/// Shrinks the collector, turns on confetti after 0.2 s, and 3 s later sets the share buttons
	/// and shows an AppLovin interstitial.
	/// </summary>
	IEnumerator ShowEndGameAnimation()
	{
		iTween.ScaleTo(starCollector, iTween.Hash("x", 0f, "y",0f, "easeType", "easeInOutBounce", "time",1f));
		yield return new WaitForSeconds (0.2f);
		CarGameMainController.instance_.confettiParticle.SetActive(true);
		yield return	new WaitForSeconds (3f);
		Share.instance_.SetButtons();
        AppLovin.ShowInterstitial();
    }
		
	/// <summary>
	/// Disabling this component destroys the whole GameObject it sits on.
	/// </summary>
	void OnDisable()
	{
		Destroy (gameObject);
	}
}
