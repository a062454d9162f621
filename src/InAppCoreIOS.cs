/*
 * Gives every platform hook of InAppBase an empty body. Init, purchase and restore requests from
 * the base class therefore return without contacting a store or raising events.
 */
using UnityEngine;

public abstract class InAppCoreIOS : InAppBase
{
	
	private const string urlIOS = "http://s2.validation.example/validate_ios.php?r=%@";
	
	protected override void InitNative()
    {

    }

    protected override void RequestPurchaseNative(string name)
    {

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

    /// <summary>
    /// Empty by default; a subclass may override it to react to a restore error message.
    /// </summary>
    protected virtual void restoreFailed(string error)
    {
    }

}
