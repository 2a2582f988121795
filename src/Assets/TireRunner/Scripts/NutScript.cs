/*
 * Nut that drops at FallSpeed after MakeItFall. ResetPosition restores its starting local
 * position.
 */
using UnityEngine;

public class NutScript : MonoBehaviour {

	public float FallSpeed;

	bool IsFalling;
	Vector3 FirstPos;

	public int ScrewInt;

	void Awake()
	{
		IsFalling = false;
		FirstPos = transform.localPosition;
	}

	void Update()
	{
		// Falling stops once world y reaches -4.5 or lower.
		if (IsFalling && this.transform.position.y > -4.5f) {
			this.transform.Translate (new Vector3 (0, -Time.deltaTime * FallSpeed, 0));
		}
		else
		{
			IsFalling = false;
		}

	}
	public void ResetPosition()
	{
		IsFalling = false;
		this.transform.localPosition = FirstPos;
		GetComponent<Animator>().SetTrigger("2");
		Debug.Log("Reset Was Called");

	}

	public void MakeItFall()
	{
			IsFalling = true;
	}
}
