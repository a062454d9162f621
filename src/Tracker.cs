/*
 * Reports game analytics to two destinations: an Android Java tracker object handed in from native
 * code, and the GameAnalytics SDK. The low-level methods forward to androidTracker only after
 * inicializar has stored it, and do nothing before that. The category helpers send each event to
 * both destinations and build the GameAnalytics design event id as "Category:action:label". The
 * resource and progression helpers report to GameAnalytics alone.
 */
using UnityEngine;
using GameAnalyticsSDK;

public static class Tracker
{
	public const string ANALYTICS_KEY = "UA-XXXXXXX-X";

	public static AndroidJavaObject androidTracker;
	public static bool initialized = false;

    /// <summary>
    /// Only the first call stores the object, and later calls are ignored. A first call with null
    /// still sets initialized, which leaves androidTracker null for good and turns all forwarding
    /// off.
    /// </summary>
    public static void inicializar(AndroidJavaObject cAct)
	{
		if (!initialized)
		{
			androidTracker = cAct;
			initialized = true;
		}
	}
	
	/// <summary>
	/// Each forwarding method calls the Java method of the same name through AndroidJavaObject.Call
	/// with the arguments unchanged.
	/// </summary>
	public static void trackPageView(string page)
	{
		if (androidTracker != null)
			androidTracker.Call("trackPageView",page);
	}
	
	public static void trackEvent(string category,string action,string label,long valor)
	{
		if (androidTracker != null)
			androidTracker.Call("trackEvent",category,action,label,valor);
	}
	
	public static void trackECommerce(string product,float price,string platform,string currency)
	{
		if (androidTracker != null)
			androidTracker.Call("trackECommerce",product,price,platform,currency);
	}
	
	public static void trackStop()
	{
		if (androidTracker != null)
			androidTracker.Call("trackStop");
	}

	public static void trackGUI(string action, string label)
	{
		Tracker.trackEvent("GUI",action,label,1);
		GameAnalytics.NewDesignEvent("GUI:"+action+":"+label);
	}

	public static void trackVideos(string action, string label)
	{
		Tracker.trackEvent("AdVideo",action,label,1);
		GameAnalytics.NewDesignEvent("AdVideo:"+action+":"+label);
	}

	public static void trackArcade(string action, string label)
	{
		Tracker.trackEvent("Arcade",action,label,1);
		GameAnalytics.NewDesignEvent("Arcade:"+action+":"+label);
	}

	public static void trackMultiplayer(string action, string label)
	{
		Tracker.trackEvent("Multiplayer",action,label,1);
		GameAnalytics.NewDesignEvent("Multiplayer:"+action+":"+label);
	}
	public static void trackEventos(string action, string label)
	{
		Tracker.trackEvent("Eventos",action,label,1);
		GameAnalytics.NewDesignEvent("Eventos:" + action + ":" + label);
	}

	/// <summary>
	/// Here valor goes only to the Android tracker. Among the design-event helpers, only
	/// trackStore, trackPopUps and the two match helpers also pass it to GameAnalytics.
	/// </summary>
	public static void trackTeamManager(string action, string label, long valor)
	{
		Tracker.trackEvent("TeamManager",action,label,valor);
		GameAnalytics.NewDesignEvent("TeamManager:"+action+":"+label);
	}
	
	public static void trackRuleta(string action, string label, long valor)
	{
		Tracker.trackEvent("Ruleta",action,label,valor);
		GameAnalytics.NewDesignEvent("Ruleta:"+action+":"+label);
	}
	
	public static void trackStore(string action, string label, long valor)
	{
		Tracker.trackEvent("Store",action,label,valor);
		GameAnalytics.NewDesignEvent("Store:"+action+":"+label,valor);
	}
	
	/// <summary>
	/// valor is a price in cents. Only a "Complete" action creates a GameAnalytics business event,
	/// with valor cast to int, and an e-commerce hit with valor/100, so 199 becomes 1.99 EUR. Other
	/// actions reach the Android tracker only.
	/// </summary>
	public static void trackIAPs(string action, string label, long valor, string purchaseData, string signatureData)
	{
		Tracker.trackEvent("IAPs",action,label,valor);
		if (action == "Complete")
		{
			GameAnalytics.NewBusinessEventGooglePlay("EUR", (int) valor, "inapp", label, "store", purchaseData, signatureData);
			trackECommerce(label,valor/100.0f,"mobile","EUR");
		}
	}
	
