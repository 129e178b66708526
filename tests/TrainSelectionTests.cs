/*
 * Checks the train-selection page: what it shows on opening, browsing with Next and Prev, buying
 * with coins, playing, the shop, and keeping the saved unlock string and unlock count in step.
 * Each test starts from Scene.Open, which resets the game's statics and first writes the given
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class TrainSelectionTests
{
	/// <summary>
	/// A '1' for each of the 25 trains.
	/// </summary>
	const string AllUnlocked = "1111111111111111111111111";


	[Fact]
	public void PageOpensWithCoinsStarsAndTrainOne()
	{
		// The star label sums the per-level keys, 3 + 2 = 5, and the saved total of 99 is
		// overwritten with that sum.
		Scene.Open (1, GlobalVariables.sTotalCoinsAvaliable, 1234, GlobalVariables.sTotalStarsGained, 99, "StarsGainedInLevel1", 3, "StarsGainedInLevel3", 2);
		Engine.Advance (1);

		Assert.Equal ("1234", Host.coinText.text);
		Assert.Equal ("5", Host.starText.text);
		Assert.Equal (5, PlayerPrefs.GetInt (GlobalVariables.sTotalStarsGained));
		Assert.Equal (new[] { "Lanceman Scot", "COAL", "1800MM", "750KW" }, new[] { Host.nameText.text, Host.typeText.text, Host.gaugeText.text, Host.outputText.text });
		Assert.True (Host.playButton.enabled);
		// On the first train a Prev click returns false.
		Assert.False (Host.Click ("Prev"));
		Assert.True (Host.nextButton.enabled);
		Assert.Equal ("Free Cash", Host.freeCashText.text);
		Assert.True (Host.freeCashText.gameObject.activeInHierarchy);
	}

	[Fact]
	public void NextAndPrevBrowseTrainsAndIgnoreClicksDuringTheChange()
	{
		Scene.Open (1);
		Engine.Advance (2);

		Assert.True (Host.Click ("Next"));
		// A second Next, sent straight to the handler during the 2.25-second change, is dropped,
		// so the selection moves only one step, to index 1.
		Host.handler.OnButtonClick ("Next");
		Engine.Advance (2.25f);

		Assert.Equal (1, GlobalVariables.i_CurrentTrainSelected);
		Assert.Equal (Host.trains[1].TrainFrontViewCameraPos.position.x, Host.cameraScr.transform.position.x);
		Assert.Equal ("Trans Riviera", Host.nameText.text);
		Assert.Equal ("5,000", Host.costText.text);
		Assert.True (Host.Click ("Prev"));
		Engine.Advance (2.25f);
		Assert.Equal (0, GlobalVariables.i_CurrentTrainSelected);
		Assert.False (Host.Click ("Prev"));

		// On the last train, index 24, Next returns false and the index stays put.
		Scene.Open (25);
		Engine.Advance (2);
		Assert.False (Host.Click ("Next"));
		Assert.Equal (24, GlobalVariables.i_CurrentTrainSelected);
	}

	[Fact]
	public void BuyTakesTheCostWithEnoughCoinsElseTheUnpaidPurchaseUnlocksNothing()
	{
		Scene.Open (2, GlobalVariables.sTotalCoinsAvaliable, 4000);
		Engine.Advance (2);

		// With 4000 coins the click returns true, but train 2 costs 5000 (6000 falls to 1000
		// below), so nothing is taken and the train stays locked.
		Assert.True (Host.Click ("Buy"));
		Assert.Equal (4000, PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable));
		Assert.False (Host.handler.CheckWhetherTrainUnlocked (2));

		PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable, 6000);
		Assert.True (Host.Click ("Buy"));
		Assert.Equal (1000, PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable));
		Assert.True (Host.handler.CheckWhetherTrainUnlocked (2));
		Assert.True (Host.playButton.enabled);
		Assert.False (Host.Click ("Buy"));
	}

	[Fact]
	public void PlayFadesAndLoadsLevelSelectionOnlyForAnUnlockedTrain()
	{
		Scene.Open (2);
		Engine.Advance (2);
		// Train 2 is locked here, so Play leaves the scene unchanged a second later.
		Host.handler.OnButtonClick ("Play");
		Engine.Advance (1);
		Assert.Equal ("TrainSelection", Engine.ActiveScene);

		Scene.Open (1);
		Engine.Advance (2);
		Assert.True (Host.Click ("Play"));
		// On an unlocked train, Play first shows the camera's fade panel and then loads level
		// selection within half a second.
		Assert.True (Host.cameraScr._fadePanel.activeSelf);
		Engine.Advance (0.5f);
		Assert.Equal ("LevelSelection", Engine.ActiveScene);
	}

	[Fact]
	public void ShopOpensScrollsClosesAndOpensAgainOnItsFirstPage()
	{
		Scene.Open (1, GlobalVariables.sTrainsUnlockedString, AllUnlocked);
		Engine.Advance (2);

		Assert.True (Host.Click ("Shop"));
		Engine.Advance (1.5f);
		Assert.Equal (eMENU_STATE.Store, GlobalVariables.mMenuState);
		Assert.False (Host.trainUI.gameObject.activeSelf);
		Assert.False (Host.unlockTrainsBtn.gameObject.activeSelf);
		Assert.True (Host.unlockLevelsBtn.gameObject.activeSelf);
		// One NextStore scrolls the content to x = -732, and a further NextStore returns false.
		Assert.True (Host.Click ("NextStore"));
		Engine.Advance (1);
		Assert.Equal (-732, Host.content.anchoredPosition.x);
		Assert.False (Host.Click ("NextStore"));

		Host.Click ("Close");
		Engine.Advance (1.75f);
		Assert.True (Host.trainUI.gameObject.activeSelf);
		Assert.False (Host.shopCanvas.activeSelf);
		Assert.Equal (eMENU_STATE.TrainSelection, GlobalVariables.mMenuState);
		// Reopening puts the content back at x = 254 at once, with no time advanced.
		Host.Click ("Shop");
		Assert.Equal (254, Host.content.anchoredPosition.x);
	}

	[Fact]
	public void UnlockStringAndCountStayInStep()
	{
		// These are checked right after Open, with no time advanced: a full string corrects a
		// stale count of 3 to 25, and a count of 25 alone fills the string.
		Scene.Open (1, GlobalVariables.sTrainsUnlockedString, AllUnlocked, GlobalVariables.sTotalTrainsUnlocked, 3);
		Assert.Equal (25, PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked));

		Scene.Open (1, GlobalVariables.sTotalTrainsUnlocked, 25);
		Assert.Equal (AllUnlocked, PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString));

		Scene.Open (1);
		Engine.Advance (2);
		// Unlocking train 5 twice sets its fifth character only once, beside train 1's, and the
		// saved count reads 1 after both calls.
		Host.handler.OnUnlockTrain (5);
		Host.handler.OnUnlockTrain (5);
		Assert.Equal ("1000100000000000000000000", PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString));
		Assert.Equal (1, PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked));
	}

	[Fact]
	public void TrainsElevenToTwentyCostAsTrainsOneToTen()
	{
		// Train 12 is labelled 2,00,000, yet buying it takes exactly 5000, the price train 2 has
		// in the Buy test, which leaves 0 coins.
		Scene.Open (12, GlobalVariables.sTotalCoinsAvaliable, 5000);
		Engine.Advance (2);
		Assert.Equal ("2,00,000", Host.costText.text);

		Host.Click ("Buy");
		Assert.Equal (0, PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable));
		Assert.True (Host.handler.CheckWhetherTrainUnlocked (12));
	}
}
