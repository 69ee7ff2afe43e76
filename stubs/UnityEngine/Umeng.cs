// Stand-in for the Umeng analytics SDK: the calls the game makes. The online config is read from
// the environment (UMENG_<key>); calls are printed once SetLogEnabled(true) is called.
using System;

namespace Umeng
{
	public class Analytics
	{
		internal static bool logEnabled;

		protected static void Print(string call)
		{
			if (logEnabled)
				Console.WriteLine("Umeng " + call);
		}

		/// <summary>
		/// In this stub the call only prints its arguments; the Umeng SDK starts its analytics
		/// session with this app key and channel here.
		/// </summary>
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Print("Start " + appKey + " " + channelId);
		}

		public static void SetLogEnabled(bool value)
		{
			logEnabled = value;
		}

		public static void UpdateOnlineConfig()
		{
			Print("UpdateOnlineConfig");
		}

		public static void Event(string eventId)
		{
			Print("Event " + eventId);
		}

		public static void Event(string eventId, string label)
		{
			Print("Event " + eventId + " " + label);
		}

		public static string GetConfigParamForKey(string key)
		{
			return Environment.GetEnvironmentVariable("UMENG_" + key);
		}
	}

	public class GA : Analytics
	{
		public enum PaySource
		{
			AppStore
		}

		public enum BonusSource
		{
		}

		public static void Pay(double cash, PaySource source, string item, int amount, double price)
		{
			Print("Pay " + cash + " " + source + " " + item + " " + amount + " " + price);
		}

		public static void Buy(string item, int amount, double price)
		{
			Print("Buy " + item + " " + amount + " " + price);
		}

		public static void Use(string item, int amount, double price)
		{
			Print("Use " + item + " " + amount + " " + price);
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Print("Bonus " + coin + " " + source);
		}

		public static void Bonus(string item, int amount, double price, BonusSource source)
		{
			Print("Bonus " + item + " " + amount + " " + price + " " + source);
		}

		public static void StartLevel(string level)
		{
			Print("StartLevel " + level);
		}

		public static void FinishLevel(string level)
		{
			Print("FinishLevel " + level);
		}

		public static void FailLevel(string level)
		{
			Print("FailLevel " + level);
		}
	}
}
