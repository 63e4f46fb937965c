// Stand-in for the GameAnalytics Unity SDK: design events are printed, not sent.
using System;
using System.Globalization;

namespace GA.API {
	public static class Design {
		public static void NewEvent(string eventName, float value) =>
			Console.WriteLine("[analytics] " + eventName + " " + value.ToString(CultureInfo.InvariantCulture));
	}
}
