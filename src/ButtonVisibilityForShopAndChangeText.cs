using UnityEngine;
using UnityEngine.UI;

// On the shop page (ShopCanvas): hides the unlock buttons for what is already unlocked.
public class ButtonVisibilityForShopAndChangeText : MonoBehaviour
{
	public Button unlockTrainsBtn;
	public Button unlockLevelsBtn;
	public Button unlockAllBtn;

	public void CheckButtonVisibility()
	{
		unlockTrainsBtn.gameObject.SetActive (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) < GlobalVariables.iTotalTrainsAvalaiable);
		unlockLevelsBtn.gameObject.SetActive (PlayerPrefs.GetInt (GlobalVariables.sTotalUnlockedLevels) < GlobalVariables.iTotalLevels);
		unlockAllBtn.gameObject.SetActive (!TrainSelectionHandler.IsAllUnlocked ());
	}
}
