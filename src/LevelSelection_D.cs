/*
 * Draws the mission-select screen and keeps music mute in line with the saved MusicOn setting. It
 * has a back button to build index 1 and an always-open button for the first mission. Missions two
 * to four get a button only when their PlayerPrefs unlock key equals 1, and a lock texture is
 * drawn in its place otherwise.
 */
using UnityEngine;

public class LevelSelection_D : MonoBehaviour {
	public GUIStyle menuTex;
	public Rect menuR;
	public GUIStyle nextText;
	public Rect nextR;



	public Texture2D mainBg1Tex;
	public Rect mainBg1R;

	public Texture2D LevelBg1Tex;
	public Rect LevelBg1R;

	public GUIStyle GL1Tex;
	public Rect GL1R;

	public GUIStyle GL2Tex;
	public Rect GL2R;
	public Texture2D lockTex2;
	public Rect lockR2;

	public GUIStyle GL3Tex;
	public Rect GL3R;
	public Texture2D lockTex3;
	public Rect lockR3;

	public GUIStyle GL4Tex;
	public Rect GL4R;
	public Texture2D lockTex4;
	public Rect lockR4;

	public GUIStyle GL5Tex;
	public Rect GL5R;
	public Texture2D lockTex5;
	public Rect lockR5;

	public GUIStyle GL6Tex;
	public Rect GL6R;
	public Texture2D lockTex6;
	public Rect lockR6;

	public GUIStyle GL7Tex;
	public Rect GL7R;
	public Texture2D lockTex7;
	public Rect lockR7;

	public GUIStyle GL8Tex;
	public Rect GL8R;
	public Texture2D lockTex8;
	public Rect lockR8;




	public int ab;
	float native_height = 800f;
	float native_width = 1280f;
	private void Awake()
	{
		if (PlayerPrefs.GetString ("MusicOn") == "True") {
			audio.mute = false;
				}
		if (PlayerPrefs.GetString ("MusicOn") == "False") {
			audio.mute = true;
		}
	}
	// Use this for initialization
	void Start () 
	{
		ab = 1;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Re-applied every frame, not only in Awake, so a change to MusicOn takes effect on this
		// screen without reloading it.
		if (PlayerPrefs.GetString ("MusicOn") == "True") {
			audio.mute = false;
				}
		if (PlayerPrefs.GetString ("MusicOn") == "False") {
			audio.mute = true;
		}
	}
	void OnGUI()
	{
		// Same 1280x800 reference scaling as the mission screens use.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3 (0, 0, 0), Quaternion.identity,
		                           new Vector3 (rx, ry, 1));



		GUI.DrawTexture(mainBg1R , mainBg1Tex);
		GUI.DrawTexture(LevelBg1R , LevelBg1Tex);
		if (GUI.Button(menuR ," 返回主页" , menuTex))
		{
			Application.LoadLevel(1);

		}
		if (GUI.Button(nextR , string.Empty , nextText))
		{
		}

		// The first mission, build index 3, has no lock check.
		if(GUI.Button(GL1R , string.Empty , GL1Tex))
		{ 
			Application.LoadLevel(3);

		}

		// GameMaster writes L2 to L4 when the scenes named 1 to 3 complete, and they map to build
		// indices 4 to 6. A missing key reads as 0, so a fresh install shows the locks.
		if(PlayerPrefs.GetInt("L2")==1)
		{
			if(GUI.Button(GL2R , string.Empty , GL2Tex))
			{ 
				Application.LoadLevel(4);

			}
		}
		else
		{
			GUI.DrawTexture(lockR2 , lockTex2);
		}

		if(PlayerPrefs.GetInt("L3")==1)
		{
			if(GUI.Button(GL3R , string.Empty , GL3Tex))
			{ 
				Application.LoadLevel(5);
				
			}
		}
		else
		{
			GUI.DrawTexture(lockR3 , lockTex3);
		}
		if(PlayerPrefs.GetInt("L4")==1)
		{
			if(GUI.Button(GL4R , string.Empty , GL4Tex))
			{ 
				Application.LoadLevel(6);
				
			}
		}
		else
		{
			GUI.DrawTexture(lockR4 , lockTex4);
		}


	}
}
