/// <summary>
/// The ads state argument of OnExternalCallFromGame, whose only member is None.
/// </summary>
public enum eADS_STATE
{
	None
}
