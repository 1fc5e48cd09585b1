/*
 * Sequencer event that opens or closes the assigned CameraEyes once when fired, according to
 * shouldOpen. Without eyes it does nothing, and EndEvent has no effect.
 */
using UnityEngine;
using WellFired;
namespace WellFired
{
	[USequencerFriendlyName("WinkEyes")]
	[USequencerEvent("EltaTra/Wink Eyes")]
	public class WinkEyes : USEventBase
	{

		public bool shouldOpen;
		public CameraEyes eyes;


		public override void FireEvent ()
		{
			if (eyes != null)
			{
				if (shouldOpen)
				{
					eyes.openEyes();
				}
				else
				{
					eyes.closeEyes();
				}
			}			
		}

		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{
			
		}
		
		public override void UndoEvent()
		{
		}

	}
}
