/*
 * Declares an empty component with no fields or methods, so attaching it changes nothing.
 */
using System.Xml.Serialization;
using UnityEngine;

public class TestPrefsBrowser : MonoBehaviour {
}
