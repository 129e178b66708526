using UnityEngine;
using System;

// Lives across scenes; carries the game's calls to the store and hands the answer back.
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance = null;
	// The store's product for unlocking every train.
	public int iUnlockAllVehiclesProduct = 2;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void OnExternalCallFromGame(eBUTTON_CALL_STATE _state, string _data, Action<eBUTTON_CALL_STATE, string> _callBack, eACHIEVEMENTS_STATE _achievement, eADS_STATE _ads)
	{
		if (_state == eBUTTON_CALL_STATE.UnlockAllVehicles)
		{
			bool isPaid = Zenritro_IABManager.mee.BUY (iUnlockAllVehiclesProduct);
			_callBack (_state, isPaid ? "Success" : "Failed");
		}
	}
}
