using UnityEngine;

// Lives across scenes; the click sound plays through the AudioSource beside it.
public class SoundController : MonoBehaviour
{
	public static SoundController Instance = null;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void OnButtonClick()
	{
		GetComponent<AudioSource> ().Play ();
	}
}
