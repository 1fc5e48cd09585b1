/*
 * Sequencer event that plays a sound, looped or once, either through an AudioSource or at a
 * position. A valid hub index supplies both the position Transform and that Transform's
 * AudioSource; with no position, the event's own transform is used.
 */
using UnityEngine;
using WellFired;
namespace WellFired
{
	[USequencerFriendlyName("PlaySoundEffect")]
	[USequencerEvent("EltaTra/Play Sound Effect")]
	public class PlaySoundEffect : USEventBase
	{
		public InteractionHub hub;
		[SerializeField]
		public AnimationSoundSerialized sound;
		public AudioSource soundAudioSource;
		public bool isLoop;
		public bool endLoopOnEnd;
		public Transform soundPosition;
		public int soundPositionIndex = -1;


		public override void FireEvent ()
		{
			if (hub != null && hub.interactionPositions != null)
			{
				if (hub.interactionPositions.Count > soundPositionIndex  && soundPositionIndex >= 0)
				{
					soundPosition = hub.interactionPositions[soundPositionIndex];
					// This may be null, in which case playback goes to the position-based branch
					// below.
					soundAudioSource = soundPosition.audio;
				}
			}

			if (soundPosition == null)
			{
				soundPosition = transform;
			} 

			if (soundAudioSource != null)
			{
				if (isLoop)
				{
					CharacterSounds.playCustomSoundLoop(sound, soundAudioSource);
				}
				else
				{
					CharacterSounds.playCustomSound(sound, soundAudioSource);
				}
			}
			else
			{
				if (isLoop)
				{
					CharacterSounds.playCustomSoundLoop(sound,soundPosition.gameObject);
				}
				else
				{
					CharacterSounds.playCustomSound(sound, soundPosition.position);
				}

			}
		}
		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{
			CancelInvoke();
			// Only loops played through soundAudioSource are stopped here, and only when
			// endLoopOnEnd is set.
			if (endLoopOnEnd)
			{
				if (isLoop)
				{
					if (soundAudioSource != null)
					{
						SoundManager.StopSFXObject(soundAudioSource);
					}
				}
			}
		}
		
		public override void UndoEvent()
		{
		}
	}
}
