/// <summary>
/// Achievement tags, which AchievementsHandler keys in PlayerPrefs as Achievement_ followed by the
/// tag name.
/// </summary>
public enum eACHIEVEMENTSTAG
{
	Unlock_AllTrains
}
