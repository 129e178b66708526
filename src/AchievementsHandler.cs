using UnityEngine;

// Lives across scenes; an earned achievement is kept in PlayerPrefs under its tag.
public class AchievementsHandler : MonoBehaviour
{
	public static AchievementsHandler Instance = null;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void CheckForAchievements(eACHIEVEMENTSTAG _tag)
	{
		string strKey = "Achievement_" + _tag;
		if (PlayerPrefs.HasKey (strKey))
		{
			return;
		}
		if (_tag == eACHIEVEMENTSTAG.Unlock_AllTrains && PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable)
		{
			PlayerPrefs.SetInt (strKey, 1);
			Debug.Log ("Achievement earned : " + _tag);
		}
	}
}
