// The start: does Unity's part for the scripts (creates the scene's objects, sends Awake, Start and
// Update, runs coroutines) and makes the calls that the rest of the game would make.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using InAppProduct = InAppBase.InAppProduct;

class Program
{
	static void Main()
	{
		// The stand-in game server on loopback; the scripts' URLs reach it through the proxy.
		GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "server"));
		// The server binds port 0, so its port is known only after the listener has started, and
		// the proxy is set from it before any script makes a request.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.port);

		// Nothing in the scripts hands the activity to the tracker.
		AndroidJNI.AttachCurrentThread();
		// GetStatic hands back AndroidActivity.current, the one shared activity, so the tracker
		// and the in-app store talk to the same object.
		Tracker.inicializar(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));

		// The scene.
		Application.LoadLevel("MainMenu");
		// AddComponent sends Awake at once, but Start waits for the first frame, which is what
		// lets the promo fields below be set in between.
		new GameObject().AddComponent<InterstialManager>();
		RenmeTraCrosspromo promo = new GameObject().AddComponent<RenmeTraCrosspromo>();
		promo.gameID = 1;
		promo.promoPanel = new GameObject();
		// The frame loop skips components on an inactive object, so the Image gets no Start or
		// Update until the panel is shown.
		promo.promoPanel.SetActive(false);
		promo.promoImage = promo.promoPanel.AddComponent<Image>();
		inAppManager shop = new GameObject().AddComponent<inAppManager>();
		// The first frame gives every component its Start, and the promo fetches and shows its
		// banner during it.
		runFrames(0.1);
		Console.WriteLine("promo panel shown: " + promo.promoPanel.activeSelf);

		// The first product is free at "0"; the second costs 1.99, which the tracker reports as
		// 199.
		shop.Init(new List<InAppProduct> {
			new InAppProduct(1, "free_gift", "Gift", "A free gift", "0", "gift", false, 10, 0f),
			new InAppProduct(2, "coins_100", "100 coins", "A bag of coins", "1.99", "coins", false, 100, 1.99f) });
		// Init starts a restore, and these frames let the manager read the store's answer.
		runFrames(1.1);
		shop.RequestPurchase("free_gift");
		// Nothing here calls answerPaid, so the store answers this purchase as cancelled, and the
		// restore below finds nothing owned.
		shop.RequestPurchase(2);
		runFrames(1.1);
		shop.RequestRestore();
		runFrames(1.1);

		// If the first call shows an interstitial, the second returns false, since none is shown
		// within thirty seconds of the last.
		Console.WriteLine("showInterstitial(PreGame): " + InterstialManager.showInterstitial(InterstialManager.KeyPoint.PreGame));
		Console.WriteLine("showInterstitial(PostGame): " + InterstialManager.showInterstitial(InterstialManager.KeyPoint.PostGame));

		for (int i = 0; i < 2; i++)
		{
			TutorialBeginner.TutorialData[] steps = TutorialBeginner.getCurrentTutorial("MainMenu");
			Console.WriteLine("tutorial MainMenu: " + (steps == null ? "none left" : string.Join(", ", Array.ConvertAll(steps, step => step.label))));
		}

		VideoHelper.RefillVideo();
		// PlayerPrefs.json stays in the working folder between runs, so the printed count carries
		// over earlier launches.
		Console.WriteLine("games left: " + PlayerPrefs.GetInt("games_left", 0));

		// OK opens the banner's click URL, marks the banner as shown and hides the panel.
		promo.buttonOKClicked();
		Console.WriteLine("promo panel shown: " + promo.promoPanel.activeSelf);

		// The texts are static and set before the screen exists. The screen copies them into its
		// labels on the next frame, and Instance finds it only while the level is in_app_loading.
		UIInAppLoading.title = "Purchase";
		UIInAppLoading.message = "Connecting to the store...";
		Application.LoadLevel("in_app_loading");
		UIInAppLoading loading = new GameObject().AddComponent<UIInAppLoading>();
		loading.labelTitle = new GameObject().AddComponent<Text>();
		loading.labelMessage = new GameObject().AddComponent<Text>();
		runFrames(0.1);
		Console.WriteLine("loading screen found: " + (UIInAppLoading.Instance == loading) + ", shows: " + loading.labelTitle.text + " / " + loading.labelMessage.text);
	}

	/// <summary>
	/// Runs frames 50 ms apart until the time has passed, always at least one frame: 0.1 s gives
	/// two or three frames and 1.1 s about 22. The sleep lets wall-clock time pass, which is the
	/// time the stub's Time reports.
	/// </summary>
	static void runFrames(double seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		do
		{
			MonoBehaviour.RunFrame();
			Thread.Sleep(50);
		}
		while (clock.Elapsed.TotalSeconds < seconds);
	}
}
