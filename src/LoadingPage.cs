/*
 * Shows a loading screen that waits two seconds, then loads the scene named in
 * GlobalVariables.sSceneToBeLoaded in the background while a fill image tracks its progress. Start
 * resets the bar, schedules LoadNextScene and picks a fact to show. LoadNextScene starts the
 * loadLEvelTest coroutine, which sets _async. Update then copies the load progress into the fill
 * image each frame. The static counters belong to the class rather than the instance, so they keep
 * their values across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class LoadingPage : MonoBehaviour
{
    /// <summary>
    /// Null until the coroutine starts a load, and it stays null if no scene name is set.
    /// </summary>
    AsyncOperation _async;
    /// <summary>
    /// Update drives the progress bar only while this is false.
    /// </summary>
    bool ChangeScene;
    private float timerVal;
    [SerializeField]
    private GUIProgressBar _ProgressBar;
    [SerializeField]
    private Image _ProgressBarSlider;
    [SerializeField]
    private bool IsRestMenuAnimation;

    public Text Fact_text;
    /// <summary>
    /// Counts loading-screen visits; its parity decides whether the fact panel is shown, e.g. visit
    /// 0 hides it and visit 1 shows it.
    /// </summary>
    public static int factShowingtime;
    public string[] Facts = new string[]
    {
                                "It is possible to travel from Portugal to Vietnam solely by train. At 17,000 km, this is the longest train journey in the world",
                                "In parts of Cambodia people have made their own trains out of bamboo after regular services stopped running.",
                                 "The longest train station in England is little over 600 meters long. That’s as large as 6 football fields.",
                                 "Current speed record for trains is held by French TGV bullet train. He reached the speed of 584km per hour and then braked for 16 kilometers before it managed to stop.",
                                 "The railroads also gave us standardized time zones.",
                                 "Today’s bullet trains can top 300 mph.",
                                "Ore trains in Sweden traveling down to the coast generate five times the amount of electricity they use, powering nearby towns and the return trip for other trains.",
                                "America’s first steam locomotive lost a race to a horse.",
                                "Hogwarts Express Train used in the Harry Potter movies is an actually train that runs even today in Scotland.",
                                "In Moscow, stray dogs have learned to commute from the suburbs to the city. They reach the city, scavenge for food, then catch the train home in the evening.",
                                "Most train horns are based on musical chords.",
                                "There is a device known as a derailer. It is used to intentionally derail trains that enter into unauthorized areas.",
                                "In 1869, Chinese and Irish laborers working on the Central Pacific Railway managed to lay down 10 miles of tracks in just one day. This accomplishment has not been matched even in modern times."
    };
    public static int FactNum = 0;
    float targeTimer = 1;

    void Awake()
    {
        // The tweened object is kept in no field, so nothing here moves it again or destroys it.
        GameObject TempObj = new GameObject();
        iTween.MoveTo(TempObj, iTween.Hash("x", 10, "time", 1f));
    }
    // Use this for initialization

    void Start()
    {
        ChangeScene = false;
        timerVal = 0;
        // The method is found by its name string, so renaming LoadNextScene would stop it from
        // running without a compile error.
        Invoke("LoadNextScene", 2f);
        _ProgressBarSlider.fillAmount = 0;
        // The "ISFromLoadingPage" preference is reset to 0 only when this flag is ticked in the
        // Inspector.
        if (IsRestMenuAnimation)
            PlayerPrefs.SetInt("ISFromLoadingPage", 0);

        if (FactNum >= Facts.Length)
            FactNum = 0;

        // The integer overload of Random.Range excludes its upper bound, so the index always falls
        // between 0 and Facts.Length - 1.
        Fact_text.text = Facts[UnityEngine.Random.Range(0, Facts.Length)];

        FactNum++;

        if (factShowingtime % 2 == 0)
            Fact_text.gameObject.transform.parent.gameObject.SetActive(false);
        else
            Fact_text.gameObject.transform.parent.gameObject.SetActive(true);
        factShowingtime++;
    }

    void LoadNextScene()
    {
        StartCoroutine(loadLEvelTest());
    }

    IEnumerator loadLEvelTest()
    {
        // With an empty name the coroutine stops, no load starts and the bar stays at 0.
        if (GlobalVariables.sSceneToBeLoaded == string.Empty)
        {

            yield break;

        }
        Debug.Log("load scene : " + GlobalVariables.sSceneToBeLoaded);
        _async = SceneManager.LoadSceneAsync(GlobalVariables.sSceneToBeLoaded);
        // The new scene replaces this one as soon as loading finishes.
        _async.allowSceneActivation = true;

        yield return _async;
    }
    void Update()
    {

        if (!ChangeScene)
        {
            // Load progress is a 0 to 1 fraction, so it maps directly onto fillAmount.
            if(_async != null)
            _ProgressBarSlider.fillAmount = _async.progress;
        }
    }
}
