/*
 * Applies per-quality render settings: fog, skybox, camera far plane and per-layer cull distances.
 * A singleton found or created on demand reads the level in Awake, preferring the engine's current
 * quality level over the saved preference when they differ. It then applies fog and skybox from
 * the matching QualityLevelParams entry, always taken from androidSettings. Cameras get their
 * distances only when they call setUpCameraDistances themselves.
 */
using UnityEngine;
public class QualityController: MonoBehaviour {
	public string skyboxBundle="FirstBundle";
	private static QualityController instance = null;
	
	private int qualityLevel;
	
	public System.Collections.Generic.List<LayerMask> qualityCullingMasks;
	public System.Collections.Generic.List<QualityLevelParams> iosSettings;
	public System.Collections.Generic.List<QualityLevelParams> androidSettings;
	public System.Collections.Generic.List<QualityLevelParams> otherSettings;
	
	public string skyboxName;
	public Color backgroundColor;
	
	
	void Awake() {
		Instance.loadQuality();
	}
	
	public static QualityController Instance {
		get {
			// Found by GameObject name; when a new object is created, the component's own Awake
			// runs inside AddComponent and re-enters this getter, which then finds that object by
			// name.
			if(instance == null) {	
				GameObject qual = GameObject.Find("QualityController");
				if(qual != null) {
					QualityController qc = qual.GetComponent<QualityController>();
					if(qc != null) instance = qc;
					else {
						qc = qual.AddComponent<QualityController>();
					}
				}
				else {
					qual = new GameObject("QualityController");
					instance = qual.AddComponent<QualityController>(); 
				}
			}

			return instance;
		}
	}
	
	private System.Collections.Generic.List<QualityLevelParams> ActiveListOfLevelParams
    {
        get
        {
            return androidSettings;
        }
	}
	
	public bool getShadowsEnabled() {
		// Returns false when there is no entry for the current level; getTimeToLaunchGame falls
		// back to 5 in the same case.
		if(ActiveListOfLevelParams == null || ActiveListOfLevelParams.Count <= qualityLevel) return false;
		else return ActiveListOfLevelParams[qualityLevel].shadowsEnabled;
	}
	
	public float getTimeToLaunchGame() {
		if(ActiveListOfLevelParams == null || ActiveListOfLevelParams.Count <= qualityLevel) return 5;
		else return ActiveListOfLevelParams[qualityLevel].sceneLoadTime;
	}
	
	public void setQualityParams(QualityLevelParams paramz) {
		RenderSettings.fog = paramz.fogEnabled;
		if(paramz.fogEnabled) {
			// Fog colour switches in night mode; a fogDensity of 0 in the params leaves the
			// existing density in place.
			Color col = new Color(0.686f, 0.87f, 0.93f);
			if(GameModeController.Instance != null && GameModeController.Instance.isNightMode())
				col = new Color(0.37f, 0.25f, 0.34f);
			RenderSettings.fogColor = col;
			if(paramz.fogDensity != 0) RenderSettings.fogDensity = paramz.fogDensity;		
			RenderSettings.fogStartDistance = paramz.fogStart;
			RenderSettings.fogEndDistance = paramz.fogEnd;
		}
		
		if(paramz.useCubemap) {
			Object rmat = null;
			// Loads from Resources/Skyboxes/skyboxName; if nothing loads, the current skybox
			// stays.
			rmat = Resources.Load("Skyboxes/"+skyboxName);
			if(rmat != null) {
				Material sky = (Material)rmat;
				RenderSettings.skybox = sky;
			}
		}
		else {
			RenderSettings.skybox = null;
		}
	}
	
	public void setUpCameraDistances(Camera cam) {
		// Not bounds-checked, so the active list must have an entry for the current level.
		QualityLevelParams qlp = ActiveListOfLevelParams[qualityLevel];

		cam.farClipPlane = qlp.cameraDistance;
		
		int culLength = qualityCullingMasks.Count;
		// With no masks, clear flags and layer cull distances are left as they were.
		if(culLength < 1) return;
		
		// Unity expects one entry per layer (32), where 0 means the far clip plane. Each mask i
		// writes cullingDistances[i] to its layers, and later masks overwrite earlier ones. For
		// example, mask 0 covering layers 8 and 9 with distance 50 sets entries 8 and 9 to 50.
		float[] cullingDistance =  new float[32];
		
		
		for(int i=0;i<culLength;i++) {
			for(int j=0;j<32;j++) {
				if(((1 << j ) & qualityCullingMasks[i]) != 0) {
					cullingDistance[j] = qlp.cullingDistances[i]; 
				}
			}
		}
		

		if(qlp.useCubemap) {
			cam.clearFlags = CameraClearFlags.Skybox;
		}
		else {
	
				cam.clearFlags = CameraClearFlags.SolidColor;
				cam.backgroundColor = backgroundColor;
		}

		cam.layerCullDistances = cullingDistance;
	}
	
	public void loadQuality() {
		qualityLevel = PrefsKeysMain.getQuality(0);
		// On a mismatch, the engine's level wins over the stored preference.
		if(qualityLevel != QualitySettings.GetQualityLevel()) {
			Debug.LogWarning("QualityController : quality settings don't match player prefs");
			qualityLevel = QualitySettings.GetQualityLevel();
		}
		
		// An empty or missing list leaves fog and skybox unchanged.
		if(ActiveListOfLevelParams == null || ActiveListOfLevelParams.Count == 0) return;
		setQualityParams(ActiveListOfLevelParams[qualityLevel]);
	}
	
	public int QualityLevel {
		get {return qualityLevel;}
	}
}
