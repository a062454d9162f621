/*
 * Implements the store hooks of InAppBase on Android by calling methods on the Unity player's
 * current Java activity through JNI. Purchase, restore and product setup requests go straight to
 * the activity. Results come back by polling: Update asks the activity once per second for a
 * response state and SKU, then turns a finished state into the matching base callback. Each native
 * callback then calls unityMessageRead to tell the activity that the result was read. The activity
 * handle is a static field shared by every instance and is filled lazily by InitNative or
 * initInapps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class InAppAndroid : InAppBase {

    /// <summary>
    /// These are the states returned by getResponseStateIAB, and Update switches on them. The -1
    /// that getResponseState returns without an activity matches none of them, so nothing happens.
    /// </summary>
    public const int STATE_COMPLETE_OK = 0;
    public const int STATE_PENDING = 1;
    public const int STATE_COMPLETE_CANCEL = 2;
    public const int STATE_COMPLETE_FAIL = 3;
    public const int STATE_COMPLETE_RESTORE = 4;

    /// <summary>
    /// Holds the whole second of realtime at the last poll. Because it starts at 0, the first poll
    /// happens once realtime reaches one second.
    /// </summary>
    int previousTime;

    public static AndroidJavaObject currentActivity;

    int responseCode = STATE_PENDING;
    string skuCode = string.Empty;
    
    protected override void InitNative()
    {
    	// AttachCurrentThread lets this thread call into the Java VM before the static activity
    	// handle is read. The lookup is skipped once the handle is set.
    	if(currentActivity==null)
		{		
			AndroidJNI.AttachCurrentThread();			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");			
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    	}			
    }
    
    protected override void RequestPurchaseNative(string sku)
    {
    	startPurchaseInApp(sku);
    }
    
	protected override void RequestRestoreNative(bool auto=false){
		restorePurchases();
	}   
	   
    protected override void retrieveInAppPricesNative()
    {
    	// Create query
    	string ent = "[";
    	string permanent = "[";
    	string[] productsInterno = new string[productsList.Count];
    	for(int i=0;i<productsList.Count;i++)
    	{
    		productsInterno[i]=productsList[i].name_id;
    	    // A length above 2 means a quoted id is already in place, because the lone bracket has
    	    // length 1 and each entry adds at least two quotes.
    	    if(ent.Length>2) ent+=',';            
    		ent+='"'+productsList[i].name_id+'"';
            if(productsList[i].permanent)
    	   	{
                if(permanent.Length>2) permanent+=',';
                permanent+='"'+productsList[i].name_id+'"';
            }
    	}
    	ent+=']';
    	permanent+=']';
    	
    	// The activity answers with a JSON object keyed by product id, and its values become the
    	// price strings. Products missing from the answer keep their earlier price.
    	string prices_string = initInapps(ent,permanent,productsInterno);
    	if(prices_string != string.Empty)
    	{
    		bool success = false;
    		object response = fastJSON.JsonParser.JsonDecode(prices_string, ref success);
    		if(success)
    		{	
    			Dictionary<string,object> pricesList = (Dictionary<string,object>)response;

    			for(int i=0; i<productsList.Count;i++)
    			{
    				if(pricesList.ContainsKey(productsList[i].name_id))
    			    {
	    				productsList[i].price = pricesList[productsList[i].name_id].ToString();
    				}
    			}
    		}    		    		
    	}
    	// This fires even when the answer is empty or fails to parse, so listeners may see
    	// unchanged prices.
    	eventPricesRetrieved();
    }
    
    protected override void purchaseCompleteCallbackNative (string productId)
    {
    	unityMessageRead();
    }
    
    protected override void purchaseCancelledCallbackNative (string productId)
    {
    	unityMessageRead();
    	responseCode = STATE_PENDING;
    }
    
    protected override void purchaseErrorCallbackNative (string productId)
    {
    	unityMessageRead();    	
    	responseCode = STATE_PENDING;
    }
    
    protected override void purchaseRestoreCallbackNative (string productList)
    {
    	unityMessageRead();    
    	responseCode = STATE_PENDING;
    }

    void Update()
    {    	
    	// Polls once per whole second of unscaled time. For example, realtime 3.7 after
    	// previousTime 2 polls and stores 3, so the next poll waits until 4.0.
    	if(Mathf.Floor(Time.realtimeSinceStartup)>previousTime)
    	{    		
    		previousTime=Mathf.FloorToInt(Time.realtimeSinceStartup);    	    	
    		responseCode = getResponseState();
    		
	    	skuCode = getSKU();

	    	switch(responseCode)
	    	{
	    		case STATE_PENDING:
	    			break;
	    		case STATE_COMPLETE_OK:
	    			if(currentActivity!=null)
					{
		    			// Data and signature are read before the callback so that
		    			// eventPurchaseCompleted handlers find them in lastPurchaseData and
		    			// lastDataSignature.
		    			lastPurchaseData = currentActivity.Call<string>("getLastPurchaseData");
		    			lastDataSignature = currentActivity.Call<string>("getLastDataSignature");	    			
				    }
	    			purchaseCompleteCallback(skuCode);
	    			break;
	    		case STATE_COMPLETE_CANCEL:
	    			purchaseCancelledCallback(skuCode);
	    			break;					
	    		case STATE_COMPLETE_FAIL:
					purchaseErrorCallback(skuCode);
	    			break;	    		
	    		case STATE_COMPLETE_RESTORE:
	    			// For a restore, the SKU string is a JSON array of product ids. Each id goes
	    			// through purchaseRestoreCallback, which keeps only known permanent products,
	    			// and the acknowledgement is sent once afterwards.
	    			ArrayList restoreProducts = (ArrayList)fastJSON.JsonParser.JsonDecode(skuCode);
	    			for(int i=0;i<restoreProducts.Count;i++)
	    			{
		    			purchaseRestoreCallback(restoreProducts[i].ToString());
	    			}
	    			purchaseRestoreCallbackNative(skuCode);
	    			break;
	    	}
	    }
    }
        	
	/// <summary>
	/// Repeats the lazy activity lookup, so this call also works before InitNative has run.
	/// </summary>
	public static string initInapps (string ent, string permanent,string[] iphoneIds) {
		if(currentActivity==null)
		{		
			AndroidJNI.AttachCurrentThread();			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");			
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    	}		
		return currentActivity.Call<string>("setProductsIAB",ent,permanent);
	}
	
	public static void startPurchaseInApp(string sku) {
		if(currentActivity!=null)
    	{   			
			currentActivity.Call("purchaseIAB",sku);
    	}    	
	}
	public static int getResponseState() {
		int retorno=-1;
		if(currentActivity!=null)
    	{    			
			retorno = currentActivity.Call<int>("getResponseStateIAB");
		}							
		return retorno;
    }
    	
	public static string getSKU() {
		string retorno=string.Empty;
		if(currentActivity!=null)
    	{    			
			retorno = currentActivity.Call<string>("getSKU");
		}		
		return retorno;
	}
	
	public static void restorePurchases() {
		if(currentActivity!=null)
    	{    			
			currentActivity.Call("restorePurchasesIAB",string.Empty);
		}			
	}
	
	public static void unityMessageRead() {
    	if(currentActivity!=null)
    	{    			
			currentActivity.Call("unityMessageReadIAB");
		}			
	}			
}
