using UnityEngine;

/// <summary>
/// The other end of TestDelegate: logs each numbered call and hands its arguments to the callback, when there is one.
/// </summary>
public class TestDelegateReceiver : MonoBehaviour {

	public void sentCrap(int number, TestDelegate.callBackMethod callback, params object[] args) {
		Debug.Log("sentCrap() " + number);
		if (callback != null)
			callback(args);
	}
}
