/*
 * Lets the player drag one wire end with the mouse, which snaps back on release. If the wire end
 * touches the parent's collider at its ColorInt index, it swaps the shown objects, advances the
 * parent's state and hides itself.
 */
using UnityEngine;

public class WireJoinScript : MonoBehaviour
{
	public WireJoinRefrence ParentClass;

	public int ColorInt;

	Vector3 StartPosition;

	// Use this for initialization
	void Awake()
	{
		StartPosition = transform.position;
	}

	void OnMouseDrag()
	{
		// Reusing the object's own screen depth keeps it at the same distance from the camera
		// while it follows the cursor.
		Vector3 pz = Camera.main.WorldToScreenPoint(transform.position);
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, pz.z));
	}

	void OnMouseUp()
	{
		transform.position = StartPosition;
	}

	void OnTriggerEnter(Collider Col)
	{
		if (Col.gameObject == ParentClass.ColliderGO[ColorInt])
		{
			Col.gameObject.SetActive(false);
			ParentClass.ObjectTurnOff[ColorInt].SetActive(false);
			ParentClass.ObjectTurnOn[ColorInt].SetActive(true);
			ParentClass.NextState();
			gameObject.SetActive(false);
		}
	}
}
