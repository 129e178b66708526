// What the game asks of ExternalInterfaceHandler.
public enum eBUTTON_CALL_STATE
{
	None,
	UnlockAllVehicles
}
