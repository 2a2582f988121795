/*
 * Handles the buttons on the tyre selection panel. While this component is enabled, the body
 * shop's guide arrow image is hidden, and it is restored on disable. The state it reads and
 * changes lives on the CarBodyShopManager singleton.
 */
using UnityEngine;

public class TyreSelection : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// CarBodyShopManager._instance must already be set, or enabling this component throws.
    /// </summary>
    void OnEnable()
    {
        CarBodyShopManager._instance.setArrowImage(false);
    }
	// Update is called once per frame
	void Update ()
    {
		
	}
    void OnDisable()
    {
        CarBodyShopManager._instance.setArrowImage(true);
    }
    /// <summary>
    /// Ignored unless the current tool is the air pump. The first click shows the air pump button
    /// and, if no tyre arrow is showing, points the arrow at it. Once the button is active, later
    /// clicks point the arrow at the air pump tool instead.
    /// </summary>
    public void AirPumpBtnCLick()
    {
        if(CarBodyShopManager._instance.currentStates == CarBodyShopManager.ToolsState.AirPump)
        {
            if (!CarBodyShopManager._instance.airPumpBtn.activeInHierarchy)
            {
                CarBodyShopManager._instance.airPumpBtn.SetActive(true);
                if (!CarBodyShopManager._instance.IsTyreArrowShown)
                {
                    CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.airPumpBtn);
                }
            }
            else
            {
                CarBodyShopManager._instance.ResetArrowPosition(true, CarBodyShopManager._instance.airPumpTool);
            }
        }
    }
    public void TyreFirst()
    {
    }
    public void TyreSecond()
    {
    }
    public void TyreThird()
    {
    }
    public void TyreFourth()
    {
    }
    public void TyreFifth()
    {
        //Nothing
    }
    /// <summary>
    /// Closes the tyre selection panel by deactivating it through the manager.
    /// </summary>
    public void CrossBtn()
    {
        CarBodyShopManager._instance.tyresSelectionPanel.SetActive(false);
    }
}
