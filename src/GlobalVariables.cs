// The PlayerPrefs keys and the values that the scenes share.
public class GlobalVariables
{
	#region PlayerPrefs keys

	public const string sTotalCoinsAvaliable = "TotalCoinsAvaliable";
	public const string sTotalStarsGained = "TotalStarsGained";
	// The level number is appended: StarsGainedInLevel1, StarsGainedInLevel2, ...
	public const string sStarsGainedInEachLevel = "StarsGainedInLevel";
	public const string sTotalTrainsUnlocked = "TotalTrainsUnlocked";
	// One character a train, '1' for unlocked.
	public const string sTrainsUnlockedString = "TrainsUnlockedString";
	public const string sTotalUnlockedLevels = "TotalUnlockedLevels";
	public const string popupRaised = "PopupRaised";

	#endregion

	public static string sSceneToBeLoaded = string.Empty;
	public static eMENU_STATE mMenuState = eMENU_STATE.None;
	public static eCURRENT_SCENE mCurrentScene = eCURRENT_SCENE.None;

	public static int i_CurrentTrainSelected = 0;
	public static int iTotalTrainsAvalaiable = 25;
	public static int iCurrentLevel = 1;
	public static int iTotalLevels = 15;
	// The coins that the free-cash button adds, once a day.
	public static int iFreeCashAmount = 500;

	#region Train costs

	public static int iTrain1Cost = 0;
	public static int iTrain2Cost = 5000;
	public static int iTrain3Cost = 10000;
	public static int iTrain4Cost = 15000;
	public static int iTrain5Cost = 20000;
	public static int iTrain6Cost = 30000;
	public static int iTrain7Cost = 45000;
	public static int iTrain8Cost = 60000;
	public static int iTrain9Cost = 100000;
	public static int iTrain10Cost = 150000;

	#endregion
}
