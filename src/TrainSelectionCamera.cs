using UnityEngine;

public class TrainSelectionCamera : MonoBehaviour
{
	// Full-screen panel shown while the next scene loads.
	public GameObject _fadePanel;

	public void ChangeTrainCamera(Transform _viewPoint, Transform _target)
	{
		transform.position = _viewPoint.position;
		transform.LookAt (_target);
	}

	public void FadeToLoading()
	{
		_fadePanel.SetActive (true);
	}
}
