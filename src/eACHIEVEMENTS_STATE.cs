/// <summary>
/// The achievement state argument of OnExternalCallFromGame, whose only member is None.
/// </summary>
public enum eACHIEVEMENTS_STATE
{
	None
}
