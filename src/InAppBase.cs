/*
 * Holds the platform-neutral in-app purchase logic as a persistent singleton component: a product
 * catalogue plus entry points for setup, purchase and restore. Public calls go to abstract Native
 * hooks that each platform subclass fills in. Platform results come back through the protected
 * callbacks, which first run the matching native hook and then raise an abstract event for the
 * game subclass. Init must run once before purchases so that the platform is set up and prices are
 * fetched.
 */
using UnityEngine;
using System.Collections.Generic;


public abstract class InAppBase : MonoBehaviour {

	private static InAppBase instance;
 	public class InAppProduct
   	{
   	 	public int id;
   	 	public string name_id;
		public string name_literal;
		public string desc_literal;
		public string price;
		public float price_euros;
		public bool permanent;
		public int purchase_level;
		public string icon;
		public int monedes;
		/// <summary>
		/// purchase_level is not set here and stays 0.
		/// </summary>
		public InAppProduct(int i,string nid,string n, string d, string p, string ic, bool per, int m, float euros)
		{
			id=i;
			name_id=nid;
			name_literal=n;
			desc_literal=d;
			price=p;
			icon=ic;
			permanent=per;
			monedes=m;
			price_euros=euros;
		}
   	}

   	public string lastPurchaseData = string.Empty;
   	public string lastDataSignature = string.Empty;
   	bool initialized = false;
   	protected List<InAppProduct> productsList = new List<InAppProduct>();
   	      	
    public static InAppBase GetInstance()
    {    	    	    	    	
        return instance;
    }

    void Awake()
    {
        // A second instance destroys its whole GameObject, so only the first one survives scene
        // loads.
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        } else {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    public virtual void Start()
    {
    }

    public List<InAppProduct> getProductList()
    {
    	return productsList;
    }
    
    public InAppProduct getProductByNameID(string name_id)
    {
    	for(int i=0;i<productsList.Count;i++)
    	{
    		if(productsList[i].name_id==name_id) return productsList[i];
    	}
    	return null;
    }
    
    public InAppProduct getProductByID(int id)
    {
    	for(int i=0;i<productsList.Count;i++)
    	{
    		if(productsList[i].id==id) return productsList[i];
    	}
    	return null;
    }
    
    public void Init(List<InAppProduct> _products)
    {
    	// Runs only once, so later calls keep the first catalogue. The order matters: native setup
    	// comes before price retrieval, and an automatic restore is requested last.
    	if (initialized) return;
    	productsList.Clear();
    	productsList.AddRange(_products);
        InitNative();
        retrieveInAppPrices();
        RequestRestore(true);
        initialized = true;
    }

    // these naming must match the sku names you are using for the platforms you distribute to.
    public void RequestPurchase(string name)
    {
    	// A product priced "0" completes at once without contacting the store. The name must exist
    	// in the catalogue, because the lookup result is dereferenced.
    	if(getProductByNameID(name).price != "0") RequestPurchaseNative(name);
		else purchaseCompleteCallback(name);
	}

	public void RequestPurchase(int id) {
    	InAppProduct prod = getProductByID(id); 
		if(prod.price != "0") {
			RequestPurchaseNative(prod.name_id);
			
			string compra = "BuyChar";
			
			if(prod.name_id.Contains("coins")) compra = "Coins";
			if(prod.name_id.Contains("maxlifes")) compra = "Store";
		}
		else purchaseCompleteCallback(prod.name_id);
	}

    public void RequestRestore(bool auto=false)
    {
        RequestRestoreNative(auto);
    }

    void retrieveInAppPrices()
    {
    	retrieveInAppPricesNative();
    }
        
    protected void purchaseCompleteCallback(string productId)
    {
    	purchaseCompleteCallbackNative(productId);
    	// The native hook runs first so the platform can acknowledge the result. The event
    	// receives null when the id is not in the catalogue.
    	eventPurchaseCompleted(getProductByNameID(productId));
    }
           
    protected void purchaseCancelledCallback(string productId)
    {
    	purchaseCancelledCallbackNative(productId);
    	eventPurchaseCancelled(getProductByNameID(productId));
    }

    protected void purchaseErrorCallback(string productId)
    {     	
     	purchaseErrorCallbackNative(productId);        
    	eventPurchaseError(getProductByNameID(productId));
    }

	protected void purchaseRestoreCallback(string productId)
	{
		InAppProduct prod = getProductByNameID(productId);
		// Restores are passed on only for known products marked permanent; any other id is dropped
		// silently.
		if(prod!=null && prod.permanent)
		{
    		eventRestoreCompleted(prod);    		
    	}
    }  
    
    protected abstract void eventPricesRetrieved();
    protected abstract void eventPurchaseCompleted(InAppProduct prod);   
    protected abstract void eventPurchaseCancelled(InAppProduct prod);
    protected abstract void eventPurchaseError(InAppProduct prod);
    protected abstract void eventRestoreCompleted(InAppProduct prod);
            	       
    protected abstract void InitNative();
	protected abstract void RequestPurchaseNative(string name);
	protected abstract void RequestRestoreNative(bool auto=false);
	protected abstract void retrieveInAppPricesNative();
    protected abstract void purchaseCompleteCallbackNative(string productId);
    protected abstract void purchaseCancelledCallbackNative(string productId);
    protected abstract void purchaseErrorCallbackNative(string productId);
    protected abstract void purchaseRestoreCallbackNative(string productList);
}
