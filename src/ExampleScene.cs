/*
 * Displays seven stored in-app strings on seven labels. Start clears the touch flag and counter
 * and schedules refreshInApps, which reloads the labels once a second from the PlayerPrefs keys
 * INAPP1 to INAPP7. Update raises the flag on the first touch.
 */
using UnityEngine;

public class ExampleScene : MonoBehaviour {

	private string in_app_1_text;
	private string in_app_2_text;
	private string in_app_3_text;
	private string in_app_4_text;
	private string in_app_5_text;
	private string in_app_6_text;
	private string in_app_7_text;
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	public UILabel label4;
	public UILabel label5;
	public UILabel label6;
	public UILabel label7;
	private bool try_purchase;
	public int in_app_counter;

	// Use this for initialization
	void Start () {
		try_purchase = false;	
		in_app_counter = 0;
		// The first call comes after 1 second, then one follows every second, invoked by method
		// name.
		InvokeRepeating("refreshInApps", 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if ((!try_purchase) && (Input.touchCount > 0))
		{
			try_purchase = true;
		}
			
			
	}

	public void refreshInApps()
	{
		// A key that was never stored gives GetString's default, which leaves that label blank.
		label1.text = PlayerPrefs.GetString("INAPP1");
		label2.text = PlayerPrefs.GetString("INAPP2");
		label3.text = PlayerPrefs.GetString("INAPP3");
		label4.text = PlayerPrefs.GetString("INAPP4");
		label5.text = PlayerPrefs.GetString("INAPP5");
		label6.text = PlayerPrefs.GetString("INAPP6");
		label7.text = PlayerPrefs.GetString("INAPP7");
	}
}
