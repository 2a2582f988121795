/*
 * Runs one stage of an engine-repair minigame for the tool object it is attached to. It chooses
 * what to do from the object's name and from EngineManager.instance_.currentTool_. Trigger enter
 * starts a stage, for example by playing a sound, starting a tween or caching the gauge, image or
 * cap it will drive. Trigger stay, Update or a coroutine then advances it and finishes it by
 * setting currentTool_ to the next stage, adding stars and moving the guide arrow. The chains
 * shown are jump start to pressure, spanner, engine oil, A/C gas and scanner, plus coolant to
 * cloth. Fields are per component, so FirstScanned, TimeToScan and isFillEngineOil mean different
 * things on the Coolant, Scanner and EngineOil objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class EngineTools : MonoBehaviour {

	public   float eOilfill;
    /// <summary>
    /// screw1 and screw2 are valve indices, written into the spanner's component by the pressure
    /// stage: screw1 from 0–3 and screw2 from 4–7, so they never match.
    /// </summary>
    public   int screw1 ;
	public   int screw2;
	/// <summary>
	/// isFillEngineOil is Update's running flag: on EngineOil it means oil is pouring, on Scanner
	/// that a scan countdown is active. jumpOnce lets a jump-start contact count once until trigger
	/// exit re-arms it.
	/// </summary>
	bool isFillEngineOil = false,jumpOnce = true;
	/// <summary>
	/// Turning speed of the pressure needle in degrees per second; it grows by one each frame of
	/// contact, so the needle accelerates.
	/// </summary>
	public float l=0.001f;
	/// <summary>
	/// Valves tightened so far; reaching 2 in OnScrewed ends the spanner stage and resets it to 0.
	/// </summary>
	public  int spannerCount;
	public bool isScrew1 = false;
	public bool isScrew2 = false;

    /// <summary>
    /// Starts below zero, and Image.fillAmount is clamped to 0–1, so the oil meter stays empty for
    /// the first 100 frames of pouring (0.5 / 0.005).
    /// </summary>
    float fillamt = -0.5f;
	/// <summary>
	/// Counts down while the A/C tool stays on the AC collider and is never reset, so leaving and
	/// returning resumes the fill.
	/// </summary>
	public float TimeToFillAC_Gas;
	public bool IsACFilled;
	public float TimeToScan;
	/// <summary>
	/// totalTimetofillAC and MaxTimeToScan keep the inspector durations from Awake, so progress
	/// ratios and the scanner reset can use the full lengths.
	/// </summary>
	float  totalTimetofillAC;
	/// <summary>
	/// Needle of the A/C fill gauge, cached on trigger enter and rotated in trigger stay, so stay
	/// depends on enter having run.
	/// </summary>
	Transform ChildComponent;
	float MaxTimeToScan;
	bool FirstScanned,SecondScanned;
	Image ClothImageToClean;
	/// <summary>
	/// IsPuzzelSelected blocks picking another scan target while one scan runs; SelectedPuzzel is 1
	/// or 2 for the chosen target.
	/// </summary>
	bool IsPuzzelSelected;
	int SelectedPuzzel;

	/// <summary>
	/// Read by index: element 0 plays when a stage starts and element 1 when it ends (tank, cap,
	/// gauge), so each target needs at least two of these components.
	/// </summary>
	TweenRotation[] TweenRotationClasses;
	TweenPosition[] TweenPositionClasses;

    /// <summary>
    /// Copies the inspector durations before any countdown changes them; TempCoolanMeter keeps the
    /// full coolant time so Update can turn what remains into a meter fraction.
    /// </summary>
    void Awake()
    {
		isFillEngineOil = false;
		totalTimetofillAC = TimeToFillAC_Gas;
		MaxTimeToScan = TimeToScan;
		TempCoolanMeter = TimeToScan;
    }

	void OnTriggerEnter(Collider tObj)
	{
		if (tObj.name == "EnginePressure" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.pressureTool))
		{
			if (this.name == "Pressure")
			{

				if (!EngineManager.instance_.AudioClass.IsClipPlaying())
		   		EngineManager.instance_.AudioClass.PlayEnginePressureEffect();
				// Shakes the engine block for three seconds; trigger exit destroys this iTween to
				// stop the shake early.
				iTween.ShakeRotation(EngineManager.instance_.mainEngineBlock, iTween.Hash("z", 0.5f, "easeType", "easeInOutQuad", "delay", .1f, "time", 3.0f));

				EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
			}
		}
        else if (this.name == "Spanner" && tObj.tag == "Valve" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.spannerTool))
		{

            // ScrewTouched is true while OnScrewed plays, so valve contacts during that animation
            // are ignored.
            if (!ScrewTouched)
			{
				Debug.Log("Enter Called");
            	if (spannerCount < 2)
				{
						// Valve colliders are matched by name against the screw number as text;
						// disabling the collider keeps the same valve from counting again.
						if (screw1.ToString() == tObj.name && !isScrew1)
						{

							tObj.enabled = false;
							spannerCount++;
						isScrew1=true;
				StartCoroutine(OnScrewed(screw1));
				EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
						}
						if (screw2.ToString() == tObj.name && !isScrew2)
						{

							tObj.enabled = false;
							spannerCount++;
						isScrew2=true;
				StartCoroutine (OnScrewed(screw2));
				EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
						}

				}
			}
			Debug.LogError("Spanner && Valve");
		}
		else if (this.name == "A/CGas" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.aCGasTool))
		{
			if (tObj.name == "AC")
			{

				// Caches the gauge tweens and needle; tween 1 and ChildComponent are used when
				// trigger stay finishes the fill.
				TweenPositionClasses = EngineManager.instance_.ACFillGauge.GetComponents<TweenPosition> ();
				TweenPositionClasses [0].enabled = true;
				ChildComponent = EngineManager.instance_.ACFillGauge.transform.GetChild (0);


				if (!EngineManager.instance_.AudioClass.IsClipPlaying())
		   		EngineManager.instance_.AudioClass.PlayEnginePressureEffect();
				this.transform.GetChild (0).GetComponent<TweenScale> ().enabled = true;
				EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
			}

		}
		else if (this.name == "Scanner" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.scannerTool))
		{
			    // Broken1 selects puzzle 1 and Broken2 puzzle 2, each only until it has been
			    // scanned; hiding the image and setting isFillEngineOil start Update's countdown.
			    if(!IsPuzzelSelected)
					{
						SelectedPuzzel = 0;
						if (FirstScanned == false && tObj.name == "Broken1")
						{
						
							IsPuzzelSelected = true;
						SelectedPuzzel = 1;
						GetComponent<Image>().enabled = false;
						isFillEngineOil = true;
						EngineManager.instance_.PsudoScanner1.SetActive(true);
						}
						if (SecondScanned == false && tObj.name == "Broken2")
						{
							
							IsPuzzelSelected = true;
						SelectedPuzzel = 2;
						GetComponent<Image>().enabled= false;
						isFillEngineOil = true;
						EngineManager.instance_.PsudoScanner2.SetActive(true);
						}
					}
		}
		else if (this.name == "Coolant" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.engineCoolant))
		{
			if (tObj.name == "CoolantHead")
			{
				// WaitForFill sets FirstScanned after 1.3 s, which is what starts the coolant
				// meter in Update.
				StartCoroutine (WaitForFill());
				iTween.ScaleTo (EngineManager.instance_.CoolentMeter,Vector3.one,0.2f);
				// Saved so ClosePourGO can place the stars here after the pour ends.
				StarTempPos = tObj.transform.position;

				// Rotation 0 on the cap opens it now; ClosePourGO plays rotation 1 to close it.
				TweenRotationClasses = tObj.transform.Find("Cap").GetComponents<TweenRotation>();
				TweenRotationClasses [0].enabled = true;
				EngineManager.instance_.coolantContainer.gameObject.SetActive(true);
				transform.GetComponent<Image> ().enabled = false;
				EngineManager.instance_.coolantContainer.GetComponent<Animator>().SetTrigger("putCoolant");
				EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
			}
		}
		else if (this.name == "Cloth" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.cloth) && tObj.tag == "Cloth")
		{
			// Trigger stay fades this image, so the cloth must enter a dirt collider before stay
			// can clean it.
			ClothImageToClean = tObj.GetComponent<Image> ();
			EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
		}
	}

	/// <summary>
	/// Holds back the coolant countdown for 1.3 s after contact, then starts the pouring sound
	/// unless another clip is playing.
	/// </summary>
	IEnumerator WaitForFill()
	{
		yield return new WaitForSeconds (1.3f);
		FirstScanned = true;
		if (!EngineManager.instance_.AudioClass.IsClipPlaying())
			   	EngineManager.instance_.AudioClass.PlayEnginOilCoolentSoundEffect();
	}



	void OnTriggerStay(Collider tObj)
	{
		// A jump-start clamp counts when it touches a collider with its own tag and name; jumpOnce
		// stops it from counting every frame of the same contact.
		if (jumpOnce && tObj.tag == this.tag && tObj.name == this.name && EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.jumpStartTool)
		{
			this.transform.GetChild(0).gameObject.SetActive (true);
			iTween.ShakeRotation(EngineManager.instance_.mainEngineBlock, iTween.Hash("z", 0.5f, "easeType", "easeInOutQuad", "delay", .1f, "time", 0.5f));
            jumpOnce = false;
		        if (tObj.name == "-ve" || tObj.name == "+ve")
			{
				tObj.transform.GetComponentInParent<Image> ().sprite = EngineManager.instance_.batteryClamp [1];
				tObj.GetComponentInParent<EngineToolsMotion>().batteryPoints++;
				Debug.Log("batteryPoints : " + tObj.GetComponentInParent<EngineToolsMotion>().batteryPoints);


				// The -ve and +ve clamps add to one counter on the parent, so the second contact
				// reaches 2, resets it and begins the pressure stage.
				if (tObj.GetComponentInParent<EngineToolsMotion>().batteryPoints == 2)
				{
					tObj.GetComponentInParent<EngineToolsMotion>().batteryPoints = 0;
					EngineManager.instance_.currentTool_ = EngineManager.CurrentTool.pressureTool;
					EngineManager.instance_.AudioClass.PlaybatteryChargeSound ();
					EngineManager.instance_.AddStars (0.4f, tObj.transform.position, true, 7);
					EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
				}
			}
		}
		else if (tObj.name == "EnginePressure" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.pressureTool))
		{

			// Child 0 turns down while above 90°. At 60 fps l is about 60 after one second, so the
			// needle then moves about one degree a frame. Below 157° the spanner stage begins, and
			// the tool change keeps this branch from running again.
			if (this.transform.GetChild (0).eulerAngles.z > 90 )
			{
				
				l++;

				this.transform.GetChild (0).eulerAngles -= new Vector3 (0,0, l * Time.deltaTime);
				
				if (this.transform.GetChild (0).eulerAngles.z < 157) 
				{
					EngineManager.instance_.currentTool_ = EngineManager.CurrentTool.spannerTool;
					EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.spannerTool);
					EngineManager.instance_.AddStars(0.4f, tObj.transform.position, true, 7);
					// Integer Random.Range excludes its upper bound. Both chosen valves get the
					// screwIt[1] sprite and show their marker child.
					EngineManager.instance_.spannerTool.GetComponent<EngineTools>().screw1 = Random.Range(0,4);
					EngineManager.instance_.spannerTool.GetComponent<EngineTools>().screw2 = Random.Range(4,8);
					EngineManager.instance_.valves[EngineManager.instance_.spannerTool.GetComponent<EngineTools>().screw1].sprite = EngineManager.instance_.screwIt[1];
					EngineManager.instance_.valves[EngineManager.instance_.spannerTool.GetComponent<EngineTools>().screw2].sprite = EngineManager.instance_.screwIt[1];
					EngineManager.instance_.valves [EngineManager.instance_.spannerTool.GetComponent<EngineTools>().screw1].transform.GetChild(0).gameObject.SetActive(true);
				EngineManager.instance_.valves [EngineManager.instance_.spannerTool.GetComponent<EngineTools>().screw2].transform.GetChild(0).gameObject.SetActive(true);
					Debug.LogError("Pressurized : "+screw1 +" / "+screw2);
				}
			}
		}
		else if (this.name == "EngineOil" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.engineOil))
		{
			if (tObj.name == "EngineOilTank")
			{
				// Tilts the tank with rotation 0, shows the pouring container and sets
				// isFillEngineOil so Update fills the meter; the oil can shrinks to zero while it
				// pours.
				TweenRotationClasses = tObj.GetComponents<TweenRotation>();
				if(!TweenRotationClasses[0].isActiveAndEnabled)
				TweenRotationClasses [0].enabled = true;


		if (!EngineManager.instance_.AudioClass.IsClipPlaying())
		   		EngineManager.instance_.AudioClass.PlayEnginOilCoolentSoundEffect();
				EngineManager.instance_.engineOilContainer.gameObject.SetActive(true);
				EngineManager.instance_.engineOilContainer.GetComponentInChildren<Animator>().SetTrigger("DropIt");
					isFillEngineOil = true;
					iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.0f,"y",0.0f, "easeType", "easeInOutQuad", "time", 0.1f));
					EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
			}
		}
		else if (this.name == "A/CGas" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.aCGasTool))
		{
			if (tObj.name == "AC" && !IsACFilled)
			{
				if (TimeToFillAC_Gas > 0)
				{
						TimeToFillAC_Gas -= Time.deltaTime;
						// Progress is the used share of the total time, mapped to 0 to -180°: with
						// 4 s total and 3 s left, 0.25 gives -45°. With a total of zero the else
						// branch runs at once, so this division is never reached.
						float tDist =   (totalTimetofillAC - TimeToFillAC_Gas) / totalTimetofillAC;
					tDist = Mathf.Clamp(tDist,0f,1f);
						ChildComponent.eulerAngles = new Vector3 (0,0,(tDist * -180));
				}
				else
				{
					// IsACFilled makes later contacts skip the fill; tween 1 relies on trigger
					// enter having cached the gauge tweens.
					IsACFilled = true;
					EngineManager.instance_.currentTool_ = EngineManager.CurrentTool.scannerTool;
					EngineManager.instance_.AddStars(0.5f, tObj.transform.position, true, 7);
					EngineManager.instance_.AudioClass.StopPlayinSound();
					TweenPositionClasses [1].enabled = true;
					this.transform.GetChild (0).GetComponent<TweenScale> ().enabled = false;
					EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.scannerTool);
				}
			}

		}
		else if (this.name == "Cloth" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.cloth) && tObj.tag == "Cloth")
		{
			//Microfiber Cloth Clean Sound
			if (!EngineManager.instance_.AudioClass.IsClipPlaying())
				EngineManager.instance_.AudioClass.PlayClothSound ();


			// Alpha drops by one per second of contact, so fully opaque dirt takes one second; at
			// zero the dirt object is passed to RemoveDirtGO.
			Color tempColor = ClothImageToClean.color; 
			if (tempColor.a > 0)
			{
				tempColor.a -= Time.deltaTime;
				ClothImageToClean.color = tempColor;
			}
			else
			{
				tempColor.a = 0;
				ClothImageToClean.color = tempColor;
				EngineManager.instance_.RemoveDirtGO (ClothImageToClean.gameObject);
			}
		}
	}

	/// <summary>
	/// Undoes per-contact effects: re-arms the jump-start count, stops the engine shake and sound,
	/// sets the spanner upright, or stops the A/C sound and scaling.
	/// </summary>
	void OnTriggerExit(Collider tObj)
	{

		if (tObj.tag == this.tag && tObj.name == this.name && EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.jumpStartTool)
		{
			jumpOnce = true;
		}
		else if (tObj.name == "EnginePressure" && this.name == "Pressure")
		{	
			Destroy(EngineManager.instance_.mainEngineBlock.GetComponent<iTween>());
			EngineManager.instance_.AudioClass.StopPlayinSound();
		}
        else if (this.name == "Spanner" && tObj.tag == "Valve")
		{
            Destroy(GetComponent<iTween>());
            transform.eulerAngles = Vector3.zero;
			StopCoroutine("OnScrewed");
		}
		else if (this.name == "A/CGas")
		{
			if (tObj.name == "AC")
			{
				EngineManager.instance_.AudioClass.StopPlayinSound();

				this.transform.GetChild (0).GetComponent<TweenScale> ().enabled = false;
			}
		}
	}
    /// <summary>
    /// StartCoroutine runs OnScrewed up to its first yield at once, so this flag is already set
    /// when trigger enter checks the second screw.
    /// </summary>
    bool ScrewTouched = false;
    /// <summary>
    /// Moves PseduSppaner onto the valve and hides the real spanner image for 3.5 s, then gives the
    /// valve the screwIt[0] sprite and hides its marker.
    /// </summary>
    IEnumerator OnScrewed(int screw)
    {
		Debug.Log("Inside Ienumerator");
        if (!ScrewTouched)
        {
            ScrewTouched = true;
			EngineManager.instance_.PseduSppaner.SetActive(true);
			EngineManager.instance_.spannerTool.GetComponent<Image>().enabled = false;
            EngineManager.instance_.PseduSppaner.transform.position = EngineManager.instance_.valves[screw].transform.position;
			yield return new WaitForSeconds(3.5f);
            EngineManager.instance_.PseduSppaner.SetActive(false);
			EngineManager.instance_.spannerTool.GetComponent<Image>().enabled = true;
			
			EngineManager.instance_.valves[screw].sprite = EngineManager.instance_.screwIt[0];

			EngineManager.instance_.valves[screw].transform.GetChild(0).gameObject.SetActive(false);		
			ScrewTouched = false;

			Debug.Log("Distance "+Vector3.Distance(GetComponent<EngineToolsMotion>().orignalPos,transform.position));
            // The second valve ends the stage and points the arrow at the engine oil. Otherwise
            // the arrow goes to the spanner if it was released, or to the remaining valve if it is
            // still being dragged.
            if (spannerCount == 2)
			{
            	spannerCount = 0;
				EngineManager.instance_.currentTool_ = EngineManager.CurrentTool.engineOil;
				EngineManager.instance_.AddStars(0.4f, EngineManager.instance_.valves[screw].transform.position, true, 7);
				EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.engineOil);
			}
			else
			{
				if(!GetComponent<EngineToolsMotion>().isMoving)
				{
					EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.spannerTool);
				}
				else
				{
					if(!isScrew1)
					{
						EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.valves[screw1].gameObject);
					}
					else
					{
						if(!isScrew2)
						{
							EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.valves[screw2].gameObject);
						}
					}
				}
			}
		}
    }


	/// <summary>
	/// Started when the coolant meter runs out. After one second it closes the cap; one second
	/// later it hides the container, shows the coolant tool, adds stars where the pour began and
	/// points at the cloth.
	/// </summary>
	IEnumerator ClosePourGO()
	{
		yield return new WaitForSeconds (1f);
		TweenRotationClasses [1].enabled = true;
		yield return new WaitForSeconds (1f);
		EngineManager.instance_.coolantContainer.gameObject.SetActive(false);
		transform.GetComponent<Image> ().enabled = true;
		EngineManager.instance_.AddStars (0.3f, StarTempPos, true, 7);
		EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.cloth);
	}

	Vector3 StarTempPos;
	float TempCoolanMeter;

    void Update()
    {
		// Once FirstScanned is set, the meter shows elapsed time as a share: 5 s total with 2 s
		// left gives 0.6. Clearing FirstScanned makes the end run once, and the stage switches to
		// cloth while ClosePourGO still runs.
		if (this.name == "Coolant" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.engineCoolant) && FirstScanned)
		{
				if (TimeToScan > 0)
				{
					TimeToScan -= Time.deltaTime;
					EngineManager.instance_.CoolentMeter.transform.GetChild (0).GetComponent<Image> ().fillAmount = (TempCoolanMeter - TimeToScan) / TempCoolanMeter;
				}

				else
				{
						iTween.ScaleTo (EngineManager.instance_.CoolentMeter,iTween.Hash("x",0,"y",0,"easeType","easeInOutBounce","delay",0.5f,"time",1f));
						EngineManager.instance_.coolantContainer.GetComponent<Animator>().SetTrigger("rmCoolant");
						StartCoroutine(ClosePourGO());

						FirstScanned = false;

				transform.eulerAngles = Vector3.one;
				EngineManager.instance_.currentTool_ = EngineManager.CurrentTool.cloth;
				EngineManager.instance_.AudioClass.StopPlayinSound();
				}

		}
		// Counts down while a target is selected. At zero it starts that puzzle's wire game, marks
		// the target scanned so it can't be picked again, and restores the timer and image for the
		// other target.
		if ( EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.scannerTool && this.name== "Scanner"  &&  isFillEngineOil == true )
		{
			if (TimeToScan > 0)
			{
				TimeToScan -= Time.deltaTime;
			}
			else
			{
				if(SelectedPuzzel == 1)
				{
					FirstScanned = true;
					EngineManager.instance_.StartMiniWireGame(1);
					EngineManager.instance_.PsudoScanner1.SetActive (false);
				}
				else if(SelectedPuzzel == 2)
				{
					SecondScanned = true;
					EngineManager.instance_.StartMiniWireGame(2);
					EngineManager.instance_.PsudoScanner2.SetActive (false);
				}

				GetComponent<Image>().enabled = true;
				TimeToScan = MaxTimeToScan;
				IsPuzzelSelected = false;
					isFillEngineOil = false;
			}
		}

		// fillamt rises 0.005 a frame, so the rate depends on frame rate; about 300 frames take it
		// from -0.5 past 0.99. The 0.85–0.9 band spans about ten frames, so RevertTrigger is set
		// on each of them.
		if (this.name == "EngineOil" && isFillEngineOil && EngineManager.instance_.engineOilMeter.transform.GetChild (0).GetComponent<Image> ().fillAmount < 1)
		{
		    fillamt = fillamt + .005f;
			EngineManager.instance_.engineOilMeter.transform.GetChild(0).GetComponent<Image>().fillAmount =fillamt;
			if(EngineManager.instance_.engineOilMeter.transform.GetChild(0).GetComponent<Image>().fillAmount > 0.85f && EngineManager.instance_.engineOilMeter.transform.GetChild(0).GetComponent<Image>().fillAmount <0.9f)
			{
				EngineManager.instance_.engineOilContainer.GetComponentInChildren<Animator>().SetTrigger("RevertTrigger");
			}
			else if(EngineManager.instance_.engineOilMeter.transform.GetChild(0).GetComponent<Image>().fillAmount > 0.98 && EngineManager.instance_.engineOilMeter.transform.GetChild(0).GetComponent<Image>().fillAmount < 0.99)
			{
				iTween.ScaleTo(EngineManager.instance_.engineOilMeter.gameObject,
             		iTween.Hash("x",1.0f, "y", 1.0f,
                         "delay", 0.0f, "easeType", "easeInOutBounce", "time", 1.0f));
			}

			// Ends the oil stage. Rotation 1 uses the tank tweens cached in trigger stay. Clearing
			// isFillEngineOil stops this block.
			if (EngineManager.instance_.engineOilMeter.transform.GetChild(0).GetComponent<Image>().fillAmount > 0.99 )
			{
					EngineManager.instance_.currentTool_ = EngineManager.CurrentTool.aCGasTool;
						EngineManager.instance_.AudioClass.StopPlayinSound();
						EngineManager.instance_.AddStars(0.3f, GameObject.Find("EngineOilTank").transform.position, true, 7);
				if(!TweenRotationClasses[1].isActiveAndEnabled)
					TweenRotationClasses [1].enabled = true;
						EngineManager.instance_.engineOilContainer.gameObject.SetActive(false);
						EngineManager.instance_.SetupToolSet();
						iTween.ScaleTo(EngineManager.instance_.engineOilMeter.gameObject,
                     	iTween.Hash("x",0.0f, "y", 0.0f,
                          "delay", 0.0f, "easeType", "easeInOutBounce", "time", 1.0f));
						EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.aCGasTool);
					  Debug.Log("Fill A/C Gas.");

					isFillEngineOil = false;
			}
		}
    }
}
