using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void FirstSceneMovesOnToSplashscreen()
	{
		Start();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.splashScreen, 2f));
		Assert.Empty(Host.Exceptions);
	}
}
