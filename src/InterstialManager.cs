/*
 * Decides when to show interstitial ads from a list of rules, loaded at startup from a remote text
 * file with a bundled resource as the fallback. Awake makes the component a persistent singleton,
 * starts the banner system, loads the rules and records session timing in PlayerPrefs. Game code
 * calls showInterstitial at a key point, and it walks the rules in file order. It shows the first
 * rule whose result is TrueAndShow, and it stops early on a blocking rule that matches without
 * showing. A minimum gap between shown ads is enforced through a stored timestamp.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InterstialManager : MonoBehaviour {
	
	public static InterstialManager Instance;	
	
	public static int FLOOD_PROTECTION = 30;
	
	public enum Platform{Any,GooglePlay,iOS,Amazon,WindowsPhone,UnityEditor};
	public enum KeyPoint{Any,PostGame,PreGame,GameDeadPoint,PostLoadScreen,InterNavigationScreen,PauseScreenExitGame,
							PauseScreenWait,PauseScreenContinue,IncentivedCriticGamePoint,
							IncentivedPreGameLost,IncentivedPreGame,IncentivedPrePurchase,IncentivedWaitPoint};	
	public enum ConditionResult{TrueAndShow,TrueAndNoShow,False};

	public class InterstitialCondition
	{
		public int id;
		public Platform platform;
		public KeyPoint key_point;
		public int minTimeSinceFirstInstall;
		public int maxTimeSinceFirstInstall;
		public int minTimeSinceSessionStart;
		public int maxTimeSinceSessionStart;
		public int minTimeSinceLastSession;
		public int maxTimeSinceLastSession;
		public string frecuency;
		public string[] networks;
		public string[] zoneIDs;
		public bool blocking;
	
		/// <summary>
		/// ocurrences indexes the frecuency pattern and current_network points at the next network
		/// to use. Both are kept per rule for the whole session.
		/// </summary>
		private int ocurrences;
		private int current_network;
		
		/// <summary>
		/// Expects one comma-separated line with at least 13 fields: id, platform and key point
		/// names, six time bounds in minutes, a Y/N frequency pattern, pipe-separated networks and
		/// zone ids, and a blocking flag. Empty minimums become 0 and empty maximums become
		/// 10000000. A non-numeric bound or an unknown enum name throws.
		/// </summary>
		public static InterstitialCondition Parse(string data)
		{
			string[] parts=data.Split(",".ToCharArray());
			InterstitialCondition cond = new InterstitialCondition();
			cond.id=int.Parse(parts[0]);
			cond.platform=(Platform)Enum.Parse(typeof(Platform),parts[1]);
			cond.key_point=(KeyPoint)Enum.Parse(typeof(KeyPoint),parts[2]);
			if(parts[3]==string.Empty) cond.minTimeSinceFirstInstall=0;
			else cond.minTimeSinceFirstInstall=int.Parse(parts[3]);
			
			if(parts[4]==string.Empty) cond.maxTimeSinceFirstInstall=10000000;
			else cond.maxTimeSinceFirstInstall=int.Parse(parts[4]);
			
			if(parts[5]==string.Empty) cond.minTimeSinceSessionStart=0;
			else cond.minTimeSinceSessionStart=int.Parse(parts[5]);
			
			if(parts[6]==string.Empty) cond.maxTimeSinceSessionStart=10000000;
			else cond.maxTimeSinceSessionStart=int.Parse(parts[6]);

			if(parts[7]==string.Empty) cond.minTimeSinceLastSession=0;
			else cond.minTimeSinceLastSession=int.Parse(parts[7]);
			
			if(parts[8]==string.Empty) cond.maxTimeSinceLastSession=10000000;
			else cond.maxTimeSinceLastSession=int.Parse(parts[8]);

			cond.frecuency=parts[9];
			cond.networks=parts[10].Split("|".ToCharArray());
			cond.zoneIDs=parts[11].Split("|".ToCharArray());
			cond.blocking=parts[12].StartsWith("Y");
			return cond;
		}
		
		public ConditionResult checkCondition(Platform p, KeyPoint k, int timeSinceFirstInstall, int timeSinceSessionStart, int timeSinceLastSession)
		{
			if(platform==p || platform==Platform.Any)
			{
				if(key_point==k || key_point==KeyPoint.Any)
				{
					if(timeSinceFirstInstall >= minTimeSinceFirstInstall && timeSinceFirstInstall <= maxTimeSinceFirstInstall
					   && timeSinceSessionStart >= minTimeSinceSessionStart && timeSinceSessionStart <= maxTimeSinceSessionStart
					   && timeSinceLastSession >= minTimeSinceLastSession && timeSinceLastSession <= maxTimeSinceLastSession)
					{
						// The pattern is cycled per match. With "YNN", the 1st, 4th and 7th
						// matching calls show and the others report TrueAndNoShow. The counter
						// advances only when every filter passes, and an empty pattern never
						// shows.
						if(frecuency.Length>0)
						{
							ocurrences=ocurrences%(frecuency.Length);
							if(frecuency.Substring(ocurrences,1)=="Y") 
							{
								ocurrences++;
								return ConditionResult.TrueAndShow;
							}
							else 
							{
								ocurrences++;
								return ConditionResult.TrueAndNoShow;
							}
						}
						else
						{
							return ConditionResult.TrueAndNoShow;
						}
					}
				}
			}
			return ConditionResult.False;
		}
		
		public void initAds()
		{
			// Zones pair with networks by position, so nothing is prepared when the two lists
			// differ in length. Only admob zones need setup here.
			if(zoneIDs.Length==networks.Length)
			{
				for(int i=0;i<networks.Length;i++)
				{
					if(networks[i] == "admob")
					{
						Banners.setupInterstitial(zoneIDs[i]);            	
					}
					else if(networks[i]=="videoad")
					{
					}
				}
			}
		}
		
		public void show()
		{
			if(zoneIDs.Length==networks.Length)
			{
				
				// Networks are used in turn; with admob|videoad, for example, successive shows
				// alternate between them. The video id gets an interstitial_ prefix.
				if(networks[current_network] == "admob")
				{
					Banners.showInterstitial(zoneIDs[current_network]);
				}
				else if(networks[current_network]=="videoad")
				{
				   	AdVideoManager.ShowInterstitialVideo("interstitial_"+zoneIDs[current_network]);					
				}	
				current_network++;
				current_network=current_network%networks.Length;
			}
		}

	}
			
	private static List<InterstitialCondition> conditionsList;	
	
	private static DateTime session_start_time;
	private static int time_since_last_session=0;
	private static DateTime install_start_time;
	
	private static Platform current_platform;

	void Awake() {
		if(Instance != null) {
			Destroy(this.gameObject);
			return;
		} else {
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}

		//Platform checking
		current_platform = Platform.GooglePlay;
		
		// Banners starts before the rules load because each kept rule's initAds sets up its admob
		// zones. current_platform is set above for a similar reason: loading filters the rules by
		// platform.
		Banners.inicializar();
		
		GetInterstitialsFromServer();
		
		session_start_time = DateTime.Now;
		// The previous session's start is read before it is overwritten with now. This gives whole
		// minutes since that session began, which is 0 on the first run and stays fixed for this
		// session.
		string lastsessiontime = PlayerPrefs.GetString("last_session_start",string.Empty);
		if(lastsessiontime == string.Empty) time_since_last_session=0;
		else
		{
			DateTime dt = DateTime.Parse(lastsessiontime);			
			time_since_last_session = (int)(DateTime.Now-dt).TotalMinutes;
		}
		PlayerPrefs.SetString("last_session_start",DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
		
		// The first run stores its own time, so install age counts from the first launch with this
		// component.
		string first_install = PlayerPrefs.GetString("first_install_time",string.Empty);
		if(first_install == string.Empty)
		{			
			install_start_time = DateTime.Now;
			PlayerPrefs.SetString("first_install_time",install_start_time.ToString("yyyy/MM/dd HH:mm:ss"));
		}
		else install_start_time = DateTime.Parse(first_install);
	}
	
	public static bool isFloodProtected()
	{
		string lastinter = PlayerPrefs.GetString("last_interstitial_time",string.Empty);
		if(!string.IsNullOrEmpty(lastinter))
		{
			DateTime dt = DateTime.Parse(lastinter);
			// For example, an ad shown 12 seconds ago gives 12 < 30, so the call is blocked. When
			// no time is stored, there is no protection.
			int secondsFromLastInter = (int)(DateTime.Now-dt).TotalSeconds;
			if(secondsFromLastInter>=FLOOD_PROTECTION)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	
	public static bool showInterstitial(KeyPoint keyp)
	{			
		int timeSinceSessionStart = (int)(DateTime.Now-session_start_time).TotalMinutes;
		
		int timeSinceFirstInstall = (int)(DateTime.Now-install_start_time).TotalMinutes;
			
		if(isFloodProtected()) return false;

		if(conditionsList==null)
		{
			return false;
		}
		
		foreach(InterstitialCondition ic in conditionsList)
		{
			switch(ic.checkCondition(current_platform,keyp,timeSinceFirstInstall,timeSinceSessionStart,time_since_last_session))
			{
				case ConditionResult.TrueAndShow:
					// The timestamp is written in the current culture's default format, and
					// isFloodProtected parses it back with DateTime.Parse.
					PlayerPrefs.SetString("last_interstitial_time",DateTime.Now.ToString());
					ic.show();
					return true;					
				case ConditionResult.TrueAndNoShow:
					// A blocking rule that matches without showing ends the search, so later rules
					// cannot show an ad at this point.
					if(ic.blocking)
					{
						return false;
					}
				break;
			}
		}
		return false;
	}
	
	public static void LoadConditionList(string data)
	{
		conditionsList = new List<InterstitialCondition>();		
		// Lines that are empty or start with # are skipped. Rules for another platform are dropped
		// before their ads are set up.
		string[] lines = data.Split("\n".ToCharArray());
		
		for(int i=0;i<lines.Length;i++)
		{
			if(lines[i] != string.Empty && !lines[i].StartsWith("#"))
			{
				InterstitialCondition ic = InterstitialCondition.Parse(lines[i]);
				if(ic.platform==Platform.Any || ic.platform==current_platform)
				{								
					ic.initAds();
					conditionsList.Add(ic);
				}
			}
		}	
	}
	
	public static void GetInterstitialsFromServer()
	{
		// The bundled interstitials resource is the fallback. An empty remote answer is turned
		// into an exception so that the bundled text is kept, and any failure is only logged. If
		// neither source has text, the list ends up empty.
		string response = string.Empty;		
		TextAsset data = Resources.Load("interstitials") as TextAsset;
		if(data!=null)
		{
			response = data.text;
		}

		try
		{
			string url = "http://cloudsave.example/get_interstitials.php?g="+"strikersocceramerica.v2";
			string renmetra_response = HTTPRequest.getResponse(url);			
			if(renmetra_response == string.Empty)
			{
				throw new ArgumentException();
			}
			response = renmetra_response;
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
		}
		LoadConditionList(response);
	}
}
