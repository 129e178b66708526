// Which buttons of the train-selection page answer.
public enum eMENU_STATE
{
	None,
	TrainSelection,
	LevelSelection,
	Store,
	Sharepop,
	UnlockTrainsPopUp
}
