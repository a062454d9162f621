/*
 * Tests the in-app manager against the AndroidActivity store. Each test builds its own store and
 * connects both InAppAndroid and the tracker to it. The store answers purchases as cancelled
 * unless answerPaid is called first, and it reports its state through the STATE_ constants. Tests
 * read what the manager did from the tracker calls the store records and from
 * GameAnalytics.events. Prices appear in those calls in cents, so 1.99 is 199.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using InAppProduct = InAppBase.InAppProduct;

public class InAppTests : Scene
{
	readonly AndroidActivity store = new AndroidActivity();

	public InAppTests()
	{
		// Resetting initialized before inicializar starts the tracker on this test's store rather
		// than on one from an earlier test.
		InAppAndroid.currentActivity = store;
		Tracker.initialized = false;
		Tracker.inicializar(store);
	}

	static List<InAppProduct> products()
	{
		// Only noads is permanent; the store treats gift's price "0" as free.
		return new List<InAppProduct> {
			new InAppProduct(1, "gift", "Gift", "A gift", "0", "gift", false, 10, 0f),
			new InAppProduct(2, "coins", "Coins", "100 coins", "1.99", "coins", false, 100, 1.99f),
			new InAppProduct(3, "noads", "No ads", "No ads", "2.99", "noads", true, 0, 2.99f) };
	}

	// A new manager, initialised, with the store's answer to the automatic restore read.
	inAppManager open()
	{
		inAppManager shop = newObject().AddComponent<inAppManager>();
		shop.Init(products());
		// Init starts a restore, and these frames let the manager read its answer; clearing the
		// calls leaves each test only its own.
		runFrames(0.1);
		store.trackerCalls.Clear();
		return shop;
	}

	[Fact]
	public void InitAppliesTheStorePricesAndRestoresOnlyOnce()
	{
		store.prices["coins"] = "2,49 EUR";
		inAppManager shop = newObject().AddComponent<inAppManager>();
		shop.Init(products());
		// setProductsIAB hands back the prices dictionary as JSON, so coins takes the store's text
		// while gift, which has no entry, keeps "0".
		Assert.Equal("2,49 EUR", shop.getProductByNameID("coins").price);
		Assert.Equal("0", shop.getProductByNameID("gift").price);
		Assert.Equal(InAppAndroid.STATE_COMPLETE_RESTORE, store.getResponseStateIAB());
		// A second Init is ignored, so the list still has three products.
		shop.Init(new List<InAppProduct>());
		Assert.Equal(3, shop.getProductList().Count);
	}

	[Fact]
	public void ProductsAreFoundByNameAndId()
	{
		inAppManager shop = open();
		Assert.Equal(3, shop.getProductByNameID("noads").id);
		Assert.Equal("coins", shop.getProductByID(2).name_id);
		Assert.Null(shop.getProductByNameID("gems"));
		Assert.Null(shop.getProductByID(9));
	}

	[Fact]
	public void AFreeProductCompletesAtOnceAndAnUnpaidOneEndsCancelled()
	{
		inAppManager shop = open();
		shop.RequestPurchase("gift");
		// The free product completes inside RequestPurchase itself, before any frame, with price
		// 0.
		Assert.Equal(new[] { "trackEvent(IAPs, Complete, gift, 0)", "trackECommerce(gift, 0, mobile, EUR)" }, store.trackerCalls);
		store.trackerCalls.Clear();
		shop.RequestPurchase(2);
		runFrames(1.1);
		Assert.Equal(new[] { "trackEvent(IAPs, Cancel, coins, 199)" }, store.trackerCalls);
		// The store is back at PENDING only because the manager acknowledged the cancel with
		// unityMessageReadIAB.
		Assert.Equal(InAppAndroid.STATE_PENDING, store.getResponseStateIAB());
	}

	[Fact]
	public void APaidPurchaseCompletesAndAnOwnedPermanentProductIsRestoredOnce()
	{
		store.answerPaid();
		inAppManager shop = open();
		shop.RequestPurchase("noads");
		runFrames(1.1);
		// The receipt and signature are the store's last purchase data and its SHA-256 hash; 2.99
		// appears as 299.
		Assert.Equal("NewBusinessEventGooglePlay(EUR, 299, inapp, noads, store, " + store.getLastPurchaseData() + ", " + store.getLastDataSignature() + ")", GameAnalytics.events[0]);
		Assert.NotEqual(string.Empty, store.getLastDataSignature());
		shop.RequestPurchase(2);
		runFrames(1.1);
		store.trackerCalls.Clear();
		// After paying, the store owns both noads and coins, yet only the permanent noads is
		// reported as restored, and only once.
		shop.RequestRestore();
		runFrames(3);
		Assert.Equal(new[] { "trackEvent(IAPs, Restore, noads, 299)" }, store.trackerCalls);
	}

	[Fact]
	public void ASecondManagerDestroysItself()
	{
		inAppManager first = open();
		inAppManager second = newObject().AddComponent<inAppManager>();
		Assert.Same(first, InAppBase.GetInstance());
		// The second manager is destroyed during Awake, and a destroyed object compares equal to
		// null.
		Assert.True(second.gameObject == null);
	}

	[Fact]
	public void TheLoadingScreenShowsItsTextsAndIsFoundOnlyOnItsLevel()
	{
		UIInAppLoading.title = "Buying";
		UIInAppLoading.message = "Please wait";
		Application.LoadLevel("MainMenu");
		UIInAppLoading screen = newObject().AddComponent<UIInAppLoading>();
		screen.labelTitle = newObject().AddComponent<Text>();
		screen.labelMessage = newObject().AddComponent<Text>();
		// While the level is MainMenu, Instance does not find the screen even though the screen
		// exists.
		Assert.True(UIInAppLoading.Instance == null);
		Application.LoadLevel("in_app_loading");
		MonoBehaviour.RunFrame();
		Assert.Equal("Buying", screen.labelTitle.text);
		Assert.Equal("Please wait", screen.labelMessage.text);
		Assert.Same(screen, UIInAppLoading.Instance);
	}
}
