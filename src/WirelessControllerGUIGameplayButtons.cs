using UnityEngine;

/// <summary>
/// Bindeds specified Buttons of Gameplay Scene GUI to the Wireless Controller.
/// </summary>
public class WirelessControllerGUIGameplayButtons : MonoBehaviour
{
	/// <summary>
	/// All buttons that should be clicked if Button4 is pressed.
	/// It should be the button which is used for forward action.
	/// All forward buttons can be chooses in the Inspector.	
	/// </summary>
    public System.Collections.Generic.List<UIButton> forwardButtons;
	/// <summary>
	/// All buttons that should be clicked if Button2 is pressed.
	/// It should be the button which is used for back and close action.
	/// All backward buttons can be chooses in the Inspector.	
	/// </summary>
    public System.Collections.Generic.List<UIButton> backwardButtons;	
	
	/// <summary>
	/// Filled on every AssignButtons call by searching the scene, so it points at whichever
	/// bindings object exists after the latest load.
	/// </summary>
	private WirelessControllerSimpleMenuBindings bindings;
	
	/// <summary>
	/// Init of buttons.
	/// </summary>
	void OnEnable()
	{
		AssignButtons();
	}
	
	/// <summary>
	/// When level loaded a try to connect buttons.
	/// </summary>
	/// <param name="level">Level.</param>
	void OnLevelWasLoaded (int level)
	{
		// Runs the search again after a scene load, because the bindings object present before the
		// load may differ from the one in the new scene.
		AssignButtons();
	}
	
	
	/// <summary>
	/// Assign forward and backward buttons the to wireless controller.
	/// </summary>
	void AssignButtons()
	{
		//Search for wireless controller
		bindings = FindObjectOfType<WirelessControllerSimpleMenuBindings>();
		
		//If no controller found, nothing to do.
		if(bindings == null)
		{
			return;
		}
		
		//If list is empty store new list
		if(bindings.forwardButtons == null)
		{
			// The bindings object takes this same list instance, so later changes to this
			// component's list also show there.
			bindings.forwardButtons = forwardButtons;
		}
		//Else add not yet assigned buttons to already existing list.
		else if(forwardButtons != null)
		{
			//Add new buttons if they not aleardy exist
            for (int x = 0; x < forwardButtons.Count; x++)
            {
                // Null entries are skipped, and buttons already present are not added twice, so
                // repeated enables and scene loads never grow the list with copies.
                if (forwardButtons[x] != null && !bindings.forwardButtons.Contains(forwardButtons[x]))
                {
                    bindings.forwardButtons.Add(forwardButtons[x]);
                }
            }
		}
		
		//If list is empty store new list
		if(bindings.backwardButtons == null)
		{
			// The same list instance is shared here, as with the forward buttons.
			bindings.backwardButtons = backwardButtons;
		}
		//Else add not yet assigned buttons to already existing list.
		else if(backwardButtons != null)
		{
			//Add new buttons if they not aleardy exist
            for (int x = 0; x < backwardButtons.Count; x++)
            {
                if (backwardButtons[x] != null && !bindings.backwardButtons.Contains(backwardButtons[x]))
                {
                    bindings.backwardButtons.Add(backwardButtons[x]);
                }
            }
		}
	}
}
