/*
 * Serializable bundle of per-quality-level settings: scene load time, cubemap, shadows, camera and
 * fog values, and a list of culling distances.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QualityLevelParams{
	
	public float sceneLoadTime;
	public bool useCubemap = true;
	public bool shadowsEnabled;
	public float cameraDistance = 20f;
	
	public float fogStart = 15f;
	public float fogEnd = 25f;
	public float fogDensity = 0.02f;
	public bool fogEnabled = true;

	public List<float> cullingDistances;

} 
