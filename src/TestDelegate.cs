/*
 * Calls TestDelegateReceiver.sentCrap from a coroutine three times: at once with no callback, one
 * second later with myDelegate and one value, and four seconds after that with a callback that
 * reads two values. The callbacks index the args array directly, so myDelegate reads one element
 * and myDelegateMoreArguments reads two.
 */
using UnityEngine;
using System.Collections;

public class TestDelegate : MonoBehaviour {

	public delegate void callBackMethod (params object[] args);

	public TestDelegateReceiver	receiver;


	// Use this for initialization
	void Start () {
		StartCoroutine(test());
	}

	IEnumerator test() {
		receiver.sentCrap(1, null);
		yield return new WaitForSeconds(1);
		receiver.sentCrap(2, myDelegate, 99);
		yield return new WaitForSeconds(4);
		receiver.sentCrap(3, myDelegateMoreArguments, " liczba = ", 99);
	}

	public void myDelegate(object[] test) {
		string text = "myDelegate() VALUE : " + test[0].ToString();
		Debug.Log(text);
	}

	public void myDelegateMoreArguments(object[] test) {
		Debug.Log("myDelegateMoreArguments() VALUE : " + test[0].ToString() + test[1].ToString());
	}

}
