/// <summary>
/// The values held by GlobalVariables.mCurrentScene, which starts at None.
/// </summary>
public enum eCURRENT_SCENE
{
	None,
	TrainSelection
}
