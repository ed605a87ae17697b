// Stand-in for the Umeng analytics plugin: every call returns at once and records nothing.
using System.Collections.Generic;

namespace Umeng
{
	public class Analytics
	{
		public static void Event(string eventId, Dictionary<string, string> attributes, int value) { }
		public static void PageBegin(string pageName) { }
		public static void PageEnd(string pageName) { }
	}

	public class GA : Analytics
	{
		public enum PaySource { AppStore = 1 }
		public enum BonusSource { }

		public static void Pay(double cash, PaySource source, double coin) { }
		public static void Pay(double cash, PaySource source, string item, int amount, double price) { }
		public static void Buy(string item, int amount, double price) { }
		public static void Use(string item, int amount, double price) { }
		public static void Bonus(double coin, BonusSource source) { }
		public static void SetUserLevel(string level) { }
	}
}
