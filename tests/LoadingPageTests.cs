/*
 * Checks the loading scene. Back leads to it with the menu set as the next scene, a fact from
 * LoadingPage.Facts shows while the bar fills, and when no next scene is set, nothing loads and
 * the bar stays empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingPageTests
{
	[Fact]
	public void BackShowsAFactThenLoadsTheMenuWhileTheBarFollows()
	{
		Scene.Open (1);
		Engine.Advance (2);
		Assert.True (Host.Click ("Back"));
		Engine.Advance (0.55f);

		Assert.Equal ("LoadingScene", Engine.ActiveScene);
		Assert.Equal ("MenuSceneIT", GlobalVariables.sSceneToBeLoaded);
		Assert.Contains (Host.factText.text, new LoadingPage ().Facts);
		Assert.False (Host.factText.transform.parent.gameObject.activeSelf);
		// By 2.65 seconds after the click the bar is partway full, and by 3.15 seconds the menu
		// scene is active.
		Engine.Advance (2.1f);
		Assert.InRange (Host.progressBar.fillAmount, 0.1f, 0.9f);
		Engine.Advance (0.5f);
		Assert.Equal ("MenuSceneIT", Engine.ActiveScene);

		SceneManager.LoadScene ("LoadingScene");
		Engine.Advance (0);
		// A later visit to the loading scene shows the fact's parent again at once.
		Assert.True (Host.factText.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void WithNoSceneToLoadNothingLoadsAndTheBarStaysEmpty()
	{
		Scene.Open (1);
		SceneManager.LoadScene ("LoadingScene");
		Engine.Advance (5);

		Assert.Equal ("LoadingScene", Engine.ActiveScene);
		Assert.Equal (0, Host.progressBar.fillAmount);
	}
}
