/*
 * Sequencer event that plays a character sound chosen by soundType. The start type plays the cry
 * sound, scratch plays the scratch sound, and any other type plays nothing; EndEvent cancels
 * invokes.
 */
using UnityEngine;
using WellFired;

namespace WellFired
{
	[USequencerFriendlyName("PlayCharacterSound")]
	[USequencerEvent("EltaTra/Play Character Sound")]
	public class PlayCharacterSound : USEventBase
	{
		public InteractionAnimations.AnimationType soundType;

		public override void FireEvent ()
		{
			if (soundType.Equals(InteractionAnimations.AnimationType.start))
			{
				InteractionController.Instance.CharacterAnimSounds.playCrySound();
			}
			else if (soundType.Equals(InteractionAnimations.AnimationType.scratch))
			{
				InteractionController.Instance.CharacterAnimSounds.playScratchSound();
			}
		}
		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{
			CancelInvoke();
		}
		
		public override void UndoEvent()
		{
		}
	}
}
