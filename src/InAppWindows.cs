/*
 * Routes purchase and restore requests to the local startPurchaseInApp and restorePurchases
 * methods, whose bodies are empty. The remaining implemented hooks also have no effect.
 */
using UnityEngine;

public abstract class InAppWindows : InAppBase
{
	protected override void InitNative()
	{
	}
	
	protected override void RequestPurchaseNative(string name)
	{
		startPurchaseInApp(name);
	}

	protected override void RequestRestoreNative(bool auto=false)
	{
		restorePurchases();
	}
	
	protected override void retrieveInAppPricesNative()
	{
	}

	protected override void purchaseCompleteCallbackNative(string productId)
	{
	}

	/// <summary>
	/// Keeps the Android signature but always returns an empty string.
	/// </summary>
	public string initInapps (string ent, string permanent,string[] iphoneIds) {   
		return string.Empty; 
	}		
    protected override void eventPurchaseCompleted(InAppBase.InAppProduct prod)
    {
    }
    
	public void startPurchaseInApp(string name){
	}

	public void restorePurchases(){	
	}
		
}
