// Stand-in for WellFired uSequencer: a USSequencer plays the USEventBase events placed under it on the frame loop; each fires at its FireTime, is processed while it runs and ends after its Duration.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WellFired
{
	[AttributeUsage(AttributeTargets.Class)]
	public class USequencerEventAttribute : Attribute
	{
		public string EventPath { get; private set; }

		public USequencerEventAttribute(string eventPath)
		{
			EventPath = eventPath;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class USequencerFriendlyNameAttribute : Attribute
	{
		public string FriendlyName { get; private set; }

		public USequencerFriendlyNameAttribute(string friendlyName)
		{
			FriendlyName = friendlyName;
		}
	}

	/// <summary>
	/// One timed step of a sequence. ProcessEvent gets the time since the event fired.
	/// </summary>
	public abstract class USEventBase : MonoBehaviour
	{
		public float FireTime;
		public float Duration;
		public GameObject AffectedObject;

		public abstract void FireEvent();

		public abstract void ProcessEvent(float runningTime);

		public virtual void EndEvent()
		{
		}

		public virtual void UndoEvent()
		{
		}
	}

	/// <summary>
	/// Moves AffectedObject from where it stood at fire time onto objectToMatch over the event's Duration.
	/// </summary>
	public class USMatchObjectEvent : USEventBase
	{
		public GameObject objectToMatch;

		Vector3 startPosition;
		Quaternion startRotation;

		public override void FireEvent()
		{
			if (AffectedObject == null)
			{
				return;
			}
			startPosition = AffectedObject.transform.position;
			startRotation = AffectedObject.transform.rotation;
		}

		public override void ProcessEvent(float runningTime)
		{
			if (AffectedObject == null || objectToMatch == null)
			{
				return;
			}
			float t = Duration > 0f ? Mathf.Clamp01(runningTime / Duration) : 1f;
			AffectedObject.transform.position = Vector3.Lerp(startPosition, objectToMatch.transform.position, t);
			AffectedObject.transform.rotation = Quaternion.Slerp(startRotation, objectToMatch.transform.rotation, t);
		}

		public override void EndEvent()
		{
			ProcessEvent(Duration);
		}

		public override void UndoEvent()
		{
			if (AffectedObject == null)
			{
				return;
			}
			AffectedObject.transform.position = startPosition;
			AffectedObject.transform.rotation = startRotation;
		}
	}

	/// <summary>
	/// Plays the events found on it and its children, in FireTime order, on scaled frame time.
	/// The sequence ends when the last event has ended.
	/// </summary>
	public class USSequencer : MonoBehaviour
	{
		List<USEventBase> events = new List<USEventBase>();
		HashSet<USEventBase> fired = new HashSet<USEventBase>();
		HashSet<USEventBase> ended = new HashSet<USEventBase>();

		public bool IsPlaying { get; private set; }
		public float RunningTime { get; private set; }

		public void Play()
		{
			if (IsPlaying)
			{
				return;
			}
			events = new List<USEventBase>(GetComponentsInChildren<USEventBase>());
			events.Sort((a, b) => a.FireTime.CompareTo(b.FireTime));
			fired.Clear();
			ended.Clear();
			RunningTime = 0f;
			IsPlaying = true;
		}

		void Update()
		{
			if (IsPlaying)
			{
				Advance(Time.deltaTime);
			}
		}

		void Advance(float deltaTime)
		{
			RunningTime += deltaTime;
			for (int i = 0; i < events.Count && IsPlaying; i++)
			{
				USEventBase e = events[i];
				if (e == null || ended.Contains(e))
				{
					continue;
				}
				if (!fired.Contains(e))
				{
					if (RunningTime < e.FireTime)
					{
						continue;
					}
					fired.Add(e);
					e.FireEvent();
					if (!IsPlaying)
					{
						break;
					}
				}
				float sinceFire = RunningTime - e.FireTime;
				if (sinceFire >= e.Duration)
				{
					ended.Add(e);
					e.EndEvent();
				}
				else
				{
					e.ProcessEvent(sinceFire);
				}
			}
			if (IsPlaying && events.TrueForAll(e => e == null || ended.Contains(e)))
			{
				IsPlaying = false;
			}
		}
	}
}
