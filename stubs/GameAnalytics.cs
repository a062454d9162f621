// Stand-in for the GameAnalytics SDK (the analytics service), which is not rebuilt: it records each
// event with its fields and prints it.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public class GA_Resource
	{
		public enum GAResourceFlowType
		{
			Source = 1,
			Sink = 2
		}
	}

	public class GA_Progression
	{
		public enum GAProgressionStatus
		{
			GAProgressionStatusStart = 1,
			GAProgressionStatusComplete = 2,
			GAProgressionStatusFail = 3
		}
	}

	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();

		public static void NewDesignEvent(string eventName)
		{
			record("NewDesignEvent", eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			record("NewDesignEvent", eventName, eventValue);
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			record("NewBusinessEventGooglePlay", currency, amount, itemType, itemId, cartType, receipt, signature);
		}

		public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			record("NewResourceEvent", flowType, currency, amount, itemType, itemId);
		}

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
		{
			record("NewProgressionEvent", progressionStatus, progression01, progression02, progression03, score);
		}

		/// <summary>
		/// Unlike the SDK, which queues events and sends them to the GameAnalytics servers, this
		/// only keeps each event as a line in events and prints it.
		/// </summary>
		static void record(string name, params object[] fields)
		{
			string line = name + "(" + string.Join(", ", fields) + ")";
			events.Add(line);
			Console.WriteLine("GameAnalytics: " + line);
		}
	}
}
