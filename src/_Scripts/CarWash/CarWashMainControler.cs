/*
 * Runs a car-wash minigame in stages. Awake sets the singleton, collects the bubble objects and
 * starts an intro coroutine. The intro drives the car in, slides out the side panel, pops in the
 * tools and then enters the CleanShop stage. In that stage, CleanShop counts down five garbage and
 * three toolbox pickups, and moves to WaterTool1 once both counts are used up. AddStars and
 * MakeStars spawn reward stars and raise EngineState, which Update eases into the star fill image.
 * Update also fades the bubble overlays while ChangeBubblesWhite is set, then calls
 * ResetWaterPosition to move to waterTool2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarWashMainControler : MonoBehaviour {
	public enum WashState {none, CleanShop, WaterTool1, SoapTool, SpongTool, waterTool2, ClothTool};
	/// <summary>
	/// Set in Awake, so it refers to the most recently awoken instance; ResetWaterPosition writes
	/// Waterdone through it.
	/// </summary>
	public static CarWashMainControler _inst;

	public CarGameMainController MainClass;

	public GameObject MainCarGO, WaterGO, sidePannel, DirtGO, ArrowGO;
	public TweenRotation[] TierTween;
	public List<GameObject> ToolsGOList;

	public GameObject BubbleObjectParent;
	/// <summary>
	/// Filled in Awake from the direct children of BubbleObjectParent, in sibling order.
	/// </summary>
	private List <GameObject> BubbleGOList = new List <GameObject>();

	public WashState GameState;

	public List<Transform> StarPos;
	public GameObject StarGO, NextButton;
	/// <summary>
	/// Half-width of the random offset on each axis; for example, x = 2 gives a star x between 1.5
	/// and 2.5.
	/// </summary>
	private float StarSpread = 0.5f;

	public float MaxEngineState;
	public Image StarFillImage;

	public AudioManager AudioClass;

	public GameObject FirstPaperArrowGO, FirstBoltArrowGO, DustBinArrowGO, ToolBoxArrowGO;
	

	public bool NotFirstPaper, NotFirstBolt, PaperOver, BoltOver, ChangeBubblesWhite, Waterdone;


	public List<GameObject> PaperGOList, NutGOList;

	private Vector3 WaterPos;
	private bool BubblesDestroyed;

	/// <summary>
	/// The first two are set to 5 and 3 in Awake and decremented by CleanShop. CleandedBubbles is
	/// recounted from zero on every frame while bubbles fade.
	/// </summary>
	private int CleanShopGarbageInt, CleanShopToolBoxInt, CleandedBubbles;

	/// <summary>
	/// EngineState is the target star level and TempEngineState is the value shown while the fill
	/// animates toward it.
	/// </summary>
	private float EngineState, TempEngineState;
	private bool ChangingStarState;


	//-------------------functions----------------

	public void WaterIsDone(){
		Waterdone = true;
	}


	IEnumerator WaitForNextButton(){
		yield return new WaitForSeconds (2);
		// Runs two seconds after CloseAlltools starts it; the Next button appears 0.2 seconds
		// after this.
		iTween.ScaleTo (transform.Find ("HomeButton").gameObject, Vector3.one, 0.8f);
		yield return new WaitForSeconds (0.2f);
		NextButton.SetActive (true);
	}


	public void ResetArrowPosition(bool SetActive,GameObject target){
		// When arrows are turned off globally, the arrow is neither moved nor shown or hidden.
		if (!CarGameMainController.ShowArrows)
			return;
		// Tool targets get the arrow turned 90 degrees and offset by (-1.25, 0.55). Any other
		// target gets it unrotated, at its exact position.
		if (ToolsGOList.Contains (target)) {
			ArrowGO.transform.eulerAngles = new Vector3 (0, 0, 90);
			ArrowGO.transform.position = target.transform.position + new Vector3 (-1.25f, 0.55f, 0);
		}
		else{
			ArrowGO.transform.eulerAngles = Vector3.zero;
			ArrowGO.transform.position = target.transform.position;
		}

		ArrowGO.gameObject.SetActive (SetActive);
	}
	// Use this for initialization
	void Awake () {
		NextButton.GetComponent<Button> ().onClick.AddListener (() => NextLevel());
		AudioClass = CarGameMainController.instance_.MainAudioManager ();
		_inst = this;
		for (int i=0; i < BubbleObjectParent.transform.childCount; i++) {
			BubbleGOList.Add (BubbleObjectParent.transform.GetChild (i).gameObject);
		}

		CleanShopGarbageInt = 5;
		CleanShopToolBoxInt = 3;
		StartCoroutine (StartAnimation ());
		Waterdone = false;
	}

	public void NextLevel(){
		CarGameMainController.instance_.LoadNextLevel ();
	}

	public void OnHomeButtonClick(){
		AppLovin.ShowInterstitial ();
		CarGameMainController.instance_.HomeButtonFunction ();
	}



	public void RandomPositionForPaperArrow(){
		if (PaperGOList.Count > 0) {
			// The integer Random.Range excludes the max, so the index is between 0 and Count-1.
			int TempRand = Random.Range (0, PaperGOList.Count);
			FirstPaperArrowGO.transform.position = PaperGOList [TempRand].transform.position;
			FirstPaperArrowGO.SetActive (true);
		}
	}

	public void RandomPositionForNutArrow(){
		if (NutGOList.Count > 0) {
			int TempRand = Random.Range (0, NutGOList.Count);
			FirstBoltArrowGO.transform.position = NutGOList [TempRand].transform.position;
			FirstBoltArrowGO.SetActive (true);
		}
	}
	// Update is called once per frame
	void Update () {
		if (ChangingStarState) {
			// Rises by 1/1.5 per second, so one increment takes 1.5 seconds. Once it reaches the
			// target, it is clamped, the star display shakes and tool 4's particles play.
			if (TempEngineState < EngineState) {
				TempEngineState += Time.deltaTime / 1.5f;
			} else {
				TempEngineState = EngineState;
				ChangingStarState = false;
				iTween.ShakeRotation (StarFillImage.transform.parent.parent.gameObject,
					iTween.Hash ("z", 30f, "easeType", "easeInOutQuad", "time", 0.75f));
				ToolsGOList[4].transform.GetChild(0).GetComponent<ParticleSystem>().Play();
				AudioClass.PlayCreatShakeEffect ();
			}
			// For example, TempEngineState 2 with MaxEngineState 4 fills half the image.
			StarFillImage.fillAmount = TempEngineState / MaxEngineState;
		}

		if (ChangeBubblesWhite) {
			CleandedBubbles = 0;
			foreach (GameObject go in BubbleGOList) {
				// Alpha drops by 1/5 per second, so a fully opaque overlay fades out in 5 seconds.
				if (go.transform.GetChild(0).GetChild(1).GetComponent<Image>().color.a > 0) {
					Image Img = go.transform.GetChild(0).GetChild(1).GetComponent<Image>();
					Img.color -= new Color(0,0,0, Time.deltaTime/5);
				} else {
					CleandedBubbles++;
					// Compared with the child count; this matches BubbleGOList only while the
					// parent's children are the same as in Awake.
					if (CleandedBubbles >= BubbleObjectParent.transform.childCount) {
						ChangeBubblesWhite = false;
						ResetWaterPosition ();
						ToolsGOList[2].transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
					}
				}
			}

		}
	}

	public void SetAllBubblesColider(bool InVertTo){
		foreach (GameObject go in BubbleGOList) {
			go.GetComponent<Collider>().enabled = InVertTo;
		}
	}

	public void CleanShop(int Type){
		// Type 1 is a garbage pickup and Type 2 a toolbox pickup; any other value does nothing.
		if (Type == 1) {
			CleanShopGarbageInt--;
			DustBinArrowGO.SetActive (false);
			// Garbage finished: give 5 stars, then advance to WaterTool1 if the toolbox is also
			// done, or else point at a random nut.
			if (CleanShopGarbageInt < 1) {
				if (!NotFirstBolt)
					FirstBoltArrowGO.SetActive (true);
				PaperOver = true;
				AddStars (0.1f, StarPos [0].position, true,5);
				if (CleanShopToolBoxInt<1) {
					GameState = WashState.WaterTool1;
					ResetArrowPosition (true, ToolsGOList [0]);
				} else {
					RandomPositionForNutArrow ();
				}
			}
			AudioClass.PlayGarbageSound ();
		} else if (Type == 2) {
			CleanShopToolBoxInt--;
			ToolBoxArrowGO.SetActive (false);
			// This mirrors the garbage branch: 3 stars, then advance, or else point at a random
			// paper.
			if (CleanShopToolBoxInt < 1) {
				BoltOver = true;
				AddStars (0.1f, StarPos [1].position, true,3);
				if (CleanShopGarbageInt < 1) {
					GameState = WashState.WaterTool1;
					ResetArrowPosition (true, ToolsGOList [0]);
				} else {
					RandomPositionForPaperArrow ();
				}
			}
			AudioClass.PlayToolBoxSound ();
		}
	}

	public void EraseBubbles(bool Active){
		foreach (GameObject go in BubbleGOList) {
			// Uses the second TweenScale on each bubble's first child, so each bubble needs at
			// least two.
			go.transform.GetChild (0).GetComponents<TweenScale> () [1].enabled = Active; 
		}
	}

	public bool AreAllBubblesThere(){
		bool TempBool = true;
		foreach (GameObject go in BubbleGOList) {
			// Any bubble whose first child has scale x below 1 makes the result false; an empty
			// list returns true.
			if (go.transform.GetChild(0).localScale.x < 1) {
				TempBool = false;
				break;
			}
		}
		return TempBool;
	}

	public void StartSoapExapantion(bool StarIt){
		foreach (GameObject go in BubbleGOList) {
			// Only bubbles that are not yet full size have their first TweenScale switched.
			if (go.transform.GetChild(0).localScale.x < 1) {
				go.transform.GetChild(0).GetComponent<TweenScale>().enabled = StarIt;
			}
		}
	}
	IEnumerator StartAnimation(){
		yield return new WaitForSeconds (0.1f);
		AudioClass.PlayEngineSound ();
		yield return new WaitForSeconds (0.2f);
		MainCarGO.GetComponent<TweenPosition> ().enabled = true;
		// Polls every 0.1 seconds until the tween disables itself at the end.
		while (MainCarGO.GetComponent<TweenPosition> ().isActiveAndEnabled) {
			yield return new WaitForSeconds (0.1f);
		}
		AudioClass.StopPlayinSound ();
		AudioClass.AudiosourceMain().volume = 1;
		foreach (TweenRotation TR in TierTween) {
			TR.enabled = false;
		}
		sidePannel.GetComponent<TweenPosition> ().enabled = true;
		while (sidePannel.GetComponent<TweenPosition> ().isActiveAndEnabled) {
			yield return new WaitForSeconds (0.1f);
		}

		// Tools appear one by one, 0.2 seconds apart.
		foreach (GameObject Go in ToolsGOList) {
			Go.SetActive (true);
			iTween.ScaleTo (Go, Vector3.one, 0.4f);
			yield return new WaitForSeconds (0.2f);
		}

		GameState = WashState.CleanShop;
		// Saved here so that ResetWaterPosition can move the water back after the first rinse.
		WaterPos = WaterGO.transform.position;
		RandomPositionForPaperArrow ();
	}

	public void ResetWaterPosition(){
		_inst.Waterdone = false;
		GameState = WashState.waterTool2;
		ResetArrowPosition (true, ToolsGOList[0]);
		WaterGO.transform.position = WaterPos;
		Color TempCol = WaterGO.GetComponent<Image> ().color;
		TempCol.a = 0.5f;
		WaterGO.GetComponent<Image> ().color = TempCol;
		SetAllBubblesColider (true);
		// Spawns 7 stars after 0.2 seconds as the reward for clearing the soap.
		AddStars (0.2f, MainCarGO.transform.position,true,7);
	}

	public void CloseAlltools(){
		foreach (GameObject go in ToolsGOList) {
			// Tool 4 stays visible because it is the target the stars fly to.
			if (go != ToolsGOList [4]) {
				iTween.ScaleTo (go, Vector3.zero, 0.3f);
			}
		}
		StartCoroutine (WaitForNextButton ());
	}


	public void AddStars(float Delay, Vector3 MakePos,bool AddStar = true,int NoOfStars = 7){
		StartCoroutine (MakeStars (Delay,MakePos,AddStar,NoOfStars));
	}


	private Vector3 RandomPosition(Vector3 Pos){
		Pos.x = Random.Range (Pos.x - StarSpread, Pos.x + StarSpread);
		Pos.y = Random.Range (Pos.y - StarSpread, Pos.y + StarSpread);
		Pos.z = Random.Range (Pos.z - StarSpread, Pos.z + StarSpread);
		return Pos;
	}

	IEnumerator MakeStars(float Delay, Vector3 MakePos,bool AddStar,int NoOfStars){
		yield return new WaitForSeconds (Delay);
		AudioClass.PlayCreatStarEffect ();
		// Stars spawn 0.1 seconds apart; for example, 7 stars take 0.7 seconds before EngineState
		// changes.
		for (int i = 0; i < NoOfStars; i++) {
			GameObject StarTempGO = Instantiate (StarGO);
			StarTempGO.GetComponent<StarScript> ().EndPositionTransform = ToolsGOList [4].transform;
			StarTempGO.transform.SetParent (transform.parent,false);
			StarTempGO.transform.position = RandomPosition (MakePos);
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (0);
		// Each call adds at most 1 to EngineState, whatever the star count, and never goes past
		// MaxEngineState.
		if (AddStar && EngineState < MaxEngineState) {
			EngineState += 1;
			ChangingStarState = true;
		}
	}

	void OnDisable(){
		// Disabling the component removes its whole GameObject.
		Destroy (gameObject);
	}
}
