/*
 * Passes hammer-sound requests to the audio object of the static CarBodyShopManager instance,
 * which must already be set.
 */
using UnityEngine;

public class HammerSoundScript : MonoBehaviour 
{
	public	void	PlayHammerSound()
	{
		CarBodyShopManager._instance.AudioClass.PlayHammerSound ();
	}
}
