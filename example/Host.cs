// The start's Unity part: makes the objects that earlier scenes own, builds a scene when it loads
// (as the scene files would, with every serialized field filled before Start), delivers clicks as
// Unity's buttons would and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	// What the train-selection scene holds, kept so that clicks and the status can reach it.
	public static TrainSelectionHandler handler;
	/// <summary>
	/// Every train-selection build reassigns these fields. Click and Status read them only while
	/// TrainSelection is the active scene, because after a switch they point to dropped objects.
	/// </summary>
	public static TrainSelectionCamera cameraScr;
	/// <summary>
	/// Holds one entry for each of GlobalVariables.iTotalTrainsAvalaiable at build time, which is
	/// 25 with the default value.
	/// </summary>
	public static SelectionTrainScript[] trains;
	/// <summary>
	/// These panels are shown and hidden by activating their own GameObject, and Status reports
	/// each one up or down.
	/// </summary>
	public static ButtonAnims trainUI, sharePop, unlockPopUp;
	public static Text nameText, typeText, gaugeText, outputText, costText, coinText, starText, freeCashText;
	/// <summary>
	/// These are the Images that MakeButton returns. Each has a Button beside it, whose
	/// interactable flag OnOff reads.
	/// </summary>
	public static Image playButton, priceTag, nextButton, prevButton;
	/// <summary>
	/// shareButton is the fconnect button's object, and Status reports it shown or hidden through
	/// activeInHierarchy.
	/// </summary>
	public static GameObject shopCanvas, shareButton;
	/// <summary>
	/// This is the shop's scrolling content, whose anchored x Status prints.
	/// </summary>
	public static RectTransform content;
	/// <summary>
	/// The same Button objects also go to ButtonVisibilityForShopAndChangeText, which activates
	/// each one from PlayerPrefs.
	/// </summary>
	public static Button unlockTrainsBtn, unlockLevelsBtn, unlockAllBtn;
	// What the loading scene holds.
	public static Image progressBar;
	/// <summary>
	/// Status finds the fact panel as this text's parent, so the text must stay a direct child of
	/// FactPanel.
	/// </summary>
	public static Text factText;

	// The buttons that Unity would not let a click through while hidden or not interactable.
	static Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Creates the objects that outlive scenes, registers Build as Engine.SceneBuilder, then loads
	/// TrainSelection. The builder must be set first, because outside a frame the scene switches,
	/// and Build runs, inside LoadScene itself.
	/// </summary>
	public static void Boot()
	{
		GameObject sound = new GameObject ("SoundController");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundController> ();
		new GameObject ("AchievementsHandler").AddComponent<AchievementsHandler> ();
		new GameObject ("ExternalInterfaceHandler").AddComponent<ExternalInterfaceHandler> ();
		Engine.SceneBuilder = Build;
		SceneManager.LoadScene ("TrainSelection");
	}

	/// <summary>
	/// The engine calls this after the previous scene's objects are dropped. Any other name builds
	/// nothing, which leaves only the objects kept across loads.
	/// </summary>
	static void Build(string sceneName)
	{
		if (sceneName == "TrainSelection")
			BuildTrainSelection ();
		else if (sceneName == "LoadingScene")
			BuildLoadingScene ();
	}

	/// <summary>
	/// Builds a LoadingPage with a progress bar Image and a fact text, and fills its fields by
	/// reflection.
	/// </summary>
	static void BuildLoadingScene()
	{
		// The root is made inactive, so LoadingPage's Awake and OnEnable wait for the SetActive at
		// the end, when every field is filled. Start follows in the next frame of Engine.Advance.
		GameObject root = Make ("LoadingPage", null, false);
		LoadingPage loadingPage = root.AddComponent<LoadingPage> ();
		// The bar and FactPanel are active roots, so their components wake as soon as they are
		// added.
		GameObject bar = Make ("ProgressBar", null);
		progressBar = bar.AddComponent<Image> ();
		factText = MakeText ("Fact_text", Make ("FactPanel", null));
		loadingPage.Fact_text = factText;
		// _ProgressBarSlider gets the same Image that Status reads as progressBar, so the reported
		// fillAmount is the one the page was given.
		Fill (loadingPage, "_ProgressBar", bar.AddComponent<GUIProgressBar> (), "_ProgressBarSlider", progressBar, "IsRestMenuAnimation", true);
		root.SetActive (true);
	}

	/// <summary>
	/// Clearing the registry first means only this build's buttons gate clicks.
	/// </summary>
	static void BuildTrainSelection()
	{
		buttons.Clear ();
		// The root is inactive like the loading root, so TrainSelectionHandler wakes only at the
		// final SetActive, after Fill.
		GameObject root = Make ("TrainSelectionHandler", null, false);
		handler = root.AddComponent<TrainSelectionHandler> ();

		// FadePanel starts inactive, and TrainSelectionCamera.FadeToLoading activates it.
		cameraScr = Make ("Main Camera", null).AddComponent<TrainSelectionCamera> ();
		cameraScr._fadePanel = Make ("FadePanel", null, false);
		trains = new SelectionTrainScript[GlobalVariables.iTotalTrainsAvalaiable];
		for (int i = 0; i < trains.Length; i++)
		{
			// Trains are spaced 30 units apart along x, so Train3 stands at x 60.
			GameObject train = Make ("Train" + (i + 1), null);
			train.transform.position = new Vector3 (i * 30, 0, 0);
			// Awake runs here because the train is active, so _startPos records the x that was
			// just set.
			trains[i] = train.AddComponent<SelectionTrainScript> ();
			trains[i].TrainFrontViewCameraPos = Make ("FrontView", train).transform;
			trains[i].TrainFrontViewCameraPos.localPosition = new Vector3 (0, 3, 15);
			trains[i].TrainEngineTarget = Make ("Engine", train).transform;
			trains[i].TrainEngineTarget.localPosition = new Vector3 (0, 1, 5);
			// Spreads the angles evenly: with 25 trains, index 1 gets 360 / 25 = 14.4 degrees.
			trains[i].mf_AngleForTrain = i * 360f / trains.Length;
		}
		GameObject rotatingBase = Make ("CenterRotatingBase", null);
		// The base starts disabled, so it gets no Update until something enables it.
		rotatingBase.AddComponent<CenterBaseRotation> ().enabled = false;

		// The train page: its panel of buttons comes in once Start has set it up.
		GameObject trainPage = Make ("TrainSelectionPage", null);
		// While this panel is inactive, every button under it fails the activeInHierarchy test in
		// Click.
		trainUI = Make ("TrainSelectionUI", trainPage, false).AddComponent<ButtonAnims> ();
		GameObject panel = trainUI.gameObject;
		nextButton = MakeButton ("Next", panel);
		prevButton = MakeButton ("Prev", panel);
		playButton = MakeButton ("Play", panel);
		// Buy and the unlock button stay local, and the handler reaches them only through the
		// fields Fill sets below.
		Image buyButton = MakeButton ("Buy", panel);
		priceTag = Make ("PriceTag", panel).AddComponent<Image> ();
		// freeCash sits inside this holder, so deactivating the holder hides the button and its
		// text.
		GameObject freeCashSlot = Make ("freeCash_btn", panel);
		freeCashText = MakeText ("FreeCashText", MakeButton ("freeCash", freeCashSlot).gameObject);
		shareButton = MakeButton ("fconnect", panel).gameObject;
		nameText = MakeText ("TrainName", panel);
		typeText = MakeText ("PowerType", panel);
		gaugeText = MakeText ("Gauge", panel);
		outputText = MakeText ("Output", panel);
		costText = MakeText ("TrainCost", panel);
		coinText = MakeText ("Coins", panel);
		starText = MakeText ("Stars", panel);

		// Both popups are inactive roots, so buttons inside them, such as UnlockAllTrains, refuse
		// clicks until the popup is activated.
		sharePop = Make ("SharePopUp", null, false).AddComponent<ButtonAnims> ();
		unlockPopUp = Make ("UnlockPopUp", null, false).AddComponent<ButtonAnims> ();
		Image unlockAllButton = MakeButton ("UnlockAllTrains", unlockPopUp.gameObject);

		// The shop page, found by its name ShopCanvas; its content scrolls between two pages.
		shopCanvas = Make ("ShopCanvas", null);
		ButtonAnims shopPage = Make ("ShopPage", shopCanvas).AddComponent<ButtonAnims> ();
		// Passing RectTransform gives the object a RectTransform, which the cast on the next line
		// needs.
		GameObject contentViewer = Make ("contentViewer", shopPage.gameObject, true, typeof(RectTransform));
		content = (RectTransform)contentViewer.transform;
		// The content starts at x 254, and Status prints this x so the scroll position can be
		// seen.
		content.anchoredPosition = new Vector2 (254, 0);
		unlockTrainsBtn = MakeButton ("UnlockTrains", contentViewer).GetComponent<Button> ();
		unlockLevelsBtn = MakeButton ("UnlockLevels", contentViewer).GetComponent<Button> ();
		unlockAllBtn = MakeButton ("UnlockAll", contentViewer).GetComponent<Button> ();
		Button noAdsBtn = MakeButton ("NoAds", contentViewer).GetComponent<Button> ();
		// The component gets the same three Button objects that the handler's fields receive.
		ButtonVisibilityForShopAndChangeText shopVisibility = shopCanvas.AddComponent<ButtonVisibilityForShopAndChangeText> ();
		shopVisibility.unlockTrainsBtn = unlockTrainsBtn;
		shopVisibility.unlockLevelsBtn = unlockLevelsBtn;
		shopVisibility.unlockAllBtn = unlockAllBtn;

		// Each name must match a field of TrainSelectionHandler, public or private, or GetField
		// returns null and SetValue throws. CenterPos, ShareText and the store arrows exist only
		// through these fields.
		Fill (handler,
			"_cameraScr", cameraScr,
			"_selectionTrainScrs", trains,
			"_TrainSelectionUI", trainUI,
			"_ShopPage", shopPage,
			"_sharepop", sharePop,
			"_UnlockPopUp", unlockPopUp,
			"_NextButton", nextButton,
			"_PrevButton", prevButton,
			"_centerPos", Make ("CenterPos", null).transform,
			"_CenterRotatingBase", rotatingBase.transform,
			"Train_name_txt", nameText,
			"Train_pType_txt", typeText,
			"Train_Guage_txt", gaugeText,
			"Train_pOut_txt", outputText,
			"sharePop_txt", MakeText ("ShareText", sharePop.gameObject),
			"_trainselectionpage", trainPage,
			"_Shoppage", shopCanvas,
			"FreeCashText", freeCashText,
			"_gPlayButton", playButton,
			"_gBuyButton", buyButton,
			"_gBuyText", MakeText ("BuyText", buyButton.gameObject),
			"_gPriceTag", priceTag,
			"_tTrainCost", costText,
			"_tAvaliableCoinCount", coinText,
			"_tAvaliableStarCount", starText,
			"_fconnect_btn", shareButton,
			"freeCash_btn", freeCashSlot,
			"contentViewer", contentViewer,
			"prev_btn", MakeButton ("PrevStore", shopPage.gameObject).gameObject,
			"Next_btn", MakeButton ("NextStore", shopPage.gameObject).gameObject,
			"_gUnlockAllTrainButton", unlockAllButton,
			"_scrollContent", content,
			"_AllTrainsText", MakeText ("AllTrainsText", unlockPopUp.gameObject),
			"unlockLevelsBtn", unlockLevelsBtn,
			"unlockTrainsBtn", unlockTrainsBtn,
			"unlockAllBtn", unlockAllBtn,
			"noAdsBtn", noAdsBtn);
		// Activating the root wakes the handler with every field in place. Its Start runs in the
		// next Engine.Advance, which Program calls with zero right after loading.
		root.SetActive (true);
	}

	// A click from the player: it arrives only where Unity's button would let it through.
	public static bool Click(string buttonName)
	{
		// Outside TrainSelection no click arrives, and Program prints that.
		if (Engine.ActiveScene != "TrainSelection")
			return false;
		GameObject button;
		// A name that MakeButton never registered passes straight through. A registered button
		// must be active in the hierarchy, have its Image enabled and have its Button
		// interactable, so Prev with its Image disabled is refused.
		if (buttons.TryGetValue (buttonName, out button) && !(button.activeInHierarchy && button.GetComponent<Image> ().enabled && button.GetComponent<Button> ().interactable))
			return false;
		// The share button calls its own handler method, and every other name goes to
		// OnButtonClick.
		if (buttonName == "fconnect")
			handler.ShareToUnlockTrain ();
		else
			handler.OnButtonClick (buttonName);
		return true;
	}

	public static string Status()
	{
		// The train line shows Play when the play Image is enabled, else the price when the price
		// tag is enabled, else no price.
		string status = "scene " + Engine.ActiveScene;
		if (Engine.ActiveScene == "TrainSelection")
		{
			// The selected index is shown plus one, so index 0 reads as train 1.
			status += " | menu " + GlobalVariables.mMenuState
				+ "\ntrain " + (GlobalVariables.i_CurrentTrainSelected + 1) + ": " + nameText.text + " | " + typeText.text + " | " + gaugeText.text + " | " + outputText.text
				+ " | " + (playButton.enabled ? "Play" : priceTag.enabled ? "price " + costText.text : "no price")
				+ " | Prev " + OnOff (prevButton) + " | Next " + OnOff (nextButton)
				+ "\ncoins " + coinText.text + " | stars " + starText.text
				+ "\ntrain UI " + Up (trainUI.gameObject) + " | shop " + Up (shopCanvas) + ", page at x " + content.anchoredPosition.x
				+ " | unlock popup " + Up (unlockPopUp.gameObject) + " | share popup " + Up (sharePop.gameObject)
				+ "\nfree cash \"" + freeCashText.text + "\" " + (freeCashText.gameObject.activeInHierarchy ? "shown" : "hidden")
				+ " | share button " + (shareButton.activeInHierarchy ? "shown" : "hidden");
		}
		else if (Engine.ActiveScene == "LoadingScene")
			status += "\nfact panel " + Up (factText.transform.parent.gameObject) + ": " + factText.text + "\nbar " + progressBar.fillAmount;
		return status;
	}

	/// <summary>
	/// Reads the Button that MakeButton always adds beside the Image.
	/// </summary>
	static string OnOff(Image button)
	{
		return button.enabled && button.GetComponent<Button> ().interactable ? "on" : "off";
	}

	/// <summary>
	/// Uses activeSelf, so a panel reports up even while its parent is inactive.
	/// </summary>
	static string Up(GameObject panel)
	{
		return panel.activeSelf ? "up" : "down";
	}

	static GameObject Make(string objectName, GameObject parent, bool active = true, params Type[] types)
	{
		GameObject obj = new GameObject (objectName, types);
		// The parent setter keeps the new object's world position at the origin, so a child of
		// Train3 starts at local x -60. Callers set localPosition afterwards when it matters.
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// Registers the object under its name so Click can gate it. A later button with the same name
	/// replaces the earlier one.
	/// </summary>
	static Image MakeButton(string buttonName, GameObject parent)
	{
		GameObject obj = Make (buttonName, parent);
		obj.AddComponent<Button> ();
		buttons[buttonName] = obj;
		return obj.AddComponent<Image> ();
	}

	static Text MakeText(string textName, GameObject parent)
	{
		return Make (textName, parent).AddComponent<Text> ();
	}

	// Fills serialized fields, private ones too, as a scene file does: name, value, name, value...
	static void Fill(object target, params object[] fieldsAndValues)
	{
		// Reads the array in pairs, so it must hold a name followed by a value each time. Fields
		// are looked up on the target's runtime type, private instance fields included.
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
			target.GetType ().GetField ((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, fieldsAndValues[i + 1]);
	}
}