	public static void trackPopUps(string action, string label, long valor)
	{
		Tracker.trackEvent("PopUps",action,label,valor);
		GameAnalytics.NewDesignEvent("PopUps:"+action+":"+label,valor);
	}

	public static void trackCoins(bool is_source, float amount, string itemType, string itemId)
	{
		// is_source selects Source for coins gained and Sink for coins spent.
		GameAnalytics.NewResourceEvent (is_source? GA_Resource.GAResourceFlowType.Source : GA_Resource.GAResourceFlowType.Sink, "Coins", amount, itemType, itemId);
	}

	public static void trackVidas(bool is_source, float amount)
	{
		GameAnalytics.NewResourceEvent (is_source? GA_Resource.GAResourceFlowType.Source : GA_Resource.GAResourceFlowType.Sink, "Vidas", amount, "Vidas", "Vidas");
	}
	
	/// <summary>
	/// A status of 0 starts, 1 completes and 2 fails; any other value falls back to start. The
	/// progression levels are Missions, then mission, then user_level.
	/// </summary>
	public static void trackMissions(int status, string user_level, string mission, int score)
	{
		GA_Progression.GAProgressionStatus gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
		if (status == 0) {
			gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
		} else if (status == 1) {
			gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
		} else if (status == 2) {
			gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
		}
		GameAnalytics.NewProgressionEvent (gProgStatus, "Missions", mission, user_level, score);
	}
	
	public static void trackCareer(int status, string level)
	{
		GA_Progression.GAProgressionStatus gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
		if (status == 0) {
			gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
		} else if (status == 1) {
			gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
		} else if (status == 2) {
			gProgStatus = GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
		}
		GameAnalytics.NewProgressionEvent (gProgStatus, "Career", level, string.Empty, 0);
	}
	
	public static void trackUIEvent(string action, string label, long valor)
	{
		Tracker.trackGUI(action,label);
	}
	
	/// <summary>
	/// The sink uses the absolute amount, so -50 and 50 both log 50 coins, while the Android event
	/// keeps the signed valor.
	/// </summary>
	public static void trackCoinsSpendEvent(string label, long valor)
	{
		Tracker.trackEvent("coins","coin_spend",label,valor);
		trackCoins(false, Mathf.Abs(valor), "Coins", label);
	}
	
	public static void trackCoinsRewardEvent(string label, long valor)
	{
		Tracker.trackEvent("coins","coin_reward",label,valor);
		trackCoins(true, valor, "Coins", label);
	}
	
	public static void trackMatchPlayedEvent(string label, long valor)
	{
		Tracker.trackEvent("game","match",label,valor);
		GameAnalytics.NewDesignEvent("game:match:"+label,valor);
	}

	/// <summary>
	/// value is 1 when g1 &gt; g2, -1 when g1 &lt; g2 and 0 on a tie, so a 3–1 result sends 1.
	/// </summary>
	public static void trackMatchDifficultyEvent(string label, int g1, int g2)
	{
		long value = 0;
		if(g1>g2) value = 1;
		else if(g1<g2) value = -1;

		Tracker.trackEvent("game","difficulty",label,value);
		GameAnalytics.NewDesignEvent("game:difficulty:"+label,value);
	}
	
	/// <summary>
	/// The result is judged from goals_1's side: 2–2 is a draw and 0–1 is a loss. Every branch
	/// overwrites the initial "win".
	/// </summary>
	public static void trackGameResultEvent(string difficulty, int goals_1, int goals_2)
	{
		string main_msg = "win";
		if(goals_1>goals_2) main_msg = "win";
		else if(goals_1==goals_2) main_msg = "draw";
		else main_msg = "lose";

		Tracker.trackEvent("game_result",difficulty,main_msg,0);
		GameAnalytics.NewDesignEvent("game_result:"+difficulty+":"+main_msg,0f);
	}

}
