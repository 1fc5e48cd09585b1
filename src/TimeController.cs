/*
 * Eases Time.timeScale, with a coroutine, down to 0.1 over 0.75 real seconds or back up to 1 over
 * 0.5 real seconds. Each public call first stops all coroutines on this component, so the latest
 * request wins. Each ease starts from its fixed end value, not from the current scale.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour 
{	
	
	#region PRIVATE_VARIABLES
	
	private const float SLOW_MO_DURATION_FREEZE = 0.75f;

	private const float SLOW_MO_DURATION_UNFREEZE = 0.5f;
	private const float MIN_TIME_SCALE = 0.1f;
	private float startTime;
	
	#endregion

			
	#region PUBLIC_METHODS
		
	public void slowMoFreezeTime()
	{
		StopAllCoroutines();
		StartCoroutine(slowMo(true));
	}
	
	public void slowMoUnFreezeTime()
	{
		StopAllCoroutines();
		StartCoroutine(slowMo(false));
	}
	
	
	#endregion
	
	#region PRIVATE_METHODS
	
	private IEnumerator slowMo(bool FreezeTime)
	{
		float freezeDuration = SLOW_MO_DURATION_FREEZE;
		
		if(!FreezeTime){
			freezeDuration = SLOW_MO_DURATION_UNFREEZE;
		}

		// Real time is used because scaled time would slow down along with the very scale being
		// changed.
		startTime = Time.realtimeSinceStartup;
	 
		while(Time.realtimeSinceStartup < startTime + freezeDuration)
		{
			if(FreezeTime){
				Time.timeScale = Mathf.Lerp(1f,MIN_TIME_SCALE,(Time.realtimeSinceStartup - startTime) / freezeDuration);
			}else{
				Time.timeScale = Mathf.Lerp(MIN_TIME_SCALE,1f,(Time.realtimeSinceStartup - startTime) / freezeDuration);
			}
			yield return null;
		}
		// The loop's last frame stops short of t = 1, so the exact end value is set here. As an
		// example, halfway through a freeze t is 0.5, giving a scale of 1 + (0.1 - 1) * 0.5 =
		// 0.55.
		if(FreezeTime){
			Time.timeScale = MIN_TIME_SCALE;
		}else{
			Time.timeScale = 1f;
		}
	}	
	
	#endregion
}
