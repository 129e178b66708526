/*
 * Checks the share popup, which shows one second after train 2 is bought but not on a later return
 * to that train. Also checks the share button on train 3, which unlocks the train two seconds
 * after a click.
 */
using UnityEngine;
using Xunit;

public class ShareTests
{
	[Fact]
	public void BuyingTrainTwoShowsTheSharePopUpOnce()
	{
		Scene.Open (2, GlobalVariables.sTotalCoinsAvaliable, 6000);
		Engine.Advance (2);
		Host.Click ("Buy");
		Engine.Advance (1);

		Assert.True (Host.sharePop.gameObject.activeSelf);
		// While the popup is up, Next leaves the selection on train 2.
		Host.Click ("Next");
		Assert.Equal (1, GlobalVariables.i_CurrentTrainSelected);
		Host.Click ("closeShare");
		Assert.False (Host.sharePop.gameObject.activeSelf);
		Assert.True (Host.Click ("Next"));
		Engine.Advance (2.25f);
		// Going away and coming back to train 2 must not bring the popup up a second time.
		Host.Click ("Prev");
		Engine.Advance (3.5f);
		Assert.Equal ("Trans Riviera", Host.nameText.text);
		Assert.False (Host.sharePop.gameObject.activeSelf);
	}

	[Fact]
	public void SharingAtTrainThreeUnlocksItTwoSecondsLater()
	{
		Scene.Open (3);
		Engine.Advance (2);
		Assert.True (Host.shareButton.activeInHierarchy);
		Assert.False (Host.freeCashText.gameObject.activeInHierarchy);
		Assert.False (Host.priceTag.enabled);

		Assert.True (Host.Click ("fconnect"));
		Engine.Advance (2);
		Assert.True (Host.handler.CheckWhetherTrainUnlocked (3));
		Assert.True (Host.playButton.enabled);
	}
}
