/*
 * Defines static tables that map material names to texture names, grouped by asset bundle name.
 * Each entry built from two strings replaces a material's base texture. The skybox entry instead
 * fills six cube-face texture slots and is marked as coming from a bundle. materialChangesMain
 * then gathers some of these tables into one list.
 */
using System.Collections.Generic;


/// <summary>
/// Every table is a static field, so no instance is needed. One texture can serve several material
/// names: TEREN1 and Materials/TEREN1 both map to TEREN1, and house_08_hall SZPACHLA reuses
/// house_08_hall.
/// </summary>
public class MaterialChangersList {
	
	//primary bundle materials 
	public static MaterialChange skyboxMatChange = new MaterialChange (true, "FirstBundle", new List<MaterialAdditionalTexture>{
		new MaterialAdditionalTexture("_FrontTex", "mount_ice_front"),
		new MaterialAdditionalTexture("_BackTex", "mount_ice_back"),
		new MaterialAdditionalTexture("_LeftTex", "mount_ice_right"),
		new MaterialAdditionalTexture("_RightTex", "mount_ice_left"),
		new MaterialAdditionalTexture("_UpTex", "mount_ice_up"),
		new MaterialAdditionalTexture("_DownTex", "mount_ice_down"),
	});
	/// <summary>
	/// FirstBundle holds one entry, which gives the material MainMenuCatCustomization its base
	/// texture from menu_customisation_background.
	/// </summary>
	public static MaterialsForBundles materialsPrimary = new MaterialsForBundles ("FirstBundle", new List<MaterialChange> {
		new MaterialChange("MainMenuCatCustomization", "menu_customisation_background"),
	});
	//third bundle materials 
	public static MaterialsForBundles materialsThird = new MaterialsForBundles ("ThirdBundle", new List<MaterialChange> {
		new MaterialChange ("TEREN1", "TEREN1"),
		new MaterialChange ("TEREN3", "TEREN3"),
		new MaterialChange ("TERENPOLEKUKURYDZA", "TERENPOLEKUKURYDZA"),
		new MaterialChange ("droga1", "droga1"),
		new MaterialChange ("droga3zakret", "droga3zakret"),
		new MaterialChange ("explosion-1", "explosion-1"),
		new MaterialChange ("explosion-2", "explosion-2"),
		new MaterialChange ("garden00", "garden00"),
		new MaterialChange ("odpust", "odpust"),
		new MaterialChange ("Mobile_Car_Parabole_A 1", "Mobile_Car_Parabole_A"),
		new MaterialChange ("sklepzkrasnalamiao", "sklepzkrasnalamiao"),
		new MaterialChange ("smoke_thick-1", "smoke_thick-1"),
		new MaterialChange ("teren2", "teren2"),
		new MaterialChange ("teren4", "teren4"),
		new MaterialChange ("tex_silos", "tex_silos"),
		new MaterialChange ("wies", "wies"),
		new MaterialChange ("straz", "straz"),
		new MaterialChange ("miasteczko", "miasteczko"),
		new MaterialChange ("Materials/miasteczko", "miasteczko"),
		new MaterialChange ("wies0", "wies0"),
		new MaterialChange ("woodenHouse", "woodenHouse"),
		new MaterialChange ("Materials/TEREN1", "TEREN1"),
		new MaterialChange ("Materials/TEREN3", "TEREN3"),
		new MaterialChange ("Materials/teren2", "teren2"),
		new MaterialChange ("Materials/wies", "wies"),

	});

	
	//second bundle materials
	public static MaterialsForBundles materialsSecondary = new MaterialsForBundles ("SecondBundle", new List<MaterialChange>{
		new MaterialChange("house_08_hall", "house_08_hall"),
		new MaterialChange("house_08_hall SZPACHLA", "house_08_hall"),
		new MaterialChange("house_09_living", "house_09_living"),
		new MaterialChange("house_10_kitchen", "house_10_kitchen"),
		new MaterialChange("garage_tex", "garage_tex"),
		new MaterialChange("kitchen_house2", "kitchen_house2"),
		new MaterialChange("Otoczenie_elementy_tex", "Otoczenie_elementy_tex"),
	});

	/// <summary>
	/// Static field initialisers run in textual order, so materialsPrimary and materialsThird are
	/// already built when this list is created. It holds those two tables and not
	/// materialsSecondary.
	/// </summary>
	public static List<MaterialsForBundles> materialChangesMain = new List<MaterialsForBundles>{
		materialsPrimary,
		materialsThird,
	};
}
