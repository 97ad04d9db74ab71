/*
 * Runs a menu built from scene objects. The menu shows or hides its "Main-Menu", "Panel-quit" and
 * "Panel-Help" objects by playing each object's TweenScale forward or in reverse. Update opens the
 * quit panel on Escape, and the public methods, which have no callers shown here, switch panels,
 * load the level-select scene or quit. The music and sound methods flip the "MusicOn" and
 * "SoundOn" PlayerPrefs strings and swap the alpha of the matching on/off widgets. music() applies
 * the music setting to this object's AudioSource.
 */
using UnityEngine;

public class MenuNGUI : MonoBehaviour {
	public bool isEscapeClicked=false;
	bool togAdd;
	float timer=10;
	
	bool timeToggle;
	
		// Use this for initialization
	public void Start ()
	{

	//===============================================
	
	//Sound on and off
	if(PlayerPrefs.GetString("SoundOn")=="False")
	{
		// Any value but "False", including an absent key, is stored back as "True", so every later
		// check compares against just these two strings.
		PlayerPrefs.SetString("SoundOn","False");
		PlayerPrefs.Save();
	}
	else
	{
		PlayerPrefs.SetString("SoundOn","True");
		PlayerPrefs.Save();
	}
		
	if(PlayerPrefs.GetString("MusicOn")=="False")
	{
		PlayerPrefs.SetString("MusicOn","False");
		PlayerPrefs.Save();
	}
	else
	{
		PlayerPrefs.SetString("MusicOn","True");
		PlayerPrefs.Save();
	}
			
	
	
	}
	
	//=======================================================
		
	public void Awake()
	{
	
	}
			
			
	void Update ()
	{
	
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Each call looks up the panels by name with GameObject.Find, so the scene object
				// names must match these strings exactly.
				togAdd=true;
				
				GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
				GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayForward();
				GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayReverse();
			}
			
		
			
		
	}
	
	///============================Music Function=========
	
	public void music()
	{
		// Called after each music toggle so the new mute state takes effect at once instead of
		// waiting for another check.
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			audio.mute=false;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			audio.mute=true;
		}
	}
	// Play Game transform to Select level
	public void PlayGame()
	{
		Debug.Log("Aplicsation load nrxt");
		Application.LoadLevel(1);
	}
	
	public void MusicOn()
	{
		// Hides the "on" widget and shows the "off" widget through alpha. The setting flips only
		// from "True", so a second call leaves "False" in place.
		GameObject.Find("Music-On").GetComponent<UIWidget>().alpha=0;
		GameObject.Find("Music-Off").GetComponent<UIWidget>().alpha=1;
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			Debug.Log("Music is on");
		
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
			music();
		}
		
	}
	public void MusicOff()
	{
		// Mirror of MusicOn: the setting flips only from "False" back to "True".
		GameObject.Find("Music-Off").GetComponent<UIWidget>().alpha=0;
		GameObject.Find("Music-On").GetComponent<UIWidget>().alpha=1;
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			Debug.Log("Music off he");
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
			music();
		}
		
	}

   // For Sound 
	
	public void SoundOn()
	{
		// Only stores the setting; this class plays no sound effects itself.
		GameObject.Find("Sound-On").GetComponent<UIWidget>().alpha=0;
		GameObject.Find("Sound-Off").GetComponent<UIWidget>().alpha=1;
		
				if(PlayerPrefs.GetString("SoundOn")=="True")
				{
					Debug.Log ("SoundOn");
					PlayerPrefs.SetString("SoundOn","False");
					PlayerPrefs.Save();
				
				}
	}
		public void SoundOff()
	{
		// Unlike SoundOn, this writes "True" without checking the current value first.
		GameObject.Find("Sound-Off").GetComponent<UIWidget>().alpha=0;
		GameObject.Find("Sound-On").GetComponent<UIWidget>().alpha=1;
					Debug.Log ("SoundOff");
					PlayerPrefs.SetString("SoundOn","True");
					PlayerPrefs.Save();
		
	}

	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=syverex&hl=en");
	}
	public void HelpGame()
	{
		// The same pattern of reversing two panels and playing one forward is used by Back and
		// noQuit, which bring the main menu forward instead.
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayForward();


			
	}
	public void Back()
	{
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayForward();
	}
	public void QuitTheGame()
	{
		// Application.Quit has no effect inside the editor, so the log line that follows is the
		// only visible result there.
		Application.Quit();
		Debug.Log("Quit");
	}
	public void noQuit()
	{
		// Mute follows the setting again as the menu comes back.
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			audio.mute=false;
		}
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			audio.mute=true;
		}
		
		// Both other panels are reversed before the main menu plays forward, whichever panel was
		// open.
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
		
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayForward();
	}
	
	

	
}
