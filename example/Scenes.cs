using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of each scene: the objects, components and inspector fields that the scene's scripts look up
/// or bind. Scene files are not written; these builders make just what the scripts need. Each part of the game
/// registers its scenes in its own file.
/// </summary>
public static partial class Scenes
{
	public static void RegisterAll()
	{
		NameLayers();
		ListArt();
		Host.RegisterScene(SceneManager.preSplashScreen, () =>
		{
			new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>();
			AddServices();
			AddSounds();
		});
		RegisterServices();
		RegisterBoot();
		RegisterMenus();
		RegisterLevels();
		RegisterMultiplayer();
		RegisterMisc();
	}

	/// <summary>
	/// The project's layer names, as Unity's tag manager holds them, so that LayerMask.NameToLayer gives the numbers
	/// the scenes and scripts use (TimeChallengeActivator takes the player's layer as 15).
	/// </summary>
	static void NameLayers()
	{
		Host.NameLayer(PropLayer, "Props");
		Host.NameLayer(LadderLayer, "Ladder");
		Host.NameLayer(GroundLayer, "Ground");
		Host.NameLayer(PlayerLayer, "Player");
		Host.NameLayer(FoodLayer, "Food");
		Host.NameLayer(FoodLayer + 1, "OtherPlayers");
	}

	/// <summary>
	/// The sound manager's clips that the scripts play by name or group, each a blank placeholder (no audio).
	/// </summary>
	static void AddSounds()
	{
		SoundManager sounds = SoundManager.Instance;
		foreach (string name in new[] { "tip", "beep_one", "beep_end", "point_loop", "point_end", "star_impact", "mission_completed", GAMESounds.goldSound, GAMESounds.gemSound, GAMESounds.partialCombo, GAMESounds.completedCombo })
			if (!sounds.storedSFXs.Exists(c => c.name == name))
				sounds.storedSFXs.Add(new AudioClip { name = name });
		// The footsteps' groups and one group for each material a prop sounds of when it hits something (Points).
		foreach (string group in new List<string> { GAMESounds.footstepsFloorGroup, GAMESounds.footstepsGroundGroup, GAMESounds.footstepsGrassGroup }.Concat(Enum.GetNames(typeof(Points.materialType))))
			if (!sounds.sfxGroups.ContainsKey(group))
				sounds.sfxGroups[group] = new List<AudioClip> { new AudioClip { name = group } };
	}

	/// <summary>
	/// The art that the scripts load by path alone, as the project's Resources folder and asset bundles hold it, each a
	/// blank placeholder of its type: MusicPlayer's music, the levels' skybox, and the materials that a downloaded
	/// bundle retextures, with their backup textures here and their textures in the bundle.
	/// </summary>
	static void ListArt()
	{
		Host.RegisterPrefab("Music/175_full_clowning-around_0105", new AudioClip { name = "175_full_clowning-around_0105" });
		Host.RegisterPrefab("Skyboxes/" + Skybox, new Material { name = Skybox });
		foreach (MaterialsForBundles bundle in MaterialChangersList.materialChangesMain)
			foreach (MaterialChange change in bundle.materialsToChange)
			{
				Host.RegisterPrefab(MaterialChangerFromResources.getPathToMaterial(bundle.bundleName, change.materialToChange), new Material { name = Path.GetFileName(change.materialToChange) });
				Host.RegisterPrefab(MaterialChangerFromResources.getPathToBackupTexture(bundle.bundleName, change.texturePath), new Texture2D { name = change.texturePath });
				Host.RegisterBundleAsset(bundle.bundleName, change.texturePath, new Texture2D { name = change.texturePath });
			}
	}

	static partial void RegisterBoot();
	static partial void RegisterMenus();
	static partial void RegisterLevels();
	static partial void RegisterMultiplayer();
	static partial void RegisterMisc();

	/// <summary>Props of a level's scene that its scoring, pickups and interactions need; the level builder calls these.</summary>
	static partial void AddScoreProps(GameObject level);
	static partial void AddInteractionProps(GameObject level);
}
