/*
 * On Awake, replaces a renderer's material with the one loaded from Resources under materialName.
 * If no renderer is assigned, this object's own renderer is used.
 */
using UnityEngine;

public class PlatformMaterialLoader : MonoBehaviour 
{
	#region VARIABLES

	public string materialName;
	public Renderer renderer_;
	
	
	#endregion
	
		
	#region UNITY_METHODS
	
	public bool switchMaterialForIOS = true;
    public bool switchMaterialForAndroid = true;
	
	void Awake(){
		
        if (renderer_ == null){
            renderer_ = renderer;
        }
			
		if(renderer_ == null){
			return;
        }
		
        if (switchMaterialForAndroid)
			switchMaterial();
	}
	
	#endregion
	
	
	#region PRIVATE_METHODS
	
	
	
	private void switchMaterial(){
		
		Material newMaterial = Resources.Load( materialName ) as Material;
		
		// If nothing loads under that name, or the asset is not a Material, the current material
		// stays in place.
		if( newMaterial ){
			( renderer_.material ) = newMaterial;
		}
	}

	
	#endregion
}
