// Stand-in for the Chartboost ad SDK (an ad service, not rebuilt): the two calls the game makes, each printing one line.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static CBLocation Default = new CBLocation();
		public override string ToString () { return "Default"; }
	}

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location) { Console.WriteLine("Chartboost.cacheInterstitial " + location); }
		/// <summary>
		/// Prints only; the real SDK shows the interstitial.
		/// </summary>
		public static void showInterstitial (CBLocation location) { Console.WriteLine("Chartboost.showInterstitial " + location); }
	}
}
