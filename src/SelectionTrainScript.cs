/*
 * One selection train that records its world position in Awake, so ResetToOriginalPos can detach
 * it from any parent and put it back there.
 */
using UnityEngine;

// One train of the train-selection scene.
public class SelectionTrainScript : MonoBehaviour
{
	public Transform TrainFrontViewCameraPos;
	public Transform TrainEngineTarget;
	public float mf_AngleForTrain;
	public Vector3 _startPos;

	void Awake()
	{
		_startPos = transform.position;
	}

	public void ResetToOriginalPos()
	{
		setParent (null);
		transform.position = _startPos;
	}

	public void setParent(Transform _parent)
	{
		transform.parent = _parent;
	}
}
