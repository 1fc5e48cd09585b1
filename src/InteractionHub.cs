/*
 * Holds interaction position transforms, picked by index in sequencer events, and event receiver
 * data.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractionHub : MonoBehaviour 
{
	public  List<Transform> interactionPositions;
	public  List<EventReceiverData> eventReceivers;
}
