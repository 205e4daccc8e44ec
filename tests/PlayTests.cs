/*
 * Drives a command script from the menu into Main, then checks the saved scene, the player's x and
 * the show output.
 */
using UnityEngine;
using Xunit;

public class PlayTests : Game
{
	[Fact]
	public void ACommandScriptPlaysFromTheMenuToTheIsland()
	{
		ToMain();
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("Main", PlayerPrefs.GetString("SceneName"));
		Assert.InRange(Player.transform.position.x, 49, 51);
		Assert.Contains("Knife", Play("show"));
	}
}
