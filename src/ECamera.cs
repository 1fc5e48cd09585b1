/*
 * Pairs a Unity camera with a flag marking it as GUI.
 */
using UnityEngine;

[System.Serializable]
public class ECamera {
	public Camera camera;
	public bool guiCamera;
	public ECamera(Camera cam, bool gui) {
		camera = cam;
		guiCamera = gui;
	}

}
