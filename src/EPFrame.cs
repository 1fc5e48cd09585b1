/*
 * Drives a replay thumbnail frame: showPlayerWithTexture sets the image and opens the replay
 * panel, and hidePlayer closes it. changePosition lays the frame over a given texture widget. The
 * play button's TweenScale, if found at start, is enabled only while the player is shown with
 * shouldAnimate true.
 */
using UnityEngine;
using EveryplayMiniJson;

public class EPFrame : MonoBehaviour{
	
	public GameObject playButton;
	public UITexture frame;
	public int frameWidth = 10;
	public UISprite FrameSprite;
	public TweenScale buttonScale;
	public GameObject replayPanel;
		
	// Use this for initialization
	void Start () {
		//do startup if needed
		if (playButton != null) {
			
			TweenScale buttonTween = playButton.GetComponent<TweenScale>();
			if (buttonTween != null) {
				this.buttonScale = buttonTween;
			}
		}
	}
	
	public void showPlayerWithTexture(Texture2D thumbnail,bool shouldAnimate){
		frame.mainTexture = thumbnail;
		NGUITools.SetActive(replayPanel,true);

		if (buttonScale != null) {
			buttonScale.enabled = shouldAnimate;
		}
	}
	
	public void setFrameTexture(Texture2D textureToSet){
		frame.mainTexture = textureToSet;
	}
	
	public void changePosition(UITexture tf) {
		Transform frameTransform = frame.transform;
		frameTransform.position = tf.transform.position;
		frameTransform.rotation = tf.transform.rotation;

		// The border sprite takes tf's full size and the inner texture is inset by frameWidth on
		// each side; e.g. a 200x100 tf with frameWidth 10 gives a 180x80 frame.
		if (tf != null) {
			Transform t = tf.transform;
			Transform t1 = frame.transform;
			Transform t3 = FrameSprite.transform;
			t3.position = t.position;
			t3.rotation = t.rotation;
			FrameSprite.width = tf.width;
			FrameSprite.height = tf.height;
			frame.width = tf.width - 2*frameWidth;
			frame.height = tf.height - 2*frameWidth;
			t1.localPosition = Vector3.zero;
			t1.localRotation = Quaternion.identity;
		}
		BoxCollider playButtonCollide = playButton.collider as BoxCollider;
		// The play button's hit area covers 90% of the inner frame, which is 162x72 in the example
		// above.
		playButtonCollide.size = new Vector3(frame.width * 0.9f,frame.height * 0.9f,0);
	}
		
	public void hidePlayer(Texture2D newTexture){
		frame.mainTexture = newTexture;
		if (buttonScale != null) {
			buttonScale.enabled = false;
		}
		NGUITools.SetActive(replayPanel,false);
	}
	
	public void hidePlayer(){
		if (buttonScale != null) {
			buttonScale.enabled = false;
		}
		NGUITools.SetActive(replayPanel,false);
	}
	
}
