/// <summary>
/// A store connection that reports whether it is connected and restores purchases.
/// </summary>
public interface IStoresMethod
{
	bool p_IsConnected { get; }

	void ConnectToStore();
	void RestorePurchases();
}
