/*
 * Turns its object about z by minus Speed degrees each second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public float Speed = 360f;

	void Update ()
	{
		transform.localEulerAngles += new Vector3 (0, 0, -Speed * Time.deltaTime);
	}
}
