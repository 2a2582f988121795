/*
 * Keeps the first Share as instance_, ignoring later ones; SetButtons activates each object in
 * Buttons.
 */
using UnityEngine;

public class Share : MonoBehaviour
{
	public static Share instance_;

	public GameObject[] Buttons;

	void Awake()
	{
		if (!instance_)
		{
			instance_ = this;
		}
	}

	public void SetButtons()
	{
		foreach (GameObject Button in Buttons)
		{
			Button.SetActive(true);
		}
	}
}
