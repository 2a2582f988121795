/*
 * Drag-and-drop handling for the repair tools, where each branch is chosen by the GameObject's
 * name. On press the tool grows and, if CarBodyShopManager's current state fits the tool, shows
 * its effect children and points the guide arrow at a target the manager picks. On drag the tool
 * follows the pointer at its own screen depth. On release it shrinks back, snaps to the pose
 * recorded in Start and hides its effects. For the air pump wire, release also stores the rounded
 * TyreAir timer as front or rear pressure and may move the game on to welding.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementTools : MonoBehaviour {
	
	/// <summary>
	/// Only the first MovementTools to run Awake is stored here; later instances leave it
	/// unchanged.
	/// </summary>
	public static MovementTools _instance;

	/// <summary>
	/// Captured in Start and restored on every release, so a dragged tool always returns here.
	/// </summary>
	public Vector3 orignalPos;
	public Vector3 movePos;
	private Quaternion orignalRotation;
	private Quaternion moveRotation;

	/// <summary>
	/// True while a drag is in progress and cleared on release.
	/// </summary>
	public bool isMoving;
	/// <summary>
	/// Cleared when the Hammer is released during the Hammer state.
	/// </summary>
	public bool MoveHammer;
	public bool OnlyOnceArrow;

	CarBodyShopManager.ToolsState IsCurrentTool;
	void Awake()
	{
		if (!_instance) {
			_instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		OnlyOnceArrow = false;
		orignalPos = transform.position;
		orignalRotation = transform.rotation;
	
	}



	void OnMouseDown()
	{
        
		// Tool grows while pressed.
		if (CarBodyShopManager._instance.currentStates != CarBodyShopManager.ToolsState.GameOver) {
			// No scale-up once the game is over; OnMouseUp applies the same guard to scaling back.
			iTween.ScaleTo (gameObject, 1.2f * Vector3.one, 0.3f);
		}
		

		// Name comparisons are exact string matches, so these branches depend on the scene object
		// names staying unchanged.
		if (this.name == "Welding") {
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Welding)
			{
				// The first child is switched on here and switched off again in OnMouseUp.
				transform.GetChild(0).gameObject.SetActive(true);
				CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGOForWelding());
			}
		}
		else if(this.name =="BufferMachine")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.BufferMachine)
			{
					transform.GetChild(1).GetChild (0).gameObject.SetActive (true);

					// The rotation runs only while the buffer is held; OnMouseUp disables it and
					// stops the sound.
					transform.GetChild(0).GetComponent<Rotate> ().enabled = true;

					CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGameObjectForBuffer());
					CarBodyShopManager._instance.AudioClass.PlayBufferMachieneSound();
			}
		}
		else if(this.name =="Handle")
		{
			// The Handle branch ignores the tool state and checks only whether petrol is filled.
			// Child 0 is hidden and children 1 and 2 are shown, and release reverses this.
			if (!CarBodyShopManager._instance.IsPetrolFilled) {
				transform.GetChild (0).gameObject.SetActive (false);
					transform.GetChild (1).gameObject.SetActive (true);
					transform.GetChild (2).gameObject.SetActive (true);


						CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.oilTank);
					
									
			}
		}
		else if (this.name == "Hammer")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Hammer)
			{
				// A random hammer target is requested only while HammerPositions still has
				// entries.
				if(CarBodyShopManager._instance.HammerPositions.Count > 0)
				{
						CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGameObjectForHammer());
				} 

				
			}
		}

		else if (this.name == "SiliconTube")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.SiliconTube)
			{
				CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.RandomGameObjectForSilicon());
			}
		}
		else if(this.name =="Vaccum")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Vaccum)
			{
				CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.OilSpill);
			}
		}
		else if (this.name == "Gun")
		{
			// The Gun reacts in every state except Welding.
			if (CarBodyShopManager._instance.currentStates != CarBodyShopManager.ToolsState.Welding)
			{
				if (!CarBodyShopManager._instance.AllNutDone())
				{
					// The arrow prefers Nuts[3] while its collider is enabled, then Nuts[1], and
					// otherwise the air pump button. For example, if Nuts[3] is disabled and
					// Nuts[1] is enabled, the arrow goes to Nuts[1]. This needs at least four
					// entries in Nuts.
					if (CarBodyShopManager._instance.Nuts [3].GetComponent<BoxCollider> ().enabled) {
						CarBodyShopManager._instance.ResetArrowPosition (true, CarBodyShopManager._instance.Nuts [3]);
					} else if (CarBodyShopManager._instance.Nuts [1].GetComponent<BoxCollider> ().enabled) {
						CarBodyShopManager._instance.ResetArrowPosition (true, CarBodyShopManager._instance.Nuts [1]);
					} else {
						CarBodyShopManager._instance.ResetArrowPosition (true, CarBodyShopManager._instance.airPumpBtn);

					}


				}
				else if (CarBodyShopManager._instance.AllNutDone())
				{
						CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.airPumpBtn);

				}
			}
		}

		else if (this.gameObject.name == "AirPumpWire")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.AirPump)
			{
				// A front pressure below 30 points the arrow at Nuts[1], and otherwise a rear
				// pressure below 30 points it at Nuts[3]. If both are 30 or more, the arrow is
				// left where it was.
				if (CarBodyShopManager._instance.PressureClass.fPSI < 30)
				{
					CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.Nuts[1]);

				}
				else if (CarBodyShopManager._instance.PressureClass.rPSI < 30)
				{
					CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.Nuts[3]);
				}
				transform.Find("Image").gameObject.SetActive(true);

			}
		}
		

	}

	void OnMouseDrag()
	{
		if (this.name == "AirPumpWire")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.AirPump)
			{
				isMoving = true;
				// Reusing the tool's current screen depth as z keeps it at the same distance from
				// the camera while x and y follow the pointer.
				Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
			}
		}
		else if (this.name == "Handle")
		{
			if (!CarBodyShopManager._instance.IsPetrolFilled) {
				isMoving = true;
				Vector3 screenPos = Camera.main.WorldToScreenPoint (gameObject.transform.position);
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
			}
		}
		else if (this.name == "Gun")
		{
				if ( CarBodyShopManager._instance.currentStates != CarBodyShopManager.ToolsState.Welding)
			{

				isMoving = true;
				Vector3 screenPos = Camera.main.WorldToScreenPoint (gameObject.transform.position);
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
			}
		}
		else
		{
			
			// Tools not named above are dragged with no state check.
			isMoving = true;
			Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));

			//works for drag and drop functionality
		}
		
	}

	void OnMouseUp()
	{
		// Scale remains normal when touch ends.
		if (CarBodyShopManager._instance.currentStates != CarBodyShopManager.ToolsState.GameOver) {
			iTween.ScaleTo (gameObject, Vector3.one, 0.3f);
		}
		// The tool snaps back to its Start position and rotation for every name, before any branch
		// runs.
		transform.position = orignalPos;
		transform.rotation = orignalRotation;
		isMoving = false;

		if (this.gameObject.name == "AirPumpWire")
		{
			if (TyreAir._instance)
			{
					// TireIn decides which pressure receives the rounded timer. For example, a
					// timeLeft of 31.6 is stored as 32 in fPSI while the front tire is in.
					if (CarBodyShopManager._instance.TireIn == CarBodyShopManager.WhichTires.Front)
					{
						TyreAir._instance.fPSI = Mathf.Round(TyreAir.timeLeft);
					}
					else if (CarBodyShopManager._instance.TireIn == CarBodyShopManager.WhichTires.Rear)
					{
						TyreAir._instance.rPSI = Mathf.Round(TyreAir.timeLeft);
					}
			}
			// The gauge image is reset to the first sprite after every release.
			CarBodyShopManager._instance.aircheckTyre.transform.GetChild(0).GetComponent<Image>().sprite = CarBodyShopManager._instance.psiSprites[0];

			transform.Find("Image").gameObject.SetActive(false);
				// Welding starts only when tire 2 and tire 1 are each either replaced or inflated.
				if (CarBodyShopManager._instance.StatOTire2 == CarBodyShopManager.T2is.replaced || CarBodyShopManager._instance.StatOTire2 == CarBodyShopManager.T2is.inflated)
					{
						if (CarBodyShopManager._instance.StatOTire1 == CarBodyShopManager.T1is.replaced || CarBodyShopManager._instance.StatOTire1 == CarBodyShopManager.T1is.inflated)
					{
							CarBodyShopManager._instance.SetToWelding();
					}
				}
			// While still in the AirPump state, the arrow goes to the air pump button once all
			// nuts are done, and otherwise to the gun.
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.AirPump)
			{
				if (CarBodyShopManager._instance.AllNutDone())
				{
						CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.airPumpBtn);
				}
				else
				{
						CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.gunTool);
				}
			}
		}
		else if (this.name == "Gun")
		{
		if (CarBodyShopManager._instance.currentStates != CarBodyShopManager.ToolsState.Welding)
			{
			if (CarBodyShopManager._instance.AllNutDone()) {
							CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.airPumpBtn);
				}
				else
				{
							CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.gunTool);
				}
			
			}
		}
		else if(this.name =="Welding")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Welding)
			{
				// The grandchild is turned off along with child 0, which was enabled on press.
				transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
				transform.GetChild(0).gameObject.SetActive(false);
			}
		}
		else if (this.name == "Hammer")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.Hammer)
			{
				MoveHammer = false;
			}
		}

		else if (this.name == "SiliconTube")
		{
			if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.SiliconTube)
			{
				CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.siliconTubeTool);
			}

		}

		else if (this.name == "Handle")
		{
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild (1).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (false);
			// Child 2 is hidden, and its x and y scale are eased to 0.7 over 0.8 seconds.
			iTween.ScaleTo(transform.GetChild(2).gameObject,iTween.Hash("x",0.7f,"y",0.7f,"easeType", "easeInOutQuad", "time", 0.8f));
		}
		else if (this.name == "BufferMachine")
		{
			// Rotation and sound stop in every state, but the arrow returns to the buffer tool
			// only in the BufferMachine state.
			transform.GetChild(0).GetComponent<Rotate>().enabled = false;
			CarBodyShopManager._instance.AudioClass.StopPlayinSound();
				if (CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.BufferMachine)
				{
				CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.bufferTool);
				}
		}

	}
}
