// Stand-in for the Heyzap ads SDK: no ad network. After start, fetch makes an ad available for its
// tag, and showing an interstitial prints that it shows and uses it up.
using System;
using System.Collections.Generic;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	internal static bool started;
	public static void start(string publisherId, int options) => started = true;
}

public static class HZInterstitialAd
{
	static readonly HashSet<string> available = new HashSet<string>();
	public static void fetch(string tag) { if (HeyzapAds.started) available.Add(tag); }
	public static bool isAvailable(string tag) => available.Contains(tag);

	public static void show(string tag)
	{
		if (available.Remove(tag)) Console.WriteLine("Heyzap: interstitial " + tag + " shown");
	}
}

public static class HZIncentivizedAd
{
	public static void fetch(string tag) { }
}

public static class HZVideoAd
{
	public static void fetch(string tag) { }
}
