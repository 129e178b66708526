/*
 * Runs the train selection screen: it shows one train at a time, steps through trains, buys or
 * plays the selected one, opens a shop page and an unlock pop-up, and grants a coin reward at most
 * once per 24 hours. Unlock state lives in PlayerPrefs as a string of '0'/'1' characters where
 * character trainID-1 marks that train, beside an unlocked count that CheckAllTrainsUnlocked keeps
 * in step. OnButtonClick dispatches named clicks on GlobalVariables.mMenuState; transitions park
 * that state on LevelSelection, which has no case, so clicks are dropped until a delayed
 * ChnageState writes the pending _state back. Screen changes are chained with Invoke delays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using Facebook.Unity;


/// <summary>
/// The selected train in GlobalVariables.i_CurrentTrainSelected is a zero-based index, while the
/// unlock, cost and panel helpers take one-based train IDs, so callers pass index + 1.
/// </summary>
public class TrainSelectionHandler : MonoBehaviour
{

	#region Variables

	public bool IsResetData;
	public static TrainSelectionHandler Instance = null;

	/// <summary>
	/// Camera controller that frames the selected train and fades out before Play or Back changes
	/// the scene.
	/// </summary>
	public TrainSelectionCamera _cameraScr = null;
	/// <summary>
	/// Indexed by the zero-based selected train; ResetToOriginalPos also touches the entries at
	/// index - 1 and index + 1.
	/// </summary>
	public SelectionTrainScript[] _selectionTrainScrs = null;

	public ButtonAnims _TrainSelectionUI = null;
	public ButtonAnims _ShopPage = null;
	public ButtonAnims _sharepop = null;
	public ButtonAnims _UnlockPopUp = null;

	public Image _NextButton = null;
	public Image _PrevButton = null;

	public Transform _centerPos = null;
	public Transform _CenterRotatingBase = null;
	public bool mb_IsCameraRotationEnable = false;
	/// <summary>
	/// Checked first in OnButtonClick; Play and Back set it to Animating, so no further click is
	/// handled before the scene loads.
	/// </summary>
	public e_TRAINSELECTIONPAGE_sSTATE mState = e_TRAINSELECTIONPAGE_sSTATE.None;
	public  Text Train_name_txt ; 
	public  Text Train_pType_txt ; 
	public  Text Train_Guage_txt ; 
	public  Text Train_pOut_txt ; 
	public Text sharePop_txt;


	/// <summary>
	/// Display data read with trainID - 1 in SetVisibilityOfBuyButton, so each array needs an entry
	/// for every train ID the panel shows.
	/// </summary>
	string[] Train_names = new string[]{"Lanceman Scot" , "Trans Riviera" , "Maddington Rail" ,"Tinyman Flight" , "Ornish Scot" , "Cathredal Flyer" , "Dorset Belle" , "Jetsetter Dream" ,
		"Highland Track", "Lanceman Scot" , "Trans Riviera" , "Flash Track" , "Classic Trot" , "Lanceman Scot" , "Trans Riviera" , "Maddinton Rail" ,"Tinyman Flight" , "Ornish Scot" , 
		"Cathredal Flyer" , "Harrison Trail" , "Loco Swifter" , "Ecostar Flite" , "Smoky Runner" , "Jetsetter Dream" , "Royal Chugger" , "Speedy Blaze" , "Bullet Breeze Trot"};
	string[] Train_ptype = new string[]{"COAL" , "STEAM" , "SOLAR" ,"STEAM" , "STEAM" , "ELECTRIC" , "STEAM" , "COAL", "BULLET" , "COAL" , "SOLAR" , 
		"SOLAR", "STEAM" , "STEAM" , "STEAM" , "STEAM", "SOLAR" , "ELECTRIC" , "ELECTRIC" , "COAL" , "ELECTRIC" , "STEAM" , "ELECTRIC" , "ELECTRIC", "SOLAR" };
	string[] Train_Guage = new string[]{"1800MM" , "1970MM" , "1625MM" ,"1762MM" , "1824MM" , "1400MM" , "1600MM" , "1700MM" ,"1865MM",
		"1900MM" ,"2170MM" , "2225MM" , "2362MM" , "2554MM", "2600MM", "2670MM", "2770MM","2865MM","2962MM" , "3124MM" , "3200MM" , "3400MM" , "3500MM" , "3865MM" ,"4000MM"};
	string[] Train_pOut = new string[]{"750" , "820" , "910" ,"980" , "1050" , "1110" , "1200" , "1510","1715","1900" , "1210" ,"1350" , "1475" , "1650", "1750", 
		"1895", "2000","2250","2400" , "2550" , "2675" , "2800" , "3450" , "4200" , "5000"};

	/// <summary>
	/// Static, so it keeps counting across scene reloads; Start adds one per visit and
	/// CheckForUnlockPopUp shows the unlock pop-up when it reaches 5, then resets it to 0.
	/// </summary>
	public  static int unlockCount;


	/// <summary>
	/// True only until the first SetButtonvisibilityInStart run, which uses it to tell the scene's
	/// first reveal from a reveal after Next or Prev.
	/// </summary>
	bool isCallFromStart;
	public GameObject _trainselectionpage;
	public GameObject _Shoppage;

	/// <summary>
	/// Offset from the current index back to the train that was centered before the last move: -1
	/// after Next, +1 after Prev. Example: Next from index 4 to 5 sets -1, so 5 + -1 = 4 is the
	/// train that leaves.
	/// </summary>
	int previousTrainOffset = 1;
	/// <summary>
	/// One-based train ID captured when a share starts and read later by UnlockIt.
	/// </summary>
	int iSharedTrainID;

	public Text FreeCashText;

	#endregion

	#region ButtonRegion

	//Member Variables
	[SerializeField]private UnityEngine.UI.Image _gPlayButton;	
	[SerializeField]private UnityEngine.UI.Image _gBuyButton;
	[SerializeField]private UnityEngine.UI.Text _gBuyText;	
	[SerializeField]private UnityEngine.UI.Image _gPriceTag;	
	[SerializeField]private UnityEngine.UI.Text _tTrainCost;
	[SerializeField]private UnityEngine.UI.Text _tAvaliableCoinCount;
	[SerializeField]private UnityEngine.UI.Text _tAvaliableStarCount;
	public GameObject _fconnect_btn;
	public GameObject  freeCash_btn;
	public GameObject contentViewer;
	public GameObject prev_btn;
	public GameObject Next_btn;
	#endregion

	#region BUY ALL TRAINS BUTTON

	[SerializeField]private UnityEngine.UI.Image _gUnlockAllTrainButton;

	//pop-up train shop
	[SerializeField] RectTransform _scrollContent;

	#endregion
	/// <summary>
	/// Pending menu state that ChnageState copies into GlobalVariables.mMenuState once an
	/// animation's delay has passed.
	/// </summary>
	eMENU_STATE _state = eMENU_STATE.None;
	[SerializeField]private Text _AllTrainsText;

	[SerializeField] UnityEngine.UI.Button unlockLevelsBtn;
	[SerializeField] UnityEngine.UI.Button unlockTrainsBtn;
	[SerializeField] UnityEngine.UI.Button unlockAllBtn;
	[SerializeField] UnityEngine.UI.Button noAdsBtn;
	#region Unity Functions


	void Awake()
	{

		print(PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable)+"Total Coins");				
		// Brings the unlocked count and the unlock string into agreement before anything on this
		// screen reads them.
		CheckAllTrainsUnlocked();
		Instance = this;
		mState = e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled;
		GlobalVariables.mCurrentScene = eCURRENT_SCENE.TrainSelection;
		MenuPageHandler.IntrainUnlockShare = false; 
	}

	void Update ()
	{
		// Rewritten every frame, so a coin change made anywhere shows without an explicit refresh.
		_tAvaliableCoinCount.text = PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable).ToString();
	}

	void OnEnable ()
	{	
		HandleButtonsActiveStatus ();
	}

	void OnDisable ()
	{	
	}

	void enableCameraRotation()
	{
		mb_IsCameraRotationEnable = true;
	}

	/// <summary>
	/// Marks train 2 (character index 1) as unlocked, writing the default string first if none is
	/// stored; returns early when that character is already '1'.
	/// </summary>
	public void OnUnlockTraina()
	{
		// Default unlock string: only the first character is '1', so only train 1 starts unlocked.
		if (!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
		{
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString,"1000000000000000000000000");
		}

		Debug.LogError ("Total unlocked trains are::" + PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString));
		string strText = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
		if (strText.Substring (1, 1) == "1")
		{
			return;
		}
		else
		{
			string strUpdatedText = string.Empty;
			// Rebuilds the string character by character, replacing only position 1. Example:
			// "1000…" becomes "1100…".
			for (int i = 0; i < strText.Length; i++)
			{				
				if (i == 1)
				{
					strUpdatedText += "1";
				}
				else
				{
					strUpdatedText += strText [i];
				}
			}		
			strText = strUpdatedText;
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, strText);
			Debug.Log (" aa :: : " + strText);
		}			
	}


	void Start ()
	{	
		unlockCount ++;
		isCallFromStart = true;
		SetCoinAndStarData();
		SetCameraToCurrentlySelectedTrain ();
		// The reveal, the unlock pop-up check and the buy panel all wait one second after the
		// camera is pointed at the selected train.
		Invoke ("SetButtonvisibilityInStart", 1);	
		SetFreeCashProperties();
		DisablePages(true,false);
	}

	/// <summary>
	/// Sets both pages in one call; passing true for one flag and false for the other shows exactly
	/// one page, and the defaults hide both.
	/// </summary>
	void DisablePages(bool trainsele=false,bool Shoppage=false)
	{
		_trainselectionpage.gameObject.SetActive (trainsele);
		_Shoppage.gameObject.SetActive (Shoppage);
	}
	public void GetFreeCash()
	{
		// Adds GlobalVariables.iFreeCashAmount to the stored coin total; the claim time saved next
		// is what SetFreeCashProperties measures the 24 hours from.
		PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable, PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable) + GlobalVariables.iFreeCashAmount);
		// Kept in the form DateTime.Parse reads back in SetFreeCashProperties.
		PlayerPrefs.SetString ("FreeCashAddedTime", DateTime.Now.ToString ());
		SetCoinAndStarData ();
		SetFreeCashProperties ();
	}	

	/// <summary>
	/// Sets the reward button label and hides its parent object for 24 hours after a claim.
	/// Example: claimed at 10:00, checked at 09:30 the next day, 23.5 hours have passed so it stays
	/// hidden; from 10:00 it shows again. With no stored claim time it is shown.
	/// </summary>
	public void SetFreeCashProperties()
	{
		if (PlayerPrefs.HasKey ("IsGameInstalling"))
		{
			FreeCashText.text = "Claim";
		}
		else
		{
			FreeCashText.text = "Free Cash";
		}

		if (PlayerPrefs.HasKey("FreeCashAddedTime"))
		{
			if (DateTime.Now.Subtract (DateTime.Parse (PlayerPrefs.GetString ("FreeCashAddedTime"))).TotalHours < 24)
			{
				FreeCashText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				FreeCashText.transform.parent.gameObject.SetActive(true);
			}
		}
		else
		{
			FreeCashText.transform.parent.gameObject.SetActive(true);
		}
	}

	void CheckForAchievements()
	{
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENTSTAG.Unlock_AllTrains);
	}

	/// <summary>
	/// Shared end step for the first reveal and for each Next or Prev move: refreshes the arrows
	/// and the buy panel for the current index, then turns camera rotation back on one second
	/// later.
	/// </summary>
	void SetButtonvisibilityInStart()
	{

		SetVisibilityOfButtons ();
		// On the first run the unlock pop-up check decides what appears; afterwards the selection
		// UI is simply animated back in.
		if (isCallFromStart) {
			CheckForUnlockPopUp ();	
		} else {
			trainSelectionUIVisibility (true);
		}
		isCallFromStart = false;
		SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected + 1);
		Invoke ("enableCameraRotation", 1);
	}

	/// <summary>
	/// Handling depends on GlobalVariables.mMenuState, so one name can mean different things:
	/// "NextStore" steps to the next train on the selection page but scrolls the shop content when
	/// the state is Store.
	/// </summary>
	public void OnButtonClick (string _btnName)
	{
		
		if (mState != e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled) {

			return;
		}
		Debug.Log (_btnName + " mstate : " + GlobalVariables.mMenuState);

		// Cases that change screens first set mMenuState to LevelSelection, which no case here
		// matches, so repeated clicks do nothing until the next ChnageState.
		switch (GlobalVariables.mMenuState)
		{
		case eMENU_STATE.TrainSelection:
			{
				if (_btnName == "Next" || _btnName == "NextStore") {
					SoundController.Instance.OnButtonClick();
					GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
					OnNextClick ();
				}
				else if (_btnName == "Prev") {
					SoundController.Instance.OnButtonClick();
					GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
					OnPrevClick ();
				}
				else if (_btnName == "PrevStore") {
					SoundController.Instance.OnButtonClick();
					GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
					OnPrevClick ();
				}
				else if (_btnName == "freeCash" || _btnName == "Buy5" || _btnName == "Buy6") {
					GetFreeCash ();
				}
				else if (_btnName == "Shop") {
					SoundController.Instance.OnButtonClick();
					mb_IsCameraRotationEnable = false;
					OnShopClick ();
				}
				else if (_btnName == "Play") { 

					// A locked train cannot be played; the click is ignored and every state is
					// left as it was.
					if(!CheckWhetherTrainUnlocked(GlobalVariables.i_CurrentTrainSelected+1)){
						return;
					}
					SoundController.Instance.OnButtonClick();
					_cameraScr.FadeToLoading();
					mb_IsCameraRotationEnable = false;
					// Both Play and Back lock out further clicks and leave half a second for the
					// fade before the scene changes.
					mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
					Invoke ("OnPlayClick", 0.5f);
				}
				else if (_btnName == "Back" || _btnName == "UnityBackButton") {
					SoundController.Instance.OnButtonClick();
					mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
					_cameraScr.FadeToLoading();
					Invoke ("OnBackButtonClick", 0.5f);
				}
				else if (_btnName == "Buy") {
					SoundController.Instance.OnButtonClick();
					OnBuyTrainClick ();
				}
				break;
			}
		case eMENU_STATE.Sharepop:{
				if(_btnName=="closeShare"){
					SoundController.Instance.OnButtonClick();
					_sharepop.gameObject.SetActive(false);

						GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
				}
				break;
			}
		case eMENU_STATE.Store:
			{
				if (_btnName == "Close" || _btnName == "UnityBackButton")
				{
					SoundController.Instance.OnButtonClick();
					OnShopclose ();
				} 
				else if (_btnName == "NextStore") {
					SoundController.Instance.OnButtonClick();
					// The shop content slides between two local x positions, -732 and 254; the
					// arrows swap so only the direction that can still move is shown.
					iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", -732, "islocal", true));
					prev_btn.SetActive(true);
					Next_btn.SetActive(false);
				}

				else if (_btnName == "PrevStore") {
					SoundController.Instance.OnButtonClick();
					iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", 254, "islocal", true));
					Next_btn.SetActive(true);
					prev_btn.SetActive(false);
				}
				break;
			}

		case eMENU_STATE.UnlockTrainsPopUp:
			{
				if (_btnName == "Close" || _btnName == "UnityBackButton")
				{
					SoundController.Instance.OnButtonClick();
					CloseUnlockTrainPopUp ();
				} 
				else if (_btnName == "UnlockAllTrains") {
					SoundController.Instance.OnButtonClick();
					// The purchase result comes back through CallBackFromInterfaceHandler.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);

				}
				break;
			}

		}

	}
	/// <summary>
	/// Only a "Success" status for the unlock-all call unlocks trains; any other state or status is
	/// ignored.
	/// </summary>
	public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state, string _status)
	{
		if (_state == eBUTTON_CALL_STATE.UnlockAllVehicles && _status == "Success")
		{
			UnlockAllTrains ();
		}
	}

	#endregion


	#region NormalFunctions

	/// <summary>
	/// Writes the stored coin total, then StarsCount recomputes the star total from per-level keys
	/// and overwrites the star text with that value.
	/// </summary>
	public void SetCoinAndStarData()
	{
		_tAvaliableCoinCount.text = string.Empty + PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
		_tAvaliableStarCount.text = string.Empty + PlayerPrefs.GetInt (GlobalVariables.sTotalStarsGained);
		StarsCount ();

	}

	public void SetCoinAndClose()
	{

	}

	/// <summary>
	/// Sums per-level star keys for levels 1 to iTotalLevels and stores the sum as the total,
	/// replacing whatever total was stored. Example: three levels with 3, 2 and 0 stars give 5; a
	/// level with no key adds 0.
	/// </summary>
	void StarsCount()
	{
		string strKey = GlobalVariables.sStarsGainedInEachLevel + GlobalVariables.iCurrentLevel;
		int starGained = PlayerPrefs.GetInt (strKey);
		int totalStars = 0;
		for (int i = 1; i <= GlobalVariables.iTotalLevels; i++) {
			strKey = GlobalVariables.sStarsGainedInEachLevel + i;
			totalStars = totalStars + PlayerPrefs.GetInt (strKey);
		}
		PlayerPrefs.SetInt (GlobalVariables.sTotalStarsGained, totalStars);
		Debug.Log ("Total Stars : " + totalStars);
		_tAvaliableStarCount.text = PlayerPrefs.GetInt (GlobalVariables.sTotalStarsGained).ToString();
	}





	/// <summary>
	/// Buys the selected train with coins when the stored total covers getTrainCost, and otherwise
	/// starts a purchase.
	/// </summary>
	void OnBuyTrainClick()
	{

		int iTrainID = GlobalVariables.i_CurrentTrainSelected + 1;
		int train_cost = getTrainCost (GlobalVariables.i_CurrentTrainSelected + 1);

		int current_t_coins = PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);

		//if enough coins 
		if (current_t_coins >= train_cost)
		{
			// Example: 20,000 coins and a cost of 15,000 leave 5,000. The train is unlocked before
			// the new total is saved, and the buy panel and the all-unlocked check run after both.
			current_t_coins -= train_cost;
			OnUnlockTrain (iTrainID);
			PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable, current_t_coins);
			SetCoinAndStarData ();

			//updating the buy button
			CheckWhetherTrainUnlocked (iTrainID);
			SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected + 1);

			CheckAllTrainsUnlocked ();
		}
		//not enough coins, then start a purchase.
		else
		{			
            // The purchase result is not handled in this method.
            Zenritro_IABManager.mee.BUY(8);
		}
	}



		
	/// <summary>
	/// Runs by Invoke after the fade; the target scene name is stored in GlobalVariables before
	/// LoadingScene is loaded.
	/// </summary>
	void OnBackButtonClick()
	{				
		GlobalVariables.sSceneToBeLoaded = "MenuSceneIT";
		SceneManager.LoadScene("LoadingScene");		
	}





	/// <summary>
	/// Showing plays the selection UI animations and, 0.75 seconds later, sets mMenuState to
	/// TrainSelection so clicks are accepted again; hiding only reverses the animations and leaves
	/// mMenuState as the caller set it.
	/// </summary>
	void trainSelectionUIVisibility(bool isVisible)
	{
		if (isVisible)
		{			
			_TrainSelectionUI.CallAllAnims ();			
			_state = eMENU_STATE.TrainSelection;
			Invoke ("ChnageState", 0.75f);			
		}
		else
		{
			_TrainSelectionUI.ReverseAll ();
		}		
	}	

	/// <summary>
	/// Rotation stays off until SetButtonvisibilityInStart turns it back on one second after its
	/// own run.
	/// </summary>
	void OnButtonClickForTrainChange()
	{
		mb_IsCameraRotationEnable = false;

		Invoke ("SetCameraToCurrentlySelectedTrain", 0);
	}


	/// <summary>
	/// Points the camera at the selected train's front-view position and engine target, then puts
	/// the neighbouring trains back at their start positions.
	/// </summary>
	void SetCameraToCurrentlySelectedTrain()
	{
		mb_IsCameraRotationEnable = false;
		print (GlobalVariables.i_CurrentTrainSelected + " --- : " + _selectionTrainScrs[ GlobalVariables.i_CurrentTrainSelected ]);
		_cameraScr.ChangeTrainCamera(_selectionTrainScrs[ GlobalVariables.i_CurrentTrainSelected ].TrainFrontViewCameraPos, _selectionTrainScrs[ GlobalVariables.i_CurrentTrainSelected ].TrainEngineTarget );
		ResetToOriginalPos ();
		print ("yes next train");
	}

	void ResetToOriginalPos()
	{
		// Middle indices reset both neighbours; index 0 has no left neighbour and the last index
		// has no right one, so each edge resets only one side. Example: with 25 trains, index 24
		// resets only index 23.
		if (GlobalVariables.i_CurrentTrainSelected > 0 && GlobalVariables.i_CurrentTrainSelected  < GlobalVariables.iTotalTrainsAvalaiable - 1)
		{
			_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected-1].ResetToOriginalPos ();
			_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected+1].ResetToOriginalPos ();
		}
		else if( GlobalVariables.i_CurrentTrainSelected == 0 )
		{
			_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected+1].ResetToOriginalPos ();
		}
		else if (GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable - 1)
		{
			_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected-1].ResetToOriginalPos ();
		}
	}

	/// <summary>
	/// Entry chain: turn the base to the selected train's angle, move the train to _centerPos over
	/// 3 seconds after a 0.25 second delay, then after 3 seconds parent it to the base, enable the
	/// base rotation and show the UI.
	/// </summary>
	void setRotatingBaseToProperEntryRotation()
	{		
		_CenterRotatingBase.localRotation = Quaternion.Euler(_CenterRotatingBase.localEulerAngles.x, _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].mf_AngleForTrain, _CenterRotatingBase.localEulerAngles.z);
		MoveTrainToCenterpart ();
	}

	void MoveTrainToCenterpart()
	{
		GameObject trainObject = _selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected].gameObject;

		iTween.MoveTo (trainObject, iTween.Hash ("position", _centerPos, "time", 3f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke ("SetParentAndStartRotation", 3);
	}

	void SetParentAndStartRotation()
	{
		_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].setParent(_CenterRotatingBase);
		_CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled =true;
		trainSelectionUIVisibility (true);
	}

	/// <summary>
	/// Exit chain, the reverse of the entry chain: stop the base rotation, turn the base to the
	/// leaving train's angle over 1 second, then unparent that train and move it back to its
	/// _startPos, and 3.1 seconds later start the entry chain for the newly selected train.
	/// </summary>
	void setRotationBaseToTrainProperExitAniamtion()
	{
		_CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled =false;
		// Reads the train that was centered before the last move, through previousTrainOffset, so it
		// must run before any further Next or Prev click changes the index.
		iTween.RotateTo( _CenterRotatingBase.gameObject, iTween.Hash("y", _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].mf_AngleForTrain , "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true ));

		Invoke ("MoveTrainToItsPosition", 1);
	}

	void MoveTrainToItsPosition()
	{
		_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].setParent(null);
		GameObject trainObject = _selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].gameObject;
		iTween.MoveTo (trainObject, iTween.Hash ("position", _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset]._startPos, "time", 3f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke ("setRotatingBaseToProperEntryRotation", 3.1f);
	}
	
	/// <summary>
	/// Steps back one train. At index 0 the index is kept at 0 and mMenuState goes back to
	/// TrainSelection, undoing the LevelSelection that OnButtonClick set, and nothing animates.
	/// </summary>
	void OnPrevClick()
	{
		GlobalVariables.i_CurrentTrainSelected-- ;
		if (GlobalVariables.i_CurrentTrainSelected < 0)
		{
			GlobalVariables.i_CurrentTrainSelected = 0;
			GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
			return;
		}
		// Example: Prev from index 3 to 2 sets +1, so 2 + 1 = 3 names the train just left.
		previousTrainOffset = 1;
		OnButtonClickForTrainChange ();

		trainSelectionUIVisibility (false);

		// The reveal runs 1.5 seconds later in SetButtonvisibilityInStart, after the hide
		// animation.
		Invoke ("SetButtonvisibilityInStart", 1.5f);
	}


	void OnNextClick()
	{
		GlobalVariables.i_CurrentTrainSelected++ ;
		// At the last train the index is clamped, nothing animates and the buttons respond again.
		// OnPrevClick does the same at index 0.
		if (GlobalVariables.i_CurrentTrainSelected >= GlobalVariables.iTotalTrainsAvalaiable)
		{
			GlobalVariables.i_CurrentTrainSelected = GlobalVariables.iTotalTrainsAvalaiable - 1;
			GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
			return;
		}
		previousTrainOffset = -1;

		trainSelectionUIVisibility (false);

		Invoke ("SetButtonvisibilityInStart", 1.5f);
		OnButtonClickForTrainChange ();
	}
	/// <summary>
	/// Shows and enables only the arrows that can move: at index 0 only Next, at the last index
	/// only Prev, elsewhere both. Each arrow's Image and its Button's interactable are set
	/// together.
	/// </summary>
	void SetVisibilityOfButtons()
	{
		if (GlobalVariables.i_CurrentTrainSelected == 0)
		{
			_NextButton.enabled = true;
			_PrevButton.enabled = false;
			_NextButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = true;
			_PrevButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
		}
		else if (GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable - 1)
		{			
			_NextButton.enabled = false;
			_PrevButton.enabled = true;
			_NextButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
			_PrevButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = true;
		}
		else
		{
			_NextButton.enabled = true;
			_PrevButton.enabled = true;
			_NextButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = true;
			_PrevButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = true;
		}
	}

	/// <summary>
	/// Re-asserts Animating before the level selection scene loads.
	/// </summary>
	void OnPlayClick()
	{
		mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
		SceneManager.LoadScene("LevelSelection");	
	}

	/// <summary>
	/// Stores the full count and a string of iTotalTrainsAvalaiable '1' characters, then refreshes
	/// the buy panel for the current train and runs the all-unlocked check, which also triggers the
	/// achievement check.
	/// </summary>
	public void UnlockAllTrains()
	{
		PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		string strText = string.Empty;
		for (int i = 0; i < GlobalVariables.iTotalTrainsAvalaiable; i++)
		{
			strText += "1";
		}
		PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, strText);
		CheckWhetherTrainUnlocked (GlobalVariables.i_CurrentTrainSelected + 1);
		SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected + 1);

		CheckAllTrainsUnlocked ();
	}

	/// <summary>
	/// Keeps the two stored forms in step: a string of 25 '1' characters sets the count to the
	/// maximum, and a maximum count rewrites the string to 25 '1's. The achievement check runs
	/// either way.
	/// </summary>
	void CheckAllTrainsUnlocked()
	{

		if (PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString) == "1111111111111111111111111")
		{
			PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		}

		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable)
		{
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, "1111111111111111111111111");
		}
		CheckForAchievements ();
	}

	/// <summary>
	/// Reads character trainID - 1 of the unlock string, writing the default string first if none
	/// exists. Example: with "1010…", ID 3 reads '1' and returns true, ID 2 reads '0' and returns
	/// false. trainID must lie between 1 and the string's length.
	/// </summary>
	public bool CheckWhetherTrainUnlocked(int trainID)
	{
		if (!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
		{
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString,"1000000000000000000000000");
		}
		bool isUnlocked = false;
		string strText = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
		if (strText.Substring (trainID - 1, 1) == "1")
		{
			isUnlocked = true;
		}
		return isUnlocked;
	}

	/// <summary>
	/// Sets character trainID - 1 to '1' and raises the stored count by one, capped at
	/// iTotalTrainsAvalaiable; an ID that is already '1' changes nothing, so the count only rises
	/// on a new unlock. Example: "1000…" with ID 3 becomes "1010…".
	/// </summary>
	public void OnUnlockTrain(int trainID)
	{
		if (!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
		{
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString,"1000000000000000000000000");
		}
		string strText = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
		if (strText.Substring (trainID - 1, 1) == "1")
		{
			return;
		}
		else
		{
			string strUpdatedText = string.Empty;
			for (int i = 0; i < strText.Length; i++)
			{
				if (i == trainID - 1)
				{
					strUpdatedText += "1";
				}
				else
				{
					strUpdatedText += strText [i];
				}
			}		
			strText = strUpdatedText;
			int iTotalUnlockedTrains = PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked);
			iTotalUnlockedTrains++;
			if (iTotalUnlockedTrains > GlobalVariables.iTotalTrainsAvalaiable)
			{
				iTotalUnlockedTrains = GlobalVariables.iTotalTrainsAvalaiable;
			}

			Debug.Log (strText);
			PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, iTotalUnlockedTrains);
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, strText);
			// Refreshes the panel for the current selection, which a share may have left for
			// another train before its unlock.
			SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected + 1);			
		}
	}

	/// <summary>
	/// Scheduled once, when the panel first shows train 2 as unlocked; Sharepop makes OnButtonClick
	/// handle only closeShare until the pop-up closes.
	/// </summary>
	void openpopup()
	{
		_sharepop.gameObject.SetActive (true);
		GlobalVariables.mMenuState = eMENU_STATE.Sharepop;
	}
	/// <summary>
	/// Refreshes everything tied to one train ID: Play or Buy controls, price text, name, power
	/// type, gauge and output texts, and the unlock-all button. Unlocked shows Play; locked train 3
	/// hides both Play and Buy and shows _fconnect_btn in place of the reward button; any other
	/// locked train shows Buy with its price.
	/// </summary>
	void SetVisibilityOfBuyButton(int trainID)
	{
		// Marker for the one-time share pop-up: it starts at its initial value and becomes "DONE"
		// once the pop-up is scheduled, so the pop-up appears at most once.
		if (!PlayerPrefs.HasKey (GlobalVariables.popupRaised)) {
			PlayerPrefs.SetString (GlobalVariables.popupRaised,"qwe");

		}

		_fconnect_btn.SetActive(false);
		freeCash_btn.SetActive (true);

		if (CheckWhetherTrainUnlocked (trainID))
		{
			_gBuyButton.enabled = false;
			_gBuyText.enabled = false;
			_gPlayButton.enabled = true;
			_gPriceTag.enabled = false;
			_gPlayButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = true;
			_gBuyButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
			_tTrainCost.text = string.Empty;

			if (trainID == 2 && PlayerPrefs.GetString (GlobalVariables.popupRaised) == "qwe")
			{
				Invoke ("openpopup", 1);
				PlayerPrefs.SetString (GlobalVariables.popupRaised, "DONE");
			}
			else if (PlayerPrefs.GetString (GlobalVariables.popupRaised) == "DONE")
			{
				Debug.Log ("aaa----");
				_sharepop.gameObject.SetActive (false);
			}
		}
		else if (trainID == 3)
		{
			_gBuyButton.enabled = false;
			_gBuyText.enabled = false;
			_gPriceTag.enabled = false;
			_gPlayButton.enabled = false;
			_gPlayButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
			_gBuyButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
			_fconnect_btn.SetActive (true);
			freeCash_btn.SetActive (false);
			_tTrainCost.text = string.Empty;
			string strText = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
			Debug.Log (strText);
		}
		else
		{
			_gBuyButton.enabled = true;
			_gBuyText.enabled = true;
			_gPriceTag.enabled = true;
			_gPlayButton.enabled = false;
			_gPlayButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
			_gBuyButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = true;

			string strCost = string.Empty;
			// Display text only; OnBuyTrainClick charges the value from getTrainCost. ID 1 gets an
			// empty label.
			switch (trainID)
			{
			case 1:
				strCost = string.Empty;
				break;
			case 2:
				strCost = "5,000";
				break;
			case 3:
				strCost = "10,000";
				break;
			case 4:
				strCost = "15,000";
				break;
			case 5:
				strCost = "20,000";
				break;
			case 6:
				strCost = "30,000";
				break;
			case 7:
				strCost = "45,000";
				break;
			case 8:
				strCost = "60,000";
				break;
			case 9:
				strCost = "1,00,000";
				break;
			case 10:
				strCost = "1,50,000";
				break;
			case 11:
				strCost = "1,75,000";
				break;
			case 12:
				strCost = "2,00,000";
				break;
			case 13:
				strCost = "2,50,000";
				break;
			case 14:
				strCost = "2,75,000";
				break;
			case 15:
				strCost = "3,00,000";
				break;
			case 16:
				strCost = "3,50,000";
				break;
			case 17:
				strCost = "4,00,000";
				break;
			case 18:
				strCost = "4,50,000";
				break;
			case 19:
				strCost = "5,00,000";
				break;
			case 20:
				strCost = "5,50,000";
				break;
			case 21:
				strCost = "6,00,000";
				break;
			case 22:
				strCost = "6,50,000";
				break;
			case 23:
				strCost = "7,00,000";
				break;
			case 24:
				strCost = "8,50,000";
				break;
			case 25:
				strCost = "10,00,000";
				break;
			}
			_tTrainCost.text = string.Empty + strCost;
		}

		Debug.Log ("train id " + trainID);
		// Read with trainID - 1, so ID 1 takes the first entry of each array; "KW" is appended to
		// the output text.
		Train_name_txt.text = string.Empty + Train_names [trainID - 1];
		Train_pType_txt.text = string.Empty + Train_ptype [trainID - 1];
		Train_Guage_txt.text = string.Empty + Train_Guage [trainID - 1];
		Train_pOut_txt.text = string.Empty + Train_pOut [trainID - 1] + "KW";

		// Once the count reaches the total, the unlock-all button is disabled; nothing here
		// enables it again.
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable)
		{
			_gUnlockAllTrainButton.enabled = false;
			_gUnlockAllTrainButton.gameObject.GetComponent< UnityEngine.UI.Button >().interactable = false;
		}
	}
	/// <summary>
	/// Maps a one-based train ID to a coin cost field in GlobalVariables; IDs 11 to 25 map back
	/// onto the ten cost fields, for example ID 13 gives iTrain3Cost and ID 21 gives iTrain6Cost.
	/// Any other ID returns 0.
	/// </summary>
	int getTrainCost(int trainID)
	{
		int val = 0;

		switch (trainID)
		{
		case 1:
			{
				val = GlobalVariables.iTrain1Cost;
				break;
			}
		case 2:
			{				
				val = GlobalVariables.iTrain2Cost;
				break;
			}
		case 3:
			{				
				val = GlobalVariables.iTrain3Cost;
				break;
			}
		case 4:
			{				
				val = GlobalVariables.iTrain4Cost;
				break;
			}
		case 5:
			{				
				val = GlobalVariables.iTrain5Cost;
				break;
			}
		case 6:
			{				
				val = GlobalVariables.iTrain6Cost;
				break;
			}
		case 7:
			{				
				val = GlobalVariables.iTrain7Cost;
				break;
			}
		case 8:
			{				
				val = GlobalVariables.iTrain8Cost;
				break;
			}
		case 9:
			{				
				val = GlobalVariables.iTrain9Cost;
				break;
			}
		case 10:
			{				
				val = GlobalVariables.iTrain10Cost;
				break;
			}
		case 11:
			{				
				val = GlobalVariables.iTrain1Cost;
				break;
			}
		case 12:
			{				
				val = GlobalVariables.iTrain2Cost;
				break;
			}
		case 13:
			{				
				val = GlobalVariables.iTrain3Cost;
				break;
			}
		case 14:
			{				
				val = GlobalVariables.iTrain4Cost;
				break;
			}
		case 15:
			{				
				val = GlobalVariables.iTrain5Cost;
				break;
			}
		case 16:
			{				
				val = GlobalVariables.iTrain6Cost;
				break;
			}
		case 17:
			{				
				val = GlobalVariables.iTrain7Cost;
				break;
			}
		case 18:
			{				
				val = GlobalVariables.iTrain8Cost;
				break;
			}
		case 19:
			{				
				val = GlobalVariables.iTrain9Cost;
				break;
			}
		case 20:
			{				
				val = GlobalVariables.iTrain10Cost;
				break;
			}
		case 21:
			{				
				val = GlobalVariables.iTrain6Cost;
				break;
			}
		case 22:
			{				
				val = GlobalVariables.iTrain7Cost;
				break;
			}
		case 23:
			{				
				val = GlobalVariables.iTrain8Cost;
				break;
			}
		case 24:
			{				
				val = GlobalVariables.iTrain9Cost;
				break;
			}
		case 25:
			{				
				val = GlobalVariables.iTrain10Cost;
				break;
			}
		}
		return val;
	}
	#endregion

	#region ShopOpenClose

	/// <summary>
	/// Opens the shop: swaps pages, refreshes the shop buttons when the ShopCanvas component is
	/// found, resets the scroll, hides the selection UI, and 0.5 seconds later plays the shop
	/// animations, with Store set one second after that.
	/// </summary>
	void OnShopClick()
	{		
		DisablePages (false,true);
        ButtonVisibilityForShopAndChangeText buttonVisibility = GameObject.Find("ShopCanvas").GetComponent<ButtonVisibilityForShopAndChangeText>();
        if (buttonVisibility)
        {
            buttonVisibility.CheckButtonVisibility();
        }
        // x = 254 is the same position PrevStore scrolls to, so Prev is hidden and Next shown to
        // match.
        _scrollContent.anchoredPosition = new Vector2 (254, _scrollContent.anchoredPosition.y);
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll ();
		Invoke ("SetShopSelectionAfterDelay", 0.5f);
		prev_btn.SetActive (false);
		Next_btn.SetActive (true);
	}

	void SetShopSelectionAfterDelay()
	{
		_ShopPage.CallAllAnims();
		_state = eMENU_STATE.Store;
		Invoke ("ChnageState", 1);
	}

	/// <summary>
	/// The only place _state reaches mMenuState; each caller sets _state before scheduling this.
	/// </summary>
	void ChnageState()
	{
		GlobalVariables.mMenuState = _state;
	}

	/// <summary>
	/// Input is locked, the shop animations reverse, and after 0.75 seconds the page swap and the
	/// selection UI animation both run, with TrainSelection restored one second later.
	/// </summary>
	void OnShopclose()
	{
		Invoke ("DisableIt", 0.75f);
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_ShopPage.ReverseAll ();
		Invoke ("SetTrainSelectionAfterDelay", 0.75f);
	}

	void DisableIt()
	{
		DisablePages (true,false);
	}

	void SetTrainSelectionAfterDelay()
	{
		_state = eMENU_STATE.TrainSelection;
		_TrainSelectionUI.CallAllAnims ();
		Invoke  ("ChnageState", 1);
	}

	#endregion


	#region UnlockTrains

	/// <summary>
	/// Every path shows the selection UI first; when trains are still locked and unlockCount has
	/// reached 5, the count resets and the unlock pop-up follows, which reverses that UI again.
	/// </summary>
	void CheckForUnlockPopUp()
	{		
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable) {
			trainSelectionUIVisibility (true);
		} else {							
			trainSelectionUIVisibility (true);

			if (unlockCount == 5) {
				unlockCount = 0;
				ShowUnlockTrainPopUP ();
			} else {
				trainSelectionUIVisibility (true);
			}
		}
	}

	/// <summary>
	/// Hides the selection UI and 0.1 seconds later activates the pop-up, with UnlockTrainsPopUp
	/// becoming the menu state one second after that.
	/// </summary>
	void ShowUnlockTrainPopUP()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll();
		Invoke ("callTrainUnlockAfterDelay", 0.1f);
	}

	void callTrainUnlockAfterDelay()
	{
		_state = eMENU_STATE.UnlockTrainsPopUp;
		_UnlockPopUp.gameObject.SetActive (true);
		Invoke ("ChnageState", 1);
	}

	/// <summary>
	/// Hides the pop-up at once and brings the selection UI back after 0.2 seconds, with
	/// TrainSelection restored one second later.
	/// </summary>
	public void CloseUnlockTrainPopUp()
	{			
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_UnlockPopUp.gameObject.SetActive (false);
		Invoke ("SetTrainSelectionAfterDelay", 0.2f);
	}

	public void ShareToUnlockTrain()
	{
		// UnlockIt runs 2s from now and unlocks the train shared for, even if the selection changes.
		iSharedTrainID = GlobalVariables.i_CurrentTrainSelected + 1;
		Invoke ("UnlockIt", 2);
	}

	void UnlockIt()
	{
		OnUnlockTrain (iSharedTrainID);
	}

	#endregion

	/// <summary>
	/// Static check that reads only PlayerPrefs: true only when at least 15 levels are unlocked and
	/// the stored unlock string is 25 '1' characters.
	/// </summary>
	public static bool IsAllUnlocked()
	{
		bool Isunlocked = false;
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalUnlockedLevels) >= 15 && PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString) == "1111111111111111111111111")
			Isunlocked = true;
		
		return Isunlocked;
	}
	#region BUTTON VISIBILITY

	void HandleButtonsActiveStatus()
	{
	}

	#endregion
}
