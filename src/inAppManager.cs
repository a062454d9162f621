using UnityEngine;

/// <summary>
/// The concrete in-app manager that scenes reference: each purchase event is reported through
/// Tracker.trackIAPs with the product's price in cents.
/// </summary>
public class inAppManager : InAppCore
{
	protected override void eventPricesRetrieved()
	{
	}

	protected override void eventPurchaseCompleted(InAppProduct prod)
	{
		report("Complete", prod, lastPurchaseData, lastDataSignature);
	}

	protected override void eventPurchaseCancelled(InAppProduct prod)
	{
		report("Cancel", prod, string.Empty, string.Empty);
	}

	protected override void eventPurchaseError(InAppProduct prod)
	{
		report("Error", prod, string.Empty, string.Empty);
	}

	protected override void eventRestoreCompleted(InAppProduct prod)
	{
		report("Restore", prod, string.Empty, string.Empty);
	}

	void report(string action, InAppProduct prod, string purchaseData, string signatureData)
	{
		Tracker.trackIAPs(action, prod.name_id, (long)System.Math.Round(prod.price_euros * 100), purchaseData, signatureData);
	}
}
