/*
 * Lets the player drag a tool with the mouse and slides it back to where it started on release.
 * Pressing and dragging act only while EngineManager.instance_.currentTool_ equals the
 * inspector-set IsCurrentTool, and release always restores the tool. Pressing enlarges the tool
 * and points the guide arrow at its target. Dragging keeps it under the cursor at its own screen
 * depth. Releasing resets rotation and scale and starts MoveToInitPos. EngineTools reads isMoving
 * and batteryPoints from this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EngineToolsMotion : MonoBehaviour {

	/// <summary>
	/// Return target for MoveToInitPos, captured once in Start.
	/// </summary>
	public Vector3 orignalPos;
	Vector3 movePos;
	Quaternion orignalRotation,moveRotation;
	public bool isMoving;
	/// <summary>
	/// Incremented by EngineTools for each jump-start clamp contact and reset to 0 when it reaches
	/// 2.
	/// </summary>
	public int batteryPoints;
	public EngineManager.CurrentTool IsCurrentTool;

	[Header("spannerArrow")]
	public bool SpannerArrowPos = false;
	// Use this for initialization
	void Start () {
		
		orignalPos = transform.position;
		orignalRotation = transform.rotation;

	}

	/// <summary>
	/// EndPointRefrence indices pick each tool's target: 0 jump start, 1 pressure, 2 engine oil, 3
	/// A/C gas, 6 coolant.
	/// </summary>
	void OnMouseDown()
	{
		if(EngineManager.instance_.currentTool_ == IsCurrentTool)
		{
			if (this.name == "JumpStart")
			{
				iTween.ScaleTo(this.gameObject,iTween.Hash("x",1.5f,"y",1.5f,"easeType","easeInOutBounce","delay",0f,"time",1f));
				this.transform.GetChild(0).gameObject.SetActive(true);

				EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.EndPointRefrence[0]);

			}
			else if (this.name == "Pressure" && (	EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.pressureTool))
			{
				iTween.ScaleTo(this.gameObject,iTween.Hash("x",2.5f,"y",2.5f,"easeType","easeInOutBounce","delay",0f,"time",1f));
				EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.EndPointRefrence[1]);
			}
			else if (this.name == "A/CGas" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.aCGasTool))
			{
				iTween.ScaleTo(this.gameObject,iTween.Hash("x",1.5f,"y",1.5f,"easeType","easeInOutBounce","delay",0f,"time",1f));
				EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.EndPointRefrence[3]);
			}
			else if (this.name == "EngineOil" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.engineOil))
			{
				iTween.ScaleTo(EngineManager.instance_.engineOilMeter.gameObject,iTween.Hash("x",1.0f,"y",1.0f,"easeType","easeInOutBounce","delay",0f,"time",1f));
				EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.EndPointRefrence[2]);
			}
			else if (this.name == "Scanner")
			{
				this.transform.Find("Effects").gameObject.SetActive(true);
				EngineManager.instance_.ResetArrowPosition(false,this.gameObject);
			}
			else if (this.name == "Spanner" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.spannerTool))
			{
				// Points at screw1's valve until it is tightened, then at screw2's.
				if(!GetComponent<EngineTools>().isScrew1)
					EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.valves[transform.GetComponent<EngineTools>().screw1].gameObject);
				else
				{
					if(!GetComponent<EngineTools>().isScrew2)
						EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.valves[transform.GetComponent<EngineTools>().screw2].gameObject);
				}
				
			}
			else if (this.name == "Coolant" && (EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.engineCoolant))
			{
					EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.EndPointRefrence[6]);
			}
			else if (this.name == "Cloth")
			{
				// The cloth's collider is a trigger only while held, so it meets dirt triggers
				// only during a drag; OnMouseUp turns this back off.
				this.GetComponent<BoxCollider>().isTrigger = true;
				
				if(EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.cloth )
				{
					
					if(EngineManager.instance_.DirtGO.Count > 0)
						EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.RandomGameObjectforDirt());
				}
			}
		}

	}

	void OnMouseDrag()
	{
		if(EngineManager.instance_.currentTool_ == IsCurrentTool)
		{
				isMoving = true;
		// Reuses the tool's current screen depth so the cursor converts back to a world point in
		// the tool's own plane.
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
		}
	}
		
	void OnMouseUp()
	{
		transform.rotation = orignalRotation;
		isMoving = false;
		// No tool scales back during the engine-oil stage, which leaves the oil can at the zero
		// scale EngineTools gives it while pouring.
		if (EngineManager.instance_.currentTool_ != EngineManager.CurrentTool.engineOil)
				iTween.ScaleTo(this.gameObject,iTween.Hash("x",1.0f,"y",1.0f,"easeType","easeInOutBounce","delay",0f,"time",0.5f));
		
		if (this.name == "JumpStart")
		{
			this.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.GetComponent<Image>().sprite = EngineManager.instance_.batteryClamp[0];
			if(EngineManager.instance_.currentTool_ == EngineManager.CurrentTool.pressureTool)
				EngineManager.instance_.ResetArrowPosition(true,EngineManager.instance_.pressureTool);
		}
		else if (this.name == "EngineOil")
		{
		}
		else if (this.name == "Spanner")
		{
			if(EngineManager.instance_.currentTool_ != EngineManager.CurrentTool.spannerTool)
			{
				if(transform.GetComponent<EngineTools>().spannerCount == 1)
				{
					SpannerArrowPos = true;
				}
			}
		}
		else if (this.name == "Scanner")
		{
			this.transform.Find("Effects").gameObject.SetActive(false);
		}
		else if (this.name == "Cloth")
		{
			this.GetComponent<BoxCollider>().isTrigger = false;
		}
		EngineManager.instance_.AudioClass.StopPlayinSound();	
		MoveBack();
	}


	public void MoveBack()
	{
		StartCoroutine(MoveToInitPos());
	}

	/// <summary>
	/// Moves a quarter of the remaining distance each frame, so 100 units becomes 75, then 56.25.
	/// Unity's Vector3 == compares with a small tolerance, which lets the loop end. A new drag also
	/// ends it by setting isMoving.
	/// </summary>
	IEnumerator MoveToInitPos()
	{
		
		while(transform.position != orignalPos && !isMoving)
		{
			transform.position = Vector3.Lerp(transform.position,orignalPos,0.25f);
			if(transform.position == orignalPos)
				StopCoroutine(MoveToInitPos());
			
			Debug.LogError("MoveToInitPos()");
			yield return 0;
		}
		
	}

}
