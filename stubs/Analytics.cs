// Stand-in for Google Analytics (Analytics.gua, an outside service): ready from the start, each hit printing one line.
using System;

public class Analytics
{
	public static Analytics gua = new Analytics();

	public void sendEventHit (string category, string action, string label, long value) {
		Console.WriteLine("Analytics event " + category + "/" + action);
	}
}
