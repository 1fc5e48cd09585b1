using UnityEngine;

/// <summary>
/// Tweak for the WC SDK to bind simple menu buttons to the Wireless Controller.
/// </summary>
public class WirelessControllerSimpleMenuBindings : WirelessControllerInputBindings
{
	/// <summary>
	/// All buttons that should be clicked if Button4 is pressed.
	/// It should be the button which is used for forward action.	
	/// </summary>
	public System.Collections.Generic.List<UIButton> forwardButtons;
	
	/// <summary>
	/// All buttons that should be clicked if Button2 is pressed.
	/// It should be the button which is used for back and close action. 	
	/// </summary>
	public System.Collections.Generic.List<UIButton> backwardButtons;
	
	/// <summary>
	/// All buttons which acts as tabs.
	/// </summary>
	public System.Collections.Generic.List<UIButton> tabs = new System.Collections.Generic.List<UIButton>();
	
	/// <summary>
	/// Index of the tab last stepped to by LB or RB. Both directions wrap around the ends of the
	/// list.
	/// </summary>
	private int currentTabIndex = 0;
	
	/// <summary>
	/// Press button2.
	/// </summary>
	public override void Button2Down ()
	{
		//Break if no buttons.
		if(backwardButtons == null)
		{
			return;
		}	
				
		//All buttons will be checked, but only the first visible and existing button will be clicked.
		for(int i = 0; i < backwardButtons.Count; i++)
		{
			//If button not exist try next
			if(backwardButtons[i] == null)
			{
				// A destroyed button also compares equal to null in Unity, so it is skipped here
				// as well.
				continue;
			}
			
		    //Check if button or parent is visible 
			//and enabled
			if(backwardButtons[i].gameObject.activeInHierarchy &&
				IsButtonVisible(backwardButtons[i].gameObject) &&
				IsButtonEnabled(backwardButtons[i]))
			{
				//Click Button
				backwardButtons[i].SendMessage("OnClick");
				// Only the first active, visible and enabled button in list order is clicked, so
				// list order sets which button wins when several qualify.
				return;
			}
		}
	}
	
	/// <summary>
	/// Press button4.
	/// </summary>
	public override void Button4Down ()
	{
		//Break if no buttons.
		if(forwardButtons == null)
		{
			return;
		}
				
		//All buttons will be checked, but only the first visible and existing button will be clicked.
		for(int i = 0; i < forwardButtons.Count; i++)
		{
			//If button not exist try next
			if(forwardButtons[i] == null)
			{
				continue;
			}
			
		    //Check if button or parent is visible 
			//and enabled
			if(forwardButtons[i].gameObject.activeInHierarchy &&
				IsButtonVisible(forwardButtons[i].gameObject) &&
				IsButtonEnabled(forwardButtons[i]))
			{
				//Click Button
				forwardButtons[i].SendMessage("OnClick");
				return;
			}
		}
	}

    /// <summary>
    /// Press buttonLB.
    /// </summary>
    public override void ButtonLBDown()
    {
        //Break if no tabs.
        if (tabs == null || tabs.Count < 1)
        {
            return;
        }

        //Check current tab index.
        if (currentTabIndex <= 0)
        {
            // At 0 or below, the index jumps to Count so the decrement lands on the last tab. With
            // 3 tabs, 0 becomes 3 and then 2.
            currentTabIndex = tabs.Count;
        }

        //Decrease tab index.
        currentTabIndex--;

        //Select last tab
        if (tabs[currentTabIndex] != null &&
            IsButtonEnabled(tabs[currentTabIndex]))
        {
            // A null or disabled tab is not skipped. The index still moves onto it, so the next
            // press continues from that position. Tabs get no visibility check.
            tabs[currentTabIndex].SendMessage("OnClick");
        }
    }

    /// <summary>
    /// Press buttonRB.
    /// </summary>
    public override void ButtonRBDown()
    {
        //Break if no tabs.
        if (tabs == null || tabs.Count < 1)
        {
            return;
        }

        //Check current tab index.
        if (currentTabIndex >= tabs.Count - 1)
        {
            // At or past the last tab, the index is set to -1 so the increment gives 0. With 3
            // tabs, 2 becomes -1 and then 0. This also recovers an index left out of range after
            // the list shrank.
            currentTabIndex = -1;
        }

        //Increase tab index.
        currentTabIndex++;

        //Select first tab
        if (tabs[currentTabIndex] != null &&
            IsButtonEnabled(tabs[currentTabIndex]))
        {
            tabs[currentTabIndex].SendMessage("OnClick");
        }
    }
	
	/// <summary>
	/// Checks if button is visibile (via alpha value of panel).
	/// </summary>
	/// <returns><c>true</c> if is button visible; otherwise, <c>false</c>.</returns>
	/// <param name="obj">Object.</param>
	protected bool IsButtonVisible(GameObject obj)
	{      
		//Go through parents and check visibilty
		while(obj != null)
		{
			 //check panel visibilty
        	UIPanel panel = obj.GetComponent<UIPanel>();
        	// Any panel on the object or an ancestor with alpha below 0.05 hides the button, so
        	// nearly transparent panels also count as hidden.
        	if(panel != null && panel.alpha < 0.05f)
        	{
				//return not visible
             	return false;
        	}
    	
			//Check parent if exist or finish loop
			if(obj.transform.parent != null)
			{
				obj = obj.transform.parent.gameObject;
			}
			else
			{
				break;
			}
		}
	   
		return true;
	}
	
	/// <summary>
	/// Checks if button is enabled (via collider).
	/// </summary>
	/// <returns><c>true</c> if is button enabled; otherwise, <c>false</c>.</returns>
	/// <param name="button">Button.</param>
	protected bool IsButtonEnabled(UIButton button)
	{
		if(button == null)
		{
			return false;
		}
		
		//get current collider.
		Collider collider = button.gameObject.GetComponent<Collider>();
		
		//If collider exists, is button enabled?
        if (collider != null)
        {
            // Enabled state is read only from the collider. A button without a collider is treated
            // as disabled.
            return collider.enabled;
        }		
		
		//return off
		return false; 
	}
}
