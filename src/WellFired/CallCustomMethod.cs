/*
 * Sequencer event that, when fired, uses StaticHelpers.SendCustomMessage to send a named method
 * call with a sender GameObject to a receiver. When a hub with an eventReceivers list is present,
 * the entry at sendMessageIndex supplies the receiver, method and sender; otherwise the event's
 * own fields do, and a missing sender defaults to this GameObject.
 */
using UnityEngine;
using WellFired;

namespace WellFired
{
	[USequencerFriendlyName("CallCustomMethod")]
	[USequencerEvent("EltaTra/Call Custom Method")]
	public class CallCustomMethod : USEventBase
	{
		public InteractionHub hub;
		public GameObject eventReceiver;
		public string methodName;
		public GameObject sender;

		public int sendMessageIndex = -1;

		public override void FireEvent ()
		{
			if (hub != null && hub.eventReceivers != null)
			{
				// If the index falls outside the list, nothing is sent, and the event's own fields
				// are not used as a fallback in that case.
				if (hub.eventReceivers.Count > sendMessageIndex  && sendMessageIndex >= 0)
				{
					if (hub.eventReceivers[sendMessageIndex].sender == null)
					{
						hub.eventReceivers[sendMessageIndex].sender = gameObject;
					}

					StaticHelpers.SendCustomMessage(hub.eventReceivers[sendMessageIndex].receiver, hub.eventReceivers[sendMessageIndex].method, hub.eventReceivers[sendMessageIndex].sender);
				}
			}
			else
			{
				if (sender == null)
				{
					sender = gameObject;
				}

				if (eventReceiver != null)
				{
					StaticHelpers.SendCustomMessage(eventReceiver, methodName, sender);
				}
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
