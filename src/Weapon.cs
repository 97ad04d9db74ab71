/*
 * Drives the player's hitscan gun on every physics step. A shot needs Fire1, at least one round
 * and a FireCounter above FireDelay. The shot casts a 100-unit ray from Muzzle and spawns a bullet
 * hole and flash. On an "enemy" tag it also adds blood and sends "GotHit" upward, and enemy and
 * enemy2 both define that method. The same step aims the crosshair and LineRenderer at the ray hit
 * and handles an R reload when the gun is empty. It also starts the death animation once
 * GameMaster's health bar width falls below 30.70. Playerdeath, ReloadFalse and ThrowFalse take a
 * float and act only when it equals 1.
 */
using UnityEngine;

 
public class Weapon : MonoBehaviour {
	
	Animator anim;
	public int ammo;
	public Transform Gun;
	public Transform Muzzle;
	public GameObject BulletHole;
	public GameObject MuzzleFlash;
	public GameObject BloodSplat;
	Ray _Ray;
	public Camera Cam;
	float FireCounter;
	public float FireDelay;
	public GameObject texture;	
	public Transform Crosshair;
	public RaycastHit hit;
	public Transform TargetTex;
	public AudioClip RelodSound;
		
	
	LineRenderer line;
		//****Grenade Throw
	public Rigidbody Projectile;
	public GameObject GrenadeSpawn;
	public float forces;
		
	public GameObject enemy;
	public AudioClip deathSounds;

	// check weather reloading or not
	bool reloadCount;
	/// <summary>
	/// Set only in OnCollisionEnter, on contact with an object tagged "car".
	/// </summary>
	public bool CarIsGot;

	
	// Use this for initialization
	void Start ()
	{
		reloadCount=true;
		CarIsGot=false;
		
		line=GetComponent<LineRenderer>();
		line.SetVertexCount(2);
		line.SetWidth(0.009f,0.09f);
		anim=GetComponent<Animator>();
		
		forces=10;
		// Starting ammo depends on the scene's build index, adding 20 per level (index 1 gives 40,
		// index 5 gives 120). Any other index keeps the Inspector value.
		if(Application.loadedLevel==1)
		{
			ammo=40;
		}
		else
		if(Application.loadedLevel==2)
		{
			ammo=60;
		}
			
		else
		if(Application.loadedLevel==3)
		{
			ammo=80;
		}
		else
		if(Application.loadedLevel==4)
		{
		ammo=100;
		}
		else
		if(Application.loadedLevel==5)
		{
		ammo=120;
		}
			
	}
 
	void FixedUpdate ()
	{
		//Weapon fire
		FireCounter+=Time.deltaTime;	
		Vector3 fwrd=Muzzle.transform.TransformDirection(Vector3.forward);
		// With 0.02 s fixed steps and a FireDelay of 0.15, the counter reaches 0.16 on the 8th
		// step and the shot fires. It is reset only when a round is spent, so it keeps growing
		// while the gun is empty.
		if(CFInput.GetButton("Fire1") && FireCounter>FireDelay)
		{	
			
			if(ammo>0)
			{
			ammo--;			
		
			FireCounter=0;					
			if(Sound())
			{
				 Muzzle.audio.Play();
			}
			anim.SetBool("Shoot",true);
			
			if(Physics.Raycast(Muzzle.position,fwrd,out hit,100))
			{
			Instantiate(BulletHole,hit.point,Quaternion.FromToRotation(Vector3.up,hit.normal));
				Instantiate(MuzzleFlash,Muzzle.position,Quaternion.Euler(Muzzle.eulerAngles.x,Muzzle.eulerAngles.y,Muzzle.eulerAngles.z));
				
				if(hit.collider.gameObject.tag=="enemy")
				{
					Instantiate(BloodSplat,hit.point,Quaternion.FromToRotation(Vector3.up,hit.normal));
					// SendMessageUpwards calls GotHit on the hit object and on its parents.
					// DontRequireReceiver stops an error when no receiver exists, such as a tagged
					// collider with no enemy script.
					hit.collider.gameObject.SendMessageUpwards("GotHit",SendMessageOptions.DontRequireReceiver);
				}
				
			}
			}
		}
		
		
		
		else if(!CFInput.GetButton("Fire1"))
		{
			anim.SetBool("Shoot",false);	
		}
		
		// For crosshair
		if(Physics.Raycast(Muzzle.position,fwrd,out hit,100))
		{
		
		Debug.DrawLine(Muzzle.position,hit.point,Color.red);
				
		// The crosshair sits at the hit point, moved 0.2 along world -z, and the line runs from
		// the muzzle to it. When the ray hits nothing, both keep their previous positions.
		Crosshair.position=new Vector3(hit.point.x,hit.point.y,hit.point.z-0.2f);
		Crosshair.rotation=Muzzle.rotation;
		// render the line in Distance when fire
			line.enabled=true;
			line.SetPosition(0,Muzzle.position);
			line.SetPosition(1,Crosshair.position);

		}
		
		//**************************************Reload Ammo******************************
		
		if(CFInput.GetKey(KeyCode.R))
		{
			// A reload needs R held, an empty gun and the one-time flag, and it adds 20 rounds.
			if(ammo<1)
			{
				if(reloadCount)
				{
					anim.SetBool("Reload",true);
					
					if(Sound())
					{
						audio.PlayOneShot(RelodSound);
					}
				
					ammo+=20;
					reloadCount=false;
					
				}
			}
		}
		
		//***************************Health < 0******************************
		
		if(GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width<30.70f&&!anim.GetBool("Death"))
				{
						// Enemy hits take 6 or 4 from this width. The GetBool guard means the
						// death sound plays only once, even though the condition stays true on
						// every later step.
						anim.SetBool("Death",true);
					
					if(Sound())
					{
						audio.PlayOneShot(deathSounds);
					}
							
				}
	
	}
	
	//================Player Death================//
	
	public void Playerdeath(float dead)
	{
		if(dead==1)
		{
			// Sets isGameOver on GameMaster, which bulletSpawn reads to mute its audio.
			GameObject.Find("GameMaster").GetComponent<GameMaster>().isGameOver=true;
		}
		
	}

	//===========Reload Animation false ==============
	
	public void ReloadFalse(float reloaded)
	{
		if(reloaded==1.0f)
		{
			anim.SetBool("Reload",false);
		}	
		
	}
	
		//=================For Grenade=================================
	
	public void ThrowFalse(float thrown)
	{
		if(thrown==1f)
		{
					anim.SetBool("GranadeThrow",false);
		}
	}
	
	// If the player reached the car
	
	public void OnCollisionEnter(Collision coll)
	{
		if(coll.gameObject.tag=="car")
		{
			Debug.Log("Car is achived");
			CarIsGot=true;
		}
	}
	
	public bool Sound()
	{
		// Sound is on unless "False" is stored, so an absent key also counts as on; enemy and
		// enemy2 use the same check.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			return false;
		}
		return true;
	}
}
