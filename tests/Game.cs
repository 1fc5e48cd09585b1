using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh engine with the start's scenes registered, as the program does.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		BrainCloud.BrainCloudBackend.Reset();
		PhotonHost.Reset();
		GameState.MultiplayerMode = true;
		Host.SetDataPath(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
		Scenes.RegisterAll();
	}

	protected static void Start()
	{
		Host.LoadScene(SceneManager.preSplashScreen);
	}

	public void Dispose() { Host.Reset(); }
}
