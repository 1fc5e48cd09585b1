/*
 * On wake, if enabled, sets Everyplay's maximum recording length in minutes and its single-core
 * device setting, then starts the EveryplayController state.
 */
using UnityEngine;


public class EveryplayInitializer : MonoBehaviour {

	public bool shouldInitialize = true;
	public bool enableSingleCore = true;
	public bool isEnabledByDefault = true;

	public int maxVideoLength = 5;

	void Awake(){
		if (shouldInitialize) {
			initializeEveryplayController();
		}
	}

	public void initializeEveryplayController(){
		Everyplay.SetMaxRecordingMinutesLength(maxVideoLength);
		Everyplay.SetDisableSingleCoreDevices(!enableSingleCore);

		EveryplayController.Instance.StartState();	
	}
}
