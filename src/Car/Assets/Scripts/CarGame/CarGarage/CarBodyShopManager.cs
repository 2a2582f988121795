/*
 * Runs a garage body-shop minigame scene. After a one-second delay the shutter opens, and tool
 * buttons are then revealed in two stages. The active step is tracked in currentStates, and the
 * guide arrow is moved to the next tool. Tyre sprites are swapped when a tyre is chosen and again
 * while it is inflated. Star rewards spawn sprites aimed at a fill bar. Each reward raises
 * EngineState by one, and Update animates the fill toward it. A nut counts as finished once its
 * BoxCollider is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarBodyShopManager : MonoBehaviour {

	public static	CarBodyShopManager		_instance;

	/// <summary>
	/// Ensures the tyre-change star reward is granted at most once per scene instance; Start clears
	/// it.
	/// </summary>
	bool			gotRewardForTyreBool;

	[Header("-------------------------------------------------------------------------")]
	public			GameObject				bodyShopBoard, toolsPanel, shutter, NextButton;
	public			AudioClip				AirPressureAlarm;

	public			bool					IsTyreSelectionOpen, IsTyreArrowShown;

	public			TyreAir					PressureClass;

	[Header("-------------------------------------------------------------------------")]
	public			Image[]					dirtLayer;
	public			AudioManager			AudioClass;

	[Header("-------------------------------------------------------------------------")]
	public			GameObject				gunTool;
	public			GameObject				airPumpTool, airPumpBtn;
	public			GameObject				weldingTool, hammerTool, siliconTubeTool, bufferTool, petrolHandleTool, vaccumTool, PsudofuelGO, PsudoHammer;

	[Header("-------------------------------------------------------------------------")]
	public			GameObject				oilTank;
	public			List<GameObject>		Nuts;

	public			Image[]					bumper;
	public			Sprite[]				psiSprites;

	/// <summary>
	/// TyreSelectionInput clears entries 0–1 after a front tyre choice and 2–3 after a rear one, so
	/// the array needs at least four entries.
	/// </summary>
	public			bool[]					NutBool;

	public			List<GameObject>		CrackGOList;
	public			List<GameObject>		CrackForSilicon;

	[Header("-------------------------------------------------------------------------")]
	public			GameObject				tyresSelectionPanel;
	public			GameObject				aircheckTyre;

	/// <summary>
	/// Nut local positions captured in Start; originalPosFrontNuts and originalPosRearNuts restore
	/// them.
	/// </summary>
	public			Vector3					orignalPos0, orignalPos1, orignalPos2, orignalPos3;
	public			Vector3					movePos1, movePos2, movePos3, movePos4;
	public			Vector3					airPumpOP;

	public 			GameObject				ArrowGO, StarGO, starContainer;
	public 			Image					StarFillImage;
	public 			float					MaxEngineState;

	/// <summary>
	/// EngineState is the target reward count, and TempEngineState is the value Update eases toward
	/// it for the fill bar. StarSpread is the half-width of the random box in which stars spawn.
	/// </summary>
	float			EngineState,			TempEngineState,	StarSpread = 0.5f;
	bool			ChangingStarState;

	public			GameObject				OilSpill;
	/// <summary>
	/// While false, Update keeps growing the oil spill.
	/// </summary>
	public			bool					OilCleanin;

	public			bool					IsPetrolFilled;

	public			List<GameObject>		HammerPositions;
	public			List<GameObject>		WeldingPositions;

	public			GameObject				PositionForSilicon;


	#region Variables
	[Header("-------------------------------------------------------------------------")]
	public			T1is					StatOTire1;
	public			T2is					StatOTire2;

	public			ToolsState				currentStates;

	public			Transform[]				tireRenderer;
	public			List<Sprite>			tires;

	public			WhichTires				TireIn;

	/// <summary>
	/// Tyre numbers chosen in TyreSelectionInput; InflateTire builds sprite names from them as
	/// "tyre{n}.{spriteNumber}".
	/// </summary>
	public	static	int						fTire;
	public	static	int						rTire;

	/// <summary>
	/// Counts tyre selections; the second one resets it to zero and forces the AirPump state.
	/// </summary>
	public			int						gunCount				= 0;
 
	public			bool					isT1Done;
	public			bool					isT2Done;
	#endregion

	#region Enums
	public enum	T1is
	{
		damaged,
		punctured,
		replaced,
		inflated
	}

	public enum T2is
	{
		damaged,
		punctured,
		replaced,
		inflated
	}
	#endregion

	#region ToolStates
	public enum ToolsState
	{
		none,
		Gun,
		AirPump,
		Welding,
		Hammer,
		SiliconTube,
		BufferMachine,
		PetrolHandle,
		Vaccum,
		GameOver
	}

	public float		tempOilFloat;

	public enum WhichTires
	{
		Front,
		Rear
	}

	#endregion

	public	void	OnHomeButtonClick()
	{
		AppLovin.ShowInterstitial();
		CarGameMainController.instance_.HomeButtonFunction();
	}

	void Awake()
	{

		NextButton.GetComponent<Button> ().onClick.AddListener (() => {
			NextLevel();
		});

		AudioClass = CarGameMainController.instance_.MainAudioManager();

		// Uses UnityEngine.Object's implicit bool, so this is true when the field is null or
		// points at a destroyed object; only then does this instance take the slot.
		if(_instance == false){
			_instance = this;
		}

		EngineState = 0;
		IsTyreArrowShown = false;

	}

	void Start()
	{
		gotRewardForTyreBool = false;

		// Nuts must hold at least four entries: indices 0–1 are the front nuts and 2–3 the rear
		// ones.
		orignalPos0 = Nuts[0].transform.localPosition;
		orignalPos1 = Nuts[1].transform.localPosition;
		orignalPos2 = Nuts[2].transform.localPosition;
		orignalPos3 = Nuts[3].transform.localPosition;

		airPumpOP = airPumpBtn.transform.position;
		Invoke ("InitGame", 1f);
	}

	public void	setArrowImage(bool SetTo)
	{
		ArrowGO.transform.GetChild (0).GetComponent<Image> ().enabled = SetTo;
	}

	/// <summary>
	/// An empty Nuts list returns true. Each nut must carry a BoxCollider, or GetComponent returns
	/// null and the check throws.
	/// </summary>
	public bool AllNutDone()
	{
		foreach(GameObject NutTemp in Nuts)
		{
			if(NutTemp.GetComponent<BoxCollider>().enabled)
			{
				return false;
			}
		}
		Debug.Log ("All Are Done");
		return true;
	}

	public void SetToWelding()
	{
		currentStates = ToolsState.Welding;
		ResetArrowPosition (true, _instance.weldingTool);
	}

	public void NextLevel()
	{
		CarGameMainController.instance_.LoadNextLevel ();
	}


	void InitGame()
	{
		AudioClass.PlayShutterSound();
		shutter.GetComponent<TweenPosition>().enabled = true;
	}

	public void AfterShutterInit()
	{
		bodyShopBoard.GetComponent<TweenPosition>().enabled = true;
		toolsPanel.GetComponent<TweenPosition>().enabled = true;
	}

	/// <summary>
	/// Integer Random.Range excludes its maximum, so the index is always within 0..Count-1; an
	/// empty list throws. The other random pickers below work the same way.
	/// </summary>
	public GameObject RandomGameObjectForHammer()
	{
		int Temp = Random.Range (0, HammerPositions.Count);
		return HammerPositions [Temp];
	}
	public GameObject RandomGOForWelding()
	{
		int Temp = Random.Range (0, WeldingPositions.Count);
		return WeldingPositions [Temp];
	}

	/// <summary>
	/// Turns the front nuts' colliders into triggers, fires animator trigger "2", puts them back at
	/// their captured positions and clears the static front-nut flags.
	/// </summary>
	public	void originalPosFrontNuts()
	{
		Nuts[0].GetComponent<BoxCollider>().isTrigger = true;
		Nuts[1].GetComponent<BoxCollider>().isTrigger = true;

		Nuts[0].GetComponent<Animator>().SetTrigger("2");
		Nuts[1].GetComponent<Animator>().SetTrigger("2");

		Nuts [0].transform.localPosition = orignalPos0;
		Nuts [1].transform.localPosition = orignalPos1;

		if(OtherObjectCollison.first)
		{
			OtherObjectCollison.first = false;
		}
		if(OtherObjectCollison.second)
		{
			OtherObjectCollison.second = false;
		}
	}

	/// <summary>
	/// Returns without touching the arrow when CarGameMainController.ShowArrows is false, so the
	/// arrow keeps its previous state. Targets with OtherObjectCollison get a 90° arrow offset to
	/// their left, by (-1.2, 0.4) unless a per-tool offset below overrides it.
	/// </summary>
	public	void ResetArrowPosition(bool SetActive, GameObject target)
	{
		if (CarGameMainController.ShowArrows == false)
			return;

		if(target.GetComponent<OtherObjectCollison>())
		{
			ArrowGO.transform.eulerAngles = new Vector3 (0, 0, 90);
			ArrowGO.transform.position = target.transform.position + new Vector3 (-1.2f, 0.4f, 0f);
			if(target == siliconTubeTool)
			{
				ArrowGO.transform.position = target.transform.position + new Vector3 (-2.05f, -0.4f, 0f);
			}
			else if(target == bufferTool)
			{
				ArrowGO.transform.position = target.transform.position + new Vector3 (-1.8f, 0f, 0f);
			}
			else if(target == vaccumTool)
			{
				ArrowGO.transform.position = target.transform.position + new Vector3 (-1f, -0.04f, 0f);
			}
			else if(target == gunTool)
			{
				ArrowGO.transform.position = target.transform.position + new Vector3 (-1.7f, 0.4f, 0f);
			}
			else if(target == airPumpBtn)
			{
				ArrowGO.transform.position = target.transform.position + new Vector3 (-1.7f, 0.23f, 0f);
			}
			else if(target == weldingTool)
			{
				ArrowGO.transform.position = target.transform.position + new Vector3 (-1.7f, 0.23f, 0f);
			}
		}
		else if(target == petrolHandleTool)
		{
			ArrowGO.transform.eulerAngles = new Vector3 (0, 0, 180);
			ArrowGO.transform.position = target.transform.position;
		}
		else
		{
			ArrowGO.transform.eulerAngles = Vector3.zero;
			ArrowGO.transform.position = target.transform.position;
		}
		ArrowGO.gameObject.SetActive (SetActive);
	}

	/// <summary>
	/// Rear-axle counterpart of originalPosFrontNuts, using nuts 2–3 and the third/fourth flags.
	/// </summary>
	public	void originalPosRearNuts()
	{
		Nuts[2].GetComponent<BoxCollider>().isTrigger = true;
		Nuts[3].GetComponent<BoxCollider>().isTrigger = true;

		Nuts[2].GetComponent<Animator>().SetTrigger("2");
		Nuts[3].GetComponent<Animator>().SetTrigger("2");

		Nuts [2].transform.localPosition = orignalPos2;
		Nuts [3].transform.localPosition = orignalPos3;

		if(OtherObjectCollison.third)
		{
			OtherObjectCollison.third = false;
		}
		if(OtherObjectCollison.fourth)
		{
			OtherObjectCollison.fourth = false;
		}
	}














	/// <summary>
	/// Finds the sprite named "tyre{tNo}.2" for the axle in TireIn; for example tNo 3 on the front
	/// gives "tyre3.2" and fTire = 3. The panel is hidden only when a sprite matches. Either way,
	/// that axle's nuts are reset and TireIn flips, so successive calls alternate between front and
	/// rear.
	/// </summary>
	public void TyreSelectionInput(int tNo)
	{
		switch (TireIn)
		{
		case WhichTires.Front:
			for (int i = 0; i < tires.Count; i++)
			{
				if (tires [i].name == "tyre" + tNo + ".2")
				{
					fTire = tNo;
					tireRenderer [0].GetComponent<Image> ().sprite = tires [i];
					Debug.Log (tires [i].name + ": True");
					_instance.tyresSelectionPanel.SetActive (false);
				}
			}
			Nuts [0].GetComponent<NutScript> ().ResetPosition ();
			NutBool [0] = false;
			Nuts [1].GetComponent<NutScript> ().ResetPosition ();
			NutBool [1] = false;
			TireIn = WhichTires.Rear;
			StatOTire1 = T1is.punctured;
			// The reward needs both tyres marked punctured. With StatOTire2 still at damaged, a
			// first front choice gives nothing; a following rear choice sees StatOTire1 punctured,
			// switches to AirPump and grants stars once.
			if (StatOTire2 == T2is.punctured) {
				currentStates = ToolsState.AirPump;
				if (gotRewardForTyreBool == false) {
					_instance.AddStars (0.1f, tireRenderer [0].transform.position);
					gotRewardForTyreBool = true;
				}
			}
			break;

		case WhichTires.Rear:
			Debug.Log (" case WhichTires.Rear");
			for (int i = 0; i<	tires.Count; i++)
			{
				if (tires [i].name == "tyre" + tNo + ".2")
				{
					rTire = tNo;
					tireRenderer [1].GetComponent<Image> ().sprite = tires [i];
					_instance.tyresSelectionPanel.SetActive (false);
					Debug.Log (tires [i].name + ": True");
				}
			}
			Nuts [2].GetComponent<NutScript> ().ResetPosition ();
			NutBool [2] = false;
			Nuts [3].GetComponent<NutScript> ().ResetPosition ();
			NutBool [3] = false;
			TireIn = WhichTires.Front;
			StatOTire2 = T2is.punctured;
			if(StatOTire1 == T1is.punctured)
			{
				currentStates = ToolsState.AirPump;
				if (gotRewardForTyreBool == false) {
					_instance.AddStars (0.1f, tireRenderer [1].transform.position);
					gotRewardForTyreBool = true;
				}
			}
			break;
		default:
			break;
		}
		// On every second selection this forces AirPump, whatever the punctured checks decided.
		gunCount++;
		if (gunCount == 2) {
			gunCount = 0;
			currentStates = ToolsState.AirPump;
		}
		// The arrow goes to the air pump only once every nut collider is off; otherwise it goes
		// back to the gun.
		if(AllNutDone())
		{
			ResetArrowPosition (true, airPumpBtn);
		}
		else
		{
			ResetArrowPosition (true, gunTool);
		}
		IsTyreSelectionOpen = false;
	}



	/// <summary>
	/// Yielding a value waits one frame, then the sprite "tyre{n}.{spriteNumber}" is shown on the
	/// axle named by TireIn. For example fTire 3 with spriteNumber 1 gives "tyre3.1". After both
	/// selections TireIn is Front again.
	/// </summary>
	public	IEnumerator	InflateTire(int spriteNumber)
	{
		yield return 0f;
		Debug.Log ("Inflate Called " + TireIn);
		switch (TireIn)
		{
		case WhichTires.Front:
			for (int i = 0; i < tires.Count; i++)
			{
				if (tires [i].name == "tyre" + fTire + "." + spriteNumber)
				{
					tireRenderer [0].GetComponent<Image> ().sprite = tires [i];
					Debug.Log (tires [i].name + ": True");
				}
			}
				StopCoroutine ("InflateTire");
			break;

		case WhichTires.Rear:
			for (int i = 0; i<	tires.Count; i++)
			{
				if (tires [i].name == "tyre" + rTire + "." + spriteNumber)
				{
					tireRenderer [1].GetComponent<Image> ().sprite = tires [i];
					Debug.Log (tires [i].name + ": True");
				}
			}
				StopCoroutine ("InflateTire");
			break;
		default:
			break;
		}
	}


	public	void CallAirPubpRoutine(int spriteNumber)
	{
		StartCoroutine (InflateTire (spriteNumber));
	}

	/// <summary>
	/// Points the arrow at the gun 2.5 s after the first tool set starts appearing.
	/// </summary>
	IEnumerator WaitForArrow()
	{
		yield return new WaitForSeconds (2.5f);
		ResetArrowPosition (true, gunTool);

	}


	/// <summary>
	/// In the none state, bounces the first tool set and the star container to full scale,
	/// staggered 0.3 s apart. In the Hammer state it hides the first set and reveals the second.
	/// Every other state does nothing.
	/// </summary>
	public void SetupToolSet()
	{
		switch (currentStates)
		{
		case ToolsState.none:

			iTween.ScaleTo(gunTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0f, "time", 1f));
			iTween.ScaleTo(airPumpBtn, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.3f, "time", 1f));
			iTween.ScaleTo(weldingTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.6f, "time", 1f));
			iTween.ScaleTo(petrolHandleTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.9f, "time", 1f));
			iTween.ScaleTo(starContainer, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 1.2f, "time", 1f));

			Debug.Log ("SetupToolSet 1");
				StartCoroutine (WaitForArrow ());

			break;

		case ToolsState.Hammer:

			gunTool.SetActive (false);
			airPumpBtn.SetActive (false);
			weldingTool.SetActive (false);

			iTween.ScaleTo(hammerTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0f, "time", 1f));
			iTween.ScaleTo(siliconTubeTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.3f, "time", 1f));
			iTween.ScaleTo(bufferTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.6f, "time", 1f));
			iTween.ScaleTo(vaccumTool, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutBounce", "delay", 0.9f, "time", 1f));
			ResetArrowPosition (true, hammerTool);

			Debug.Log ("SetupToolSet 2");
			break;


		default:
			break;
		}
	}

	/// <summary>
	/// Shrinks the second tool set over 0.7 s and enables the second TweenPosition on toolsPanel,
	/// which must therefore carry at least two.
	/// </summary>
	public void CloseAllTools()
	{
		iTween.ScaleTo(hammerTool, Vector3.zero, 0.7f);
		iTween.ScaleTo(siliconTubeTool, Vector3.zero, 0.7f);
		iTween.ScaleTo(bufferTool, Vector3.zero, 0.7f);
		iTween.ScaleTo(vaccumTool, Vector3.zero, 0.7f);
		toolsPanel.GetComponents<TweenPosition>()[1].enabled = true;
		StartCoroutine (WaitForNextButton ());
	}

	/// <summary>
	/// Needs a direct child named "HomeButton"; Find returns null otherwise and the next call
	/// throws.
	/// </summary>
	IEnumerator WaitForNextButton()
	{
		yield return new WaitForSeconds (2.5f);
		vaccumTool.SetActive (false);
		iTween.ScaleTo(transform.Find("HomeButton").gameObject, Vector3.one, 0.8f);
		yield return new WaitForSeconds (0.2f);
		NextButton.SetActive(true);
	}

	public GameObject RandomGameObjectForSilicon()
	{
		int Temp = Random.Range (0, CrackForSilicon.Count);
		return CrackForSilicon [Temp];
	}

	public GameObject RandomGameObjectForBuffer()
	{
		int Temp = Random.Range (0, CrackGOList.Count);
		return CrackGOList [Temp];
	}

	/// <summary>
	/// TempEngineState rises one unit per 1.5 s. Once it reaches or passes EngineState, it is
	/// clamped and the shake, sound and particles play once. For example, going from 0 to 1 takes
	/// about 1.5 s, and with MaxEngineState 5 the fill ends at 0.2.
	/// </summary>
	void Update()
	{
		if(ChangingStarState)
		{
			if(TempEngineState < EngineState)
			{
				TempEngineState += Time.deltaTime / 1.5f;
			}
			else
			{
				TempEngineState = EngineState;
				ChangingStarState = false;
				AudioClass.PlayCreatShakeEffect();
				starContainer.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
				iTween.ShakeRotation(starContainer, iTween.Hash("z", 30f, "easeType", "easeInOutQuad", "time", 0.75f));
			}
			StarFillImage.fillAmount = TempEngineState / MaxEngineState;
		}

		// tempOilFloat is a budget of seconds for growth, which adds 0.025 per second up to scale
		// 2.2. For example, scale 2.0 with a budget of 4 ends near 2.1.
		if(OilCleanin == false)
		{
			if (OilSpill.transform.localScale.x < 2.2f && tempOilFloat > 0f) 
			{
				tempOilFloat -= Time.deltaTime;
				float	Tempfloat =  OilSpill.transform.localScale.x;
				Tempfloat += 0.025f * Time.deltaTime;
				OilSpill.transform.localScale = Tempfloat * Vector3.one;
			}
		}
	}

	public void AddStars(float Delay, Vector3 MakePos, bool AddStar = true, int NoOfStars = 7)
	{
		StartCoroutine (MakeStars(Delay, MakePos, AddStar, NoOfStars));
	}

	/// <summary>
	/// Each axis is drawn independently within ±StarSpread of the given point, so ±0.5 by default.
	/// </summary>
	Vector3 RandomPosition(Vector3 Pos)
	{
		Pos.x = Random.Range (Pos.x - StarSpread, Pos.x + StarSpread);
		Pos.y = Random.Range (Pos.y - StarSpread, Pos.y + StarSpread);
		Pos.z = Random.Range (Pos.z - StarSpread, Pos.z + StarSpread);
		return Pos;
	}
	/// <summary>
	/// Stars are parented to this object's parent before their world position is set, and spawn 0.1
	/// s apart. Overlapping calls each add one to EngineState, capped at MaxEngineState; setting
	/// ChangingStarState starts Update's fill animation.
	/// </summary>
	IEnumerator MakeStars(float Delay, Vector3 MakePos, bool AddStar, int NoOfStars)
	{
		yield return new WaitForSeconds (Delay);
		AudioClass.PlayCreatStarEffect ();
		for(int i = 0; i < NoOfStars; i++)
		{
			GameObject	StarTempGO = Instantiate (StarGO);
			StarTempGO.GetComponent<StarScript> ().EndPositionTransform = StarFillImage.transform;
			StarTempGO.transform.SetParent	(transform.parent, false);
			StarTempGO.transform.position = RandomPosition (MakePos);
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (0f);
		if(AddStar && EngineState < MaxEngineState)
		{
			EngineState ++;
			ChangingStarState = true;
		}
	}


	/// <summary>
	/// Disabling this component or any ancestor destroys the whole GameObject, so it cannot be
	/// re-enabled.
	/// </summary>
	void	OnDisable()
	{
		Destroy (gameObject);
	}
}
