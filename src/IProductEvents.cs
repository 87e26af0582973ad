/// <summary>
/// Receives product updates, failed purchases and a leveled product reaching its top level.
/// </summary>
public interface IProductEvents
{
	void OnProductUpdated(ProductInfo product, E_UpdateReason reason);
	void OnPurchaseFailed(ProductInfo product, E_FailReason reason);
	void OnLeveledMaxLevelAchieved();
}
