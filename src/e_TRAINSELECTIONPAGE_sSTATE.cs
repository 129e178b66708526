/// <summary>
/// Three states for the train-selection page: None, ButtonEnabled and Animating.
/// </summary>
public enum e_TRAINSELECTIONPAGE_sSTATE
{
	None,
	ButtonEnabled,
	Animating
}
