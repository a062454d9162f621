// Stand-in for the game's Android activity (UnityPlayer.currentActivity), which is not rebuilt: its
// in-app store, which answers unpaid, and its tracker, which records and prints each call.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public class AndroidActivity : AndroidJavaObject
{
	// InAppAndroid's STATE_ constants.
	const int STATE_COMPLETE_OK = 0;
	const int STATE_PENDING = 1;
	const int STATE_COMPLETE_CANCEL = 2;
	const int STATE_COMPLETE_RESTORE = 4;

	internal static readonly AndroidActivity current = new AndroidActivity();

	/// <summary>
	/// The store's prices by product, as a test sets them; empty otherwise.
	/// </summary>
	public readonly Dictionary<string, string> prices = new Dictionary<string, string>();

	public readonly List<string> trackerCalls = new List<string>();

	bool paid;
	readonly List<string> owned = new List<string>();
	int state = STATE_PENDING;
	string sku = string.Empty;
	string purchaseData = string.Empty;
	string signature = string.Empty;

	/// <summary>
	/// Only a test's own call makes the store answer paid, and own what it sells.
	/// </summary>
	public void answerPaid()
	{
		paid = true;
	}

	public string setProductsIAB(string products, string permanent)
	{
		return JsonConvert.SerializeObject(prices);
	}

	public void purchaseIAB(string product)
	{
		sku = product;
		state = paid ? STATE_COMPLETE_OK : STATE_COMPLETE_CANCEL;
		if (!paid)
			return;
		if (!owned.Contains(product))
			owned.Add(product);
		purchaseData = JsonConvert.SerializeObject(new { productId = product, purchaseTime = DateTimeOffset.Now.ToUnixTimeMilliseconds() });
		using (SHA256 sha = SHA256.Create())
			signature = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(purchaseData)));
	}

	public int getResponseStateIAB()
	{
		return state;
	}

	public string getSKU()
	{
		return sku;
	}

	public void restorePurchasesIAB(string unused)
	{
		state = STATE_COMPLETE_RESTORE;
		sku = JsonConvert.SerializeObject(owned);
	}

	public void unityMessageReadIAB()
	{
		state = STATE_PENDING;
	}

	public string getLastPurchaseData()
	{
		return purchaseData;
	}

	public string getLastDataSignature()
	{
		return signature;
	}

	public void trackPageView(string page)
	{
		record("trackPageView", page);
	}

	public void trackEvent(string category, string action, string label, long value)
	{
		record("trackEvent", category, action, label, value);
	}

	public void trackECommerce(string product, float price, string platform, string currency)
	{
		record("trackECommerce", product, price, platform, currency);
	}

	public void trackStop()
	{
		record("trackStop");
	}

	void record(string call, params object[] fields)
	{
		string line = call + "(" + string.Join(", ", fields) + ")";
		trackerCalls.Add(line);
		Console.WriteLine("Tracker: " + line);
	}
}
