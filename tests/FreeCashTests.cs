/*
 * Checks that a free-cash claim adds GlobalVariables.iFreeCashAmount to the saved coins and to the
 * coin label, and that the button shows again only once the last claim is more than a day old.
 */
using System;
using UnityEngine;
using Xunit;

public class FreeCashTests
{
	[Fact]
	public void FreeCashAddsTheCoinsAndHidesTheButton()
	{
		Scene.Open (1, GlobalVariables.sTotalCoinsAvaliable, 100);
		Engine.Advance (2);

		Assert.True (Host.Click ("freeCash"));
		Assert.Equal (100 + GlobalVariables.iFreeCashAmount, PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal ((100 + GlobalVariables.iFreeCashAmount).ToString (), Host.coinText.text);
		// A second click right after the claim returns false.
		Assert.False (Host.Click ("freeCash"));
	}

	[Fact]
	public void TheButtonShowsAgainADayAfterTheLastClaim()
	{
		Scene.Open (1, "FreeCashAddedTime", DateTime.Now.AddHours (-23).ToString ());
		Engine.Advance (2);
		Assert.False (Host.freeCashText.gameObject.activeInHierarchy);

		// Twenty-three hours since the last claim keeps the button hidden, while twenty-five hours
		// shows it again, labelled Claim.
		Scene.Open (1, "FreeCashAddedTime", DateTime.Now.AddHours (-25).ToString (), "IsGameInstalling", 1);
		Engine.Advance (2);
		Assert.True (Host.freeCashText.gameObject.activeInHierarchy);
		Assert.Equal ("Claim", Host.freeCashText.text);
	}
}
