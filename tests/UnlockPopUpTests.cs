/*
 * Checks the popup that appears on the fifth visit to the train-selection page. Closing it brings
 * the page back, and its UnlockAllTrains button unlocks every train only after
 * Zenritro_IABManager.mee answers paid.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UnlockPopUpTests
{
	// Opens the train-selection scene five times; the last visit waits until its popup answers.
	static void FifthVisit()
	{
		Scene.Open (1);
		Engine.Advance (2);
		// Scene.Open counts as the first visit, and each reload waits 2.2 seconds, so the popup
		// must still be hidden before every load from the second to the fifth.
		for (int visit = 2; visit <= 5; visit++)
		{
			Assert.False (Host.unlockPopUp.gameObject.activeSelf);
			SceneManager.LoadScene ("TrainSelection");
			Engine.Advance (2.2f);
		}
	}

	[Fact]
	public void PopUpShowsOnTheFifthVisitAndCloseBringsThePageBack()
	{
		FifthVisit ();
		Assert.True (Host.unlockPopUp.gameObject.activeSelf);
		Assert.Equal (eMENU_STATE.UnlockTrainsPopUp, GlobalVariables.mMenuState);

		Assert.True (Host.Click ("Close"));
		// After 1.2 seconds the popup is gone and Next works again.
		Engine.Advance (1.2f);
		Assert.False (Host.unlockPopUp.gameObject.activeSelf);
		Assert.True (Host.trainUI.gameObject.activeSelf);
		Assert.True (Host.Click ("Next"));
		Assert.Equal (1, GlobalVariables.i_CurrentTrainSelected);
	}

	[Fact]
	public void UnlockAllTrainsUnlocksEveryTrainOnlyWhenPaid()
	{
		FifthVisit ();
		// Before a paid answer, the click returns true but the string keeps only train 1 unlocked.
		Assert.True (Host.Click ("UnlockAllTrains"));
		Assert.Equal ("1000000000000000000000000", PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString));

		Zenritro_IABManager.mee.AnswerPaidForTest ();
		Assert.True (Host.Click ("UnlockAllTrains"));
		Assert.Equal ("1111111111111111111111111", PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString));
		Assert.Equal (25, PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked));
		for (int train = 1; train <= 25; train++)
			Assert.True (Host.handler.CheckWhetherTrainUnlocked (train));
		Assert.True (Host.playButton.enabled);
		Assert.False (Host.Click ("UnlockAllTrains"));
		// Unlocking all trains also stores its achievement flag as 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Achievement_" + eACHIEVEMENTSTAG.Unlock_AllTrains));
	}
}
