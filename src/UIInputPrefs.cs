/*
 * Keeps a UIInput's text in PlayerPrefs under the key SaveAs. Start loads the saved string, with
 * the current text as the default. Update writes the text back whenever it differs from the last
 * value seen.
 */
using UnityEngine;

public class UIInputPrefs : MonoBehaviour{

    #region VARIABLES
    public string SaveAs;
    #endregion
	
	#region PRIVATE_VARIABLE
	
	private UIInput input;
    string previousValue;
	
	#endregion
	
	#region UNITY_METHODS	

	private void Awake()
	{
		input = GetComponent<UIInput>();
	}

    void Start () {
        input.value = PlayerPrefs.GetString(SaveAs, input.value);
        previousValue = input.value;
    }

    void Update () {
        if (input.value != previousValue)
        {
            previousValue = input.value;
            PlayerPrefs.SetString(SaveAs, input.value);
        }
    }
	
	#endregion
}
