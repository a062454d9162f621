/*
 * Lets purchases be exercised without a store: requesting a purchase completes it at once, and
 * every other platform hook does nothing.
 */
using UnityEngine;

public abstract class InAppCoreEditor : InAppBase
{
	protected override void InitNative()
    {
    }

	protected override void RequestPurchaseNative(string name) 
	{
		// Goes straight to the success path, which raises eventPurchaseCompleted for the product.
		purchaseCompleteCallback(name);
	}  

	protected override void RequestRestoreNative(bool auto=false)
	{
	}
    
	protected override void purchaseRestoreCallbackNative(string productList)
	{
	}
	
    protected override void retrieveInAppPricesNative()
    {
    }

    protected override void purchaseCompleteCallbackNative(string productId)
    {
    }
    
    protected override void purchaseCancelledCallbackNative (string productId)
    {
    }
    
    protected override void purchaseErrorCallbackNative (string productId)
    {
    }
}
