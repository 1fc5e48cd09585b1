/*
 * Forwards open and close requests to every EyeWink in the eyes list, and does nothing when the
 * list is unset.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraEyes : MonoBehaviour 
{
	public List<EyeWink> eyes;
	
	public void openEyes()
	{
		if(eyes != null)
		{
			foreach(EyeWink curEye in eyes)
			{
				curEye.openEyes();
			}
		}
	}
	
	public void closeEyes()
	{
		if(eyes != null)
		{
			foreach(EyeWink curEye in eyes)
			{
				curEye.closeEyes();
			}
		}
	}
}
