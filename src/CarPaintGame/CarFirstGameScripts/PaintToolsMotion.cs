/*
 * Lets the player drag a car-paint tool only while CarPaintManager's current state equals the
 * tool's IsCurrentTool, and glides the tool back to its start on release. While held, the Buffer
 * tool shows its wire, spins a child Rotate and plays machine sound, and the Polish tool's
 * collider becomes a trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaintToolsMotion : MonoBehaviour {
	public bool isMoving;
	public  CarPaintManager.GameState IsCurrentTool;
	

	Vector3 orignalPos;
	Vector3 movePos;
	Quaternion orignalRotation;
	Quaternion moveRotation;
	
	// Use this for initialization
	void Start () {
		orignalPos = transform.position;
		orignalRotation = transform.rotation;
	}
	
	public void OnMouseDown()
	{
		// Clicking a tool during another step still sets isMoving and the Polish trigger below,
		// but OnMouseDrag will not move the tool.
		if (CarPaintManager.instance_.CurrentGameState== IsCurrentTool)
		{
            CarPaintManager.instance_.ResetArrowPosition(false,this.gameObject);
            
			if (CarPaintManager.instance_.CurrentGameState == CarPaintManager.GameState.Buffer && name == "Buffer")			
			{
				transform.Find("Wire").gameObject.SetActive(true);
				if(!transform.GetChild(0).GetComponent<Rotate>().isActiveAndEnabled)
				{
					transform.GetChild(0).GetComponent<Rotate>().enabled=true;
				}
				CarPaintManager.instance_.AudioClass.PlayBufferMachieneSound();
			}
		}

		if(name=="Polish")
		{
			GetComponent<BoxCollider>().isTrigger=true;			
		}
		
		isMoving = true;
	}
	
	public void OnMouseDrag()
	{
		if (CarPaintManager.instance_.CurrentGameState== IsCurrentTool)
		{
			Vector3 pz = Camera.main.WorldToScreenPoint(transform.position);
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, pz.z));
		}
	}
	
	public void OnMouseUp()
	{
		if (name == "Buffer")		
		{
			transform.Find("Wire").gameObject.SetActive(false);
			if(transform.GetChild(0).GetComponent<Rotate>().isActiveAndEnabled)
			{
				transform.GetChild(0).GetComponent<Rotate>().enabled=false;
			}
			CarPaintManager.instance_.AudioClass.StopPlayinSound();
		}
	      // Sound is stopped on every release, whichever tool was held.
	      CarPaintManager.instance_.AudioClass.StopPlayinSound();
		transform.rotation = orignalRotation;
		isMoving = false;
		StartCoroutine(MoveToInitPos());

		if(name=="Polish")
		{
			GetComponent<BoxCollider>().isTrigger=false;			
		}
	}
	
	IEnumerator MoveToInitPos()
	{
		// A new click sets isMoving to true, which ends this loop, so grabbing the tool again
		// stops the glide.
		while (transform.position != orignalPos && !isMoving)
		{
			// Each frame covers a quarter of the remaining distance, so a gap of 4 units shrinks
			// to 3 and then to 2.25. Unity's approximate Vector3 equality is what lets the loop
			// end.
			transform.position = Vector3.Lerp(transform.position, orignalPos, 0.25f);
			if(transform.position==orignalPos)
			{
				StopCoroutine(MoveToInitPos());
            }
			yield return 0;
		}
	}
}
