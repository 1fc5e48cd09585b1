/*
 * Steps a label through localized status texts spread over eight seconds, starting after 0.01 s
 * and stopping after the last one; e.g. four texts show two seconds apart.
 */
using UnityEngine;

public class FakeConnectionStatus : MonoBehaviour {
	public UILabel connectionLabel;
	private float connectionTime;
	public string[] connectionStatusTexts;
	private int textNumber;
	
	void Awake(){
		connectionTime = 8f;
		connectionLabel.text = Localization.Get ("starting up");
		int i = 1;
		if(connectionStatusTexts != null  && connectionStatusTexts.Length > 0) {
			i = connectionStatusTexts.Length;
		}
		InvokeRepeating("updateConnectionStatus",0.01f,connectionTime/i);
	}
	
	void updateConnectionStatus(){
		if( connectionStatusTexts != null ) {
            // An empty array leaves the interval at eight seconds and shows "connecting" once
            // before stopping; a null array stops with "starting up" still shown.
            if (connectionStatusTexts.Length < 1) {
                connectionLabel.text = Localization.Get("connecting");
                CancelInvoke("updateConnectionStatus");
            } else {
                if (textNumber < connectionStatusTexts.Length) {
                    connectionLabel.text = Localization.Get(connectionStatusTexts[textNumber]);
                    textNumber++;
                } else {
                    CancelInvoke("updateConnectionStatus");
                }
            }
		} else {
			CancelInvoke("updateConnectionStatus");
		}		
	}
}
