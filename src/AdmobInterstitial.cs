/*
 * Asks a Java plugin object to load an interstitial ad when the component wakes, then polls it
 * every frame and shows the ad once it reports loaded.
 */
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour
{
    private static AdmobInterstitial s_Controller;
    private static AndroidJavaObject jo;
    private static int iTime;
    /// <summary>
    /// Cleared on first display, so Update shows the ad at most once unless this is set true again.
    /// </summary>
    public bool bol_ = true;
    public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    public void Awake()
    {
        s_Controller = this;
        jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
        jo.Call("playintads", InterUnit_Id);
    }
    public void Update()
    {
        // The plugin is still queried every frame after display, because the loaded check runs
        // before the flag test.
        if (jo.Call<bool>("isInterstitialLoaded") && bol_)
        {
            bol_ = false;
            jo.Call("displayInterstitial");
        }
    }
}
