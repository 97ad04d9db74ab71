/*
 * Draws an immediate-mode main menu in OnGUI and keeps the sound and music settings in PlayerPrefs
 * as the strings "True" and "False". Every Rect is laid out in a 1280x800 design space, and a GUI
 * matrix stretches that space to the real screen. Update only records an Escape press in
 * isEscapeClicked, and OnGUI reads that flag on its next call to swap the menu for a quit dialog
 * that freezes time. While neither isEscapeClicked nor ishelp is set, OnGUI shows the title, the
 * new-game button and one button from each sound and music pair.
 */
using UnityEngine;

public class MainManu : MonoBehaviour {


	public Texture2D BackGroundTex;
	public Rect BackGroundR;
	public Texture2D titleText;
	public Rect titleR;

	public GUIStyle playStyle;
	public Rect playR;

	public GUIStyle soundOnStyle;
	public Rect soundOnR;

	public GUIStyle soundOffStyle;
	public Rect soundOffR;

	public GUIStyle musicOnStyle;
	public Rect musicOnR;

	public GUIStyle musicOffStyle;
	public Rect musicOffR;
	
	public GUIStyle moreStyle;
	public Rect moreR;
	
	public GUIStyle helpStyle;
	public Rect helpR;
	
	public GUIStyle helppanelText;
	public Rect helppanelR;
	
	public GUIStyle helpBackStyle;
	public Rect helpBackR;
	
	/// <summary>
	/// Only ever set to false in the code shown here; the escape branch clears it.
	/// </summary>
	bool togAdd=false;
	
	public GUIStyle FbStyle;
	public GUIStyle otherGameStyle;
	
	
	public Rect fbR;
	public Rect OtherGameR;

	public Texture2D EscapeBGText;
	public Rect EscapeR;
	
	public GUIStyle YesStyel;
	public Rect yesR;
	public GUIStyle noStyle;
	public Rect noR;

	public  GUIStyle QuitLablStyle;
	public Rect QuitlabelR;
	public GUIStyle QuitTextStyle;
	public Rect QuitTextR;

	/// <summary>
	/// Public so other scripts can see it. Update sets it and OnGUI reads it, and Start resets it
	/// to false whenever the scene loads.
	/// </summary>
	public bool isEscapeClicked=false;
	public bool ishelp=false;
	
		

	//For calculating Scale

	float native_height   = 800f;
	/// <summary>
	/// Design resolution that every Rect field is authored in; OnGUI divides the screen size by
	/// these values.
	/// </summary>
	float native_width = 1280f;
	
	public void Awake()
	{
		// Rewrites any stored value other than "False", including an absent key, as "True". Later
		// comparisons can then test for exactly two strings.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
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
		
	void Start()
	{
			isEscapeClicked=false;
			ishelp=false;
		

	}
	
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
				isEscapeClicked=true;
		}
	}
	
	void OnGUI()
	{
			// Mute is reapplied from the stored setting on every GUI event, so a music toggle
			// below is heard from the next OnGUI call onward.
			if(PlayerPrefs.GetString("MusicOn")=="True")
			{
				audio.mute=false;
			}
			if(PlayerPrefs.GetString("MusicOn")=="False")
			{
				audio.mute=true;
			}

		
		//For Scaling
		float rx=Screen.width/native_width;	
		// At 1920x1080, rx is 1.5 and ry is 1.35, so a Rect at x=100 is drawn at 150 px. The two
		// axes scale separately, so the aspect ratio is not kept.
		float ry=Screen.height/native_height;
		// This must be set before the first draw call so that every following Rect is mapped
		// through the scale.
		GUI.matrix=Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity,new Vector3(rx,ry,1));
		
		GUI.DrawTexture (BackGroundR,BackGroundTex);

			
			
			if(isEscapeClicked)
			{
					if(togAdd!=false)
					{
						togAdd=false;
					}
				if(PlayerPrefs.GetString("MusicOn")=="True")
				{
					audio.mute=false;
				}
				if(PlayerPrefs.GetString("MusicOn")=="False")
				{
					audio.mute=true;
				}
					// Freezes time-scaled gameplay for as long as the dialog is drawn.
					Time.timeScale=0;
					GUI.Label(QuitlabelR,"退出..!",QuitLablStyle);
					GUI.Label(QuitTextR,"确定退出游戏吗?",QuitTextStyle);
					GUI.DrawTexture(EscapeR,EscapeBGText);
					
					
					if(GUI.Button(yesR,"确定",YesStyel))
					{
							FindObjectOfType<SDKManager>().Quit_UnityByType();
									
					}
					if(GUI.Button(noR,"取消",noStyle))
					{
						if(PlayerPrefs.GetString("MusicOn")=="True")
						{
							audio.mute=true;
						}
						if(PlayerPrefs.GetString("MusicOn")=="False")
						{
							audio.mute=false;
						}
						
						// Cancel reloads the current scene instead of clearing the flag here; the
						// reload runs Start again, which resets isEscapeClicked and ishelp.
						Application.LoadLevel(Application.loadedLevel);				
					
					}
					
					
					
			}
			// Because this tests the same flag as the escape branch above, the dialog and the menu
			// are never drawn in the same call.
			if(!isEscapeClicked&&!ishelp)
			{	
			GUI.DrawTexture (titleR,titleText);
			
		
			if(GUI.Button(playR,"新游戏", playStyle))
			{
				// Starts a new game by loading the scene at build index 2.
				Application.LoadLevel(2);
			
			}
			
			
				
							
			//***************Sound Button On and Off**************
				
				if(PlayerPrefs.GetString("SoundOn")=="True")
				{
					// Only one button of each pair exists per frame, chosen by the stored string.
					// For example, with "True" stored, a click writes "False", and soundOffR is
					// drawn on the next call.
					if(GUI.Button(soundOnR,"声音开",soundOnStyle))
					{
						PlayerPrefs.SetString("SoundOn","False");
						PlayerPrefs.Save();
					}
				}
				else if(PlayerPrefs.GetString("SoundOn")=="False")
				{
					if(GUI.Button(soundOffR,"声音关",soundOffStyle))
					{
						PlayerPrefs.SetString("SoundOn","True");
						PlayerPrefs.Save();
					}
				
				}
				
				//*************** Music On and Off**************
				
				if(PlayerPrefs.GetString("MusicOn")=="True")
				{
					if(GUI.Button(musicOnR,"音乐开",musicOnStyle))
					{
						PlayerPrefs.SetString("MusicOn","False");
						PlayerPrefs.Save();
					}
				}
				else if(PlayerPrefs.GetString("MusicOn")=="False")
				{
					if(GUI.Button(musicOffR,"音乐关",musicOffStyle))
					{
						PlayerPrefs.SetString("MusicOn","True");
						PlayerPrefs.Save();
					}
				}
				
			
			
			}
		
		

	}
	
	
	
	
}
