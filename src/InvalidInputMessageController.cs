/*
 * Shows or hides its own GameObject; Awake hides it, so it stays invisible until Show is called.
 */
using UnityEngine;

public class InvalidInputMessageController : MonoBehaviour {
	public InvalidInputMessageController(){
	}
	private void Awake(){
		Hide();
	}
	public void Show(){
		this.gameObject.SetActive(true);
	}
	public void Hide(){
		this.gameObject.SetActive(false);
	}
}
