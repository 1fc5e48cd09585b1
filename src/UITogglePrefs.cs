using UnityEngine;


public class UITogglePrefs : MonoBehaviour
{
	#region VARIABLES
	
	public bool DefaultValue;
	public string SaveAs = string.Empty;
	
	#endregion
	
	#region PRIVATE_VARIABLE
	
	private UIToggle toggle;
	
	#endregion
	
	#region UNITY_METHODS

	private void Awake()
	{
		toggle = GetComponent<UIToggle>();
		// A stored value above zero reads as on, and zero or less reads as off. Changes are stored
		// only when SavePrefs is called.
		toggle.value = PlayerPrefs.GetInt(SaveAs, DefaultValue?1:0)>0?true:false;		
		toggle.startsActive = toggle.value;
	}

    public void SavePrefs()
    {
        PlayerPrefs.SetInt(SaveAs, toggle.value ? 1 : 0);
    }

    #endregion
}
