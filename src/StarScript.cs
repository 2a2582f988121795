/*
 * Half a second after start, moves this object toward a fixed end point, enabling one scale tween
 * at start and another near the target, then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class StarScript : MonoBehaviour {

	public Transform EndPositionTransform;
	Vector3 EndPosition;
	public float TimeToEnd;
	public bool MoveIt;
	public TweenScale TweenClass1,TweenClass2;

	// Use this for initialization
	void Start ()
	{
		// The end point is read once, so later moves of that transform are ignored.
		EndPosition = EndPositionTransform.position;
		TweenClass1.enabled = true;
		StartCoroutine (StartMotion ());
	}

	IEnumerator StartMotion ()
	{
		yield return new WaitForSeconds (0.5f);
		MoveIt = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (MoveIt) {
			// Vector2 distance ignores z.
			if (Vector2.Distance (transform.position, EndPosition) > 0.01f)
			{
				// The step is per frame, not time-scaled: TimeToEnd 1 moves 0.1 units each frame.
				transform.position = Vector3.MoveTowards(transform.position, EndPosition, TimeToEnd/10);
			}
			else
			{
				MoveIt = false;
				
			}

			if (Vector2.Distance (transform.position, EndPosition) < 2f)
			{

					TweenClass2.enabled = true;

				Destroy (this.gameObject,1.5f);

			}
		}
	}
}
