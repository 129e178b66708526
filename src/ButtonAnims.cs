using UnityEngine;

// Brings its panel in and takes it out again.
public class ButtonAnims : MonoBehaviour
{
	public void CallAllAnims()
	{
		gameObject.SetActive (true);
	}

	public void ReverseAll()
	{
		gameObject.SetActive (false);
	}
}
