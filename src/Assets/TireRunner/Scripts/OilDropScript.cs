/*
 * Sets the manager's tempOilFloat to 1 when a manager is assigned.
 */
using UnityEngine;

public class OilDropScript : MonoBehaviour {

	public CarBodyShopManager MainClass;
	public void ResetOilTime()
	{
		if (MainClass != null) {
			MainClass.tempOilFloat = 1;
		}
	}
}
