/*
 * Implements IStoresMethod with no store behind it: it always reports not connected, and
 * connecting or restoring only writes a debug log line.
 */
using UnityEngine;

public class IAPDummyAdapter : MonoBehaviour, IStoresMethod
{
	#region IStoresMethod implementation

	public bool p_IsConnected
	{
		get
		{
			return false;
		}
	}


	public void RestorePurchases ()
	{
		IAPManager.DebugLog("IAPDummyAdapter Dummy Restore purchase");
	}


	public void ConnectToStore ()
	{
		IAPManager.DebugLog("IAPDummyAdapter Dummy Connect");
	}

	
	#endregion
}
