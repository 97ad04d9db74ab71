/*
 * Runs one mission scene. Update tracks health, ammo, kills and the countdown, and decides when
 * the mission is complete. OnGUI draws the screen the flags select: the in-play HUD, or the quit,
 * pause, game-over and mission-complete overlays. The flags isEscapeClicked, isPausedClicked,
 * isGameOver and isMissionCmplt are the state the two share, and the overlay buttons clear them.
 * Each overlay freezes play by setting Time.timeScale to 0, muting every AudioSource and disabling
 * the touch controller and the player's weapon. Each button undoes those steps before resuming,
 * quitting or loading a scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GameMaster : MonoBehaviour {
	/// <summary>
	/// Its CarIsGot flag is the second condition for completing the mission, beside every starting
	/// enemy being gone.
	/// </summary>
	public Weapon _weapon;
	public int TotalEnemy ;
	public GameObject enemy;

	public GameObject Images;
	public GameObject bulletSpawn;
	/// <summary>
	/// Interpolation fraction for the low-health red tint. Start adds 0.091 to the inspector value,
	/// so from 0 each frame moves the image 9.1% of the remaining way to red.
	/// </summary>
	public float timer;

	public GUIStyle PickUpHealthText;
	public Rect PickUphealthR;

	public GUIStyle PickUpAmmoText;
	public Rect PickUpAmmoR;

	public int ammo;
	public GUIStyle ammoStyle;
	public Rect AmmoR;

	public Texture2D healthBarText;
	public Rect healthBarR;

	public Texture2D healthText;
	/// <summary>
	/// The width of this Rect is the player's health. Update reads it every frame and the health
	/// pickup widens it, so the drawn bar size and the health value are the same number.
	/// </summary>
	public Rect healthR;
	public float PlayerHealth;
	/// <summary>
	/// Full-health width captured in Start. Addhealth is the gap to it: a start of 200 and a
	/// current 120 give 80, which the pickup adds back to restore exactly 200.
	/// </summary>
	public float PlayerHealthStart;
	public float	Addhealth;

	public GameObject[] HealthPick;
	public GameObject[] AmmoPick;

	/// <summary>
	/// Seconds left, seeded per build index in Start and reduced by Time.deltaTime in Update.
	/// </summary>
	public float time;


	public GUIStyle TargetsTex;
	public Rect targetsR;

	public GameObject[] Targets;
	/// <summary>
	/// Count of objects tagged enemy at Start. killed is this minus the count still found each
	/// frame, so 10 at start with 7 left gives 3 killed.
	/// </summary>
	public int totalTargets;
	public GameObject[] remainTargets;
	public int totalremainedTargets;
	public int killed;

	public Texture2D BackGroundOfAllText;
	public Rect BackgroundAllR;

	public Texture2D pauseBGText;
	public Rect pauseBGR;

	public GUIStyle pauseLablStyle;
	public Rect PauselabelR;

	public GUIStyle menuStyle;
	public Rect menuR;

	public GUIStyle resumeStyle;
	public Rect resumeR;

	public GUIStyle restartStyle;
	public Rect restartR;

	public Texture2D QuitBGText;
	public Rect QuitBGR;

	public GUIStyle QuitLablStyle;
	public Rect QuitlabelR;

	public GUIStyle QuitTextStyle;
	public Rect QuitTextR;

	public GUIStyle yesStyle;
	public Rect yessR;

	public GUIStyle noStyle;
	public Rect noR;
	public Texture2D completBGText;
	public Rect compltetBGR;

	public GUIStyle CmpltLablStyle;
	public Rect CmpltlabelR;

	public GUIStyle BackmissionStyle;
	public Rect BackmissionR;

	public GUIStyle nextStyle;
	public Rect nextR;

	public Texture2D GameOverBGText;
	public Rect GameoverBGR;

	public GUIStyle OverLablStyle;
	public Rect OverlabelR;

	public GUIStyle TryAgainStyle;
	public Rect TryAgainR;

	public GUIStyle BackMenuStyle;
	public Rect BackMenuR;



	/// <summary>
	/// Screen-selection flags read by OnGUI; while any of the four is set the HUD branch is
	/// skipped.
	/// </summary>
	public bool isPausedClicked;
	public bool isEscapeClicked;
	public bool isGameOver;
	public bool isMissionCmplt;


	/// <summary>
	/// Limits the mission-complete interstitial to one show. It is set true in Start and on resume,
	/// and cleared right after the ad is shown.
	/// </summary>
	private bool Adtogle;


	public bool mapTogle;
	public KGFMapSystem map;

	static Dictionary<string, int> dp;

	/// <summary>
	/// Reference resolution the GUI Rects are laid out in; OnGUI scales from it to the real screen.
	/// </summary>
	float native_height = 800f;
	float native_width = 1280f;
	/// <summary>
	/// Applies the saved MusicOn setting to this object's AudioSource before the first frame. Any
	/// stored value other than True or False leaves mute unchanged.
	/// </summary>
	public void Awake()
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
		mapTogle = false;

		// Captured before any damage changes the width, since the health pickup's refill amount is
		// measured against it.
		PlayerHealthStart = healthR.width;
		Images = GameObject.Find ("Image");

		timer += 0.091f;

		HealthPick = GameObject.FindGameObjectsWithTag ("PickUp");
		AmmoPick = GameObject.FindGameObjectsWithTag ("Ammo");

		// Starts the ad SDKs and prefetches the default interstitial, incentivized and video
		// placements, so an interstitial can be ready when the mission completes.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false);
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.fetch("default");
		HZIncentivizedAd.fetch("default");
		HZVideoAd.fetch("default");
		Adtogle = true;
		audio.Play ();
		// Enemies tagged enemy at scene start fix the kill target used by the HUD label and the
		// completion check.
		Targets = GameObject.FindGameObjectsWithTag ("enemy");
		totalTargets = Targets.Length;
		isPausedClicked = false;
		isEscapeClicked = false;
		isGameOver= false; 
		isMissionCmplt = false;

		// Build indices 3 to 7 are the five missions. Each later one gets 50 more seconds, from
		// 100 up to 300. Other indices keep the inspector value of time.
		if (Application.loadedLevel == 3) {
			time = 100;
			killed = 0; 
			totalTargets = Targets.Length; 
			Debug.Log("level 1");
		}
		else if (Application.loadedLevel == 4) {
			time = 150;
			killed = 0;
			totalTargets = Targets.Length;
			Debug.Log("level 2");
		} 
		else if (Application.loadedLevel == 5) {
			time = 200;
			killed = 0;
			totalTargets = Targets.Length;
			Debug.Log("level 3");
		}
		else if (Application.loadedLevel == 6) {
			time = 250;
			killed = 0;
			totalTargets = Targets.Length;
			Debug.Log("level 4");
		}
		else if (Application.loadedLevel == 7) {
			time = 300;
			killed = 0;
			totalTargets = Targets.Length;
			Debug.Log("level 5");
		
				
		}



	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Health is read back from the bar width. Addhealth is recomputed every frame, so a pickup
		// always restores the starting width.
		PlayerHealth = healthR.width;
		Addhealth = PlayerHealthStart - PlayerHealth;   
		ammo = GameObject.Find ("Player").GetComponent<Weapon> ().ammo;
		// Searching for enemies again every frame makes any destroyed one count as a kill without
		// a callback.
		remainTargets = GameObject.FindGameObjectsWithTag ("enemy");
		totalremainedTargets = remainTargets.Length;
		killed  = totalTargets - totalremainedTargets; 
		time -= Time.deltaTime;
		// These flags latch: they stay set after the key is released, and only an overlay button
		// clears them.
		if (CFInput.GetKey (KeyCode.P)) {
						isPausedClicked = true;
				}
		if (Input.GetKey (KeyCode.Escape)) {
			isEscapeClicked = true;
		}

		if (healthR.width<0) {
		}
		// Below a width of 20 the screen image is blended toward red. With a fixed timer, each
		// frame closes the same fraction of the remaining gap.
		if (healthR.width <20) {

			
			Images.GetComponent<Image>().color = Color.Lerp(Images.GetComponent<Image>().color,Color.red ,timer);
			
			
			
			}
		// Completion needs every starting enemy gone and the weapon's CarIsGot set. The unlock key
		// is written on every frame this holds.
		if (killed == totalTargets&&_weapon.CarIsGot) 
		{
			isMissionCmplt = true;
			// Scene names "1" to "3" and build indices 6 and 7 pick the key. LevelSelection_D
			// unlocks a mission when its key equals 1.
			if (Application.loadedLevelName == "1") {
				PlayerPrefs.SetInt ("L2", 1);
			}
			else if (Application.loadedLevelName == "2") {
				PlayerPrefs.SetInt ("L3", 1);
			}
			else if (Application.loadedLevelName == "3") {
				PlayerPrefs.SetInt ("L4", 1);
				Debug.Log("MISSION 4 unlocked");
			}
			else if (Application.loadedLevel == 6) {
				PlayerPrefs.SetInt ("L5", 1);
			}
			else if (Application.loadedLevel == 7) {
				PlayerPrefs.SetInt ("L6", 1);
			}


		}
	}


	public void Save(string level)
	{
	}
	

	void OnGUI()
	{
		// Scales all GUI drawing from 1280x800 to the real screen. On 1920x1080, rx is 1.5 and ry
		// 1.35, so Rects keep their relative place but stretch if the aspect ratio differs.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3 (0, 0, 0), Quaternion.identity,
		                           new Vector3 (rx, ry, 1));


		// Quit-confirm overlay. It is checked separately from the pause overlay, so both can draw
		// in the same pass.
		if (isEscapeClicked) 
		{
			if (PlayerPrefs.GetString ("MusicOn") == "True") {
				audio.mute = true;
			}
			if (PlayerPrefs.GetString ("MusicOn") == "False") {
				audio.mute = false;
			}
			// Collected again on each OnGUI pass. The button handlers below reuse this same array
			// to unmute.
			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for (int i = 0; i < audios.Length; i++)
			{
				audios[i].mute = true;
			}

			Time.timeScale= 0; 
			
		
			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =false;
			GUI.DrawTexture(BackgroundAllR , BackGroundOfAllText);
			GUI.DrawTexture(QuitBGR , QuitBGText);
			GUI.Label(QuitlabelR,"退出..!",QuitLablStyle);
			GUI.Label(QuitTextR,"确定退出游戏 ?",QuitTextStyle);
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=false;
			if (GUI.Button(yessR ,"确定" ,yesStyle)) 
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}

				Time.timeScale = 1;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;

				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;

				isEscapeClicked = false;   

				// Play state is restored first, then the exit is handed to the SDKManager found in
				// the scene.
				FindObjectOfType<SDKManager>().Quit_UnityByType();
			}
			if (GUI.Button(noR ,"取消" ,noStyle)) 
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = false;
				}

				Time.timeScale = 1;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				isEscapeClicked = false;
			}
				}
		// Pause overlay. Its three buttons lead to the menu scene at build index 1, back into
		// play, or to a reload of the current scene.
		if (isPausedClicked == true )
		{
			if (PlayerPrefs.GetString ("MusicOn") == "True") {
				audio.mute = true;
					}
			if (PlayerPrefs.GetString ("MusicOn") == "False") {
				audio.mute = true;
			}

			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for (int i = 0; i < audios.Length; i++)
			{
				audios[i].mute = true;
			}

			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =false;
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=false;

			Time.timeScale= 0;
			GUI.DrawTexture(BackgroundAllR ,  BackGroundOfAllText);
			GUI.DrawTexture(pauseBGR , pauseBGText);
			GUI.Label(PauselabelR, "游戏暂停", pauseLablStyle);

			if (GUI.Button(menuR , "菜单栏" , menuStyle)) 
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				Time.timeScale = 1;
				Application.LoadLevel(1);


				isPausedClicked = false;


			}
			if(GUI.Button(resumeR ,"游戏继续" ,resumeStyle))
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
					// Resuming re-arms the one-time mission-complete interstitial.
					Adtogle = true;
					GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				
				Time.timeScale = 1;
				isPausedClicked = false;
				
				
			}
			if (GUI.Button(restartR ,"重新开始" ,restartStyle)) 
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
				Time.timeScale = 1;
				// Reloading the current build index restarts the mission, and Start then resets
				// the flags, counters and countdown.
				Application.LoadLevel(Application.loadedLevel);
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				isPausedClicked = false;
			}
		}
		else if (isPausedClicked == false && isEscapeClicked == false&&isGameOver==false&&isMissionCmplt==false)
		{

			// HUD for normal play, reached only with all four flags clear. Music mute follows the
			// saved setting on each pass.
			if (PlayerPrefs.GetString ("MusicOn") == "True") {
				audio.mute = false;
					}
			if (PlayerPrefs.GetString ("MusicOn") == "False") {
				audio.mute = true;
			}

			GUI.DrawTexture(healthBarR , healthBarText);
			// The pickup buttons appear only while the playerhealth component on Player reports a
			// pickup. Pressing one applies it and marks the named pickup object for removal.
			if (GameObject.Find ("Player").GetComponent<playerhealth> ().PickHealth == true) 
			{
				
				if (GUI.Button (PickUphealthR, string.Empty ,PickUpHealthText)) {
					
					
					healthR.width += Addhealth;
					GameObject.Find ("Pickup_Health").GetComponent<PickUps> ().isDestroy = true;
					GameObject.Find ("Player").GetComponent<playerhealth> ().PickHealth = false;
					
					
				}
			}
			if (GameObject.Find ("Player").GetComponent<playerhealth> ().PickAmmo == true) 
			{
				if (GUI.Button (PickUpAmmoR, string.Empty ,PickUpAmmoText)) 
				{
					// Each ammo pickup adds a flat 20 rounds to the Player's Weapon, which Update
					// then copies into the HUD count.
					GameObject.Find("Player").GetComponent<Weapon>().ammo +=20;
					GameObject.Find ("Ammo_Sniper").GetComponent<PickUps> ().isAmmosDes = true;
					GameObject.Find ("Player").GetComponent<playerhealth> ().PickAmmo = false;
					
				}
			}
		
			GUI.DrawTexture(healthR , healthText);
			isMissionCmplt = false;
			isGameOver = false;
			
			// Forces normal speed on every HUD pass, which undoes a timeScale of 0 left by any
			// overlay.
			Time.timeScale = 1;
			
			
			// Shows kills against the starting enemy count, for example 3/10.
			GUI.Label (targetsR, " 恐怖分子 " + killed + "/" + totalTargets, TargetsTex);
			


			GUI.Label (AmmoR , "子弹:" + ammo , ammoStyle);
		

		}
		// Game-over overlay, shown whenever isGameOver is set. Try again reloads the current build
		// index, and Menu loads build index 1.
		if (isGameOver)
		{
			if (PlayerPrefs.GetString ("MusicOn") == "True") {
				audio.mute = true;
			}
			if (PlayerPrefs.GetString ("MusicOn") == "False") {
				audio.mute = true;
			}
			Debug.Log("Game is over");
			Time.timeScale = 0;
			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for (int i = 0; i < audios.Length; i++)
			{
				audios[i].mute = true;
			}
			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =false;
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=false;
			GUI.DrawTexture(BackgroundAllR , BackGroundOfAllText);
			GUI.Label (OverlabelR , "游戏失败" , OverLablStyle);
			GUI.DrawTexture(GameoverBGR , GameOverBGText);
		
			
			if(GUI.Button(TryAgainR ,"重来" ,TryAgainStyle))
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
				isGameOver = false;
				
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(BackMenuR ,"菜单" ,BackMenuStyle))
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
				isGameOver = false;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				Time.timeScale = 1;
				Application.LoadLevel(1);
			}
		}
		// Mission-complete overlay. It runs on every OnGUI pass while the flag is set, so Save is
		// called repeatedly, and Adtogle is what keeps the interstitial from showing more than
		// once.
		if (isMissionCmplt)
		{
			Save (Application.loadedLevelName);

			if (PlayerPrefs.GetString ("MusicOn") == "True") {
				audio.mute = true;
					}
			if (PlayerPrefs.GetString ("MusicOn") == "False") {
				audio.mute = true;
			}

			if (Adtogle&&HZInterstitialAd.isAvailable("default"))
			{
				HZInterstitialAd.show("default");
				Adtogle = false;
			}

			
			Debug.Log("Game is cmplt");
			Time.timeScale = 0;
			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =false;
			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for (int i = 0; i < audios.Length; i++)
			{
				audios[i].mute = true;
			}
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=false;
			GUI.DrawTexture(BackgroundAllR , BackGroundOfAllText);
			GUI.DrawTexture(compltetBGR , completBGText);
			GUI.Label (CmpltlabelR , "游戏胜利", CmpltLablStyle);



			if(GUI.Button(BackmissionR ,"选择关卡" ,BackmissionStyle))
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
				}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
	
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				Time.timeScale = 1;
				// Level selection is build index 2. The next button loads the following build
				// index, so missions 3 to 7 chain in build order.
				Application.LoadLevel(2);
			}
			if(GUI.Button(nextR ,"下一关" ,nextStyle))
			{
				if (PlayerPrefs.GetString ("MusicOn") == "True") {
					audio.mute = false;
						}
				if (PlayerPrefs.GetString ("MusicOn") == "False") {
					audio.mute = true;
				}
	
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled =true;
				for (int i = 0; i < audios.Length; i++)
				{
					audios[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled=true;
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
			}

}
