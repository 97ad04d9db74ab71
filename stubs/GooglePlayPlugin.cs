// Stand-in for the Android ad plug-in that AdmobInterstitial reaches through AndroidJavaObject: no
// ad network; a requested interstitial is loaded at once, and displaying it prints that it shows
// and uses it up.
using System;

namespace com.example.googleplayplugin
{
	public class playads
	{
		bool loaded;
		public void playintads(string unitId) => loaded = true;
		public bool isInterstitialLoaded() => loaded;

		public void displayInterstitial()
		{
			loaded = false;
			Console.WriteLine("Admob: interstitial shown");
		}
	}
}
