/*
 * Controls an enemy that reacts to its distance from "Player". Update chases under 20 units or
 * after its first hit, fires under 10 and backs off under 6, by setting Animator bools.
 * FixedUpdate fires a 100-unit ray from BulletSpawn whenever firing is set and FireCounter exceeds
 * FireDelay, taking 6 from GameMaster's health bar width on each player hit. GotHit, sent up by
 * Weapon's shots, counts hits: the first stops firing until HitLift(1) restores it, and the second
 * kills the enemy.
 */
using UnityEngine;

public class enemy : MonoBehaviour {
	Animator anim;
	
	public bool walk;
	public bool dead;
	
	
	public GameObject Target1;
	public GameObject Target2;
	public GameObject Target3;
	
	public float dist1;
	public float dist2;
	
	public int Targ;
	
	public GameObject Player;
	
	
	
	
	private float turnSpeed;
	
	public RaycastHit hit;
	
	public Transform BulletSpawn;
	public Transform ESpawn;
	public float RoundSpeed;
	
	//*****************Fire when the enemy Fire
	
	public bool firing;
	private float FireCounter;
	public float FireDelay;
	public GameObject Muzzle;
	
	public AudioClip dieSounds;
	public AudioSource audio;
	public int BulletCount;
	public int firstBulletshoot;
	public float PlayerHealth;

	
	// Use this for initialization
	void Start ()
	{
		RoundSpeed=3f;
		anim=GetComponent<Animator>();
		Player =GameObject.Find("Player");
		
		FireDelay=0.8f;
		
		BulletCount=0;
		// Copied once in Start; later health changes are written straight to GameMaster, not to
		// this field.
		PlayerHealth=GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width;
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
				dist1=Vector3.Distance(Player.transform.position,transform.position);
				
		// After one hit, BulletCount==1 keeps the enemy turning and chasing even at 25 units.
		if(dist1<20 || BulletCount==1)
		{
		LookAtPlayer();
		ChasePlayer();
		}		
		else
		{
		
			anim.SetBool("Chase",false);
		}
		
		// These checks are separate, so at 5 units Chase, Fire and Back are all true at once.
		if(dist1<10)
		{
				LookAtPlayer();
				anim.SetBool("Fire",true);
				firing=true;
				
				
				
				
		}
		else 
		{
			anim.SetBool("Fire",false);
			// Runs on every frame the player is outside 10 units, stopping the gunfire loop.
			BulletSpawn.audio.Stop();
			firing=false;
		}
		
		if(dist1<6)
		{
			anim.SetBool("Back",true);
			
		}
		else
		{
			anim.SetBool("Back",false);
		}
		
	
	
	}
	void LookAtPlayer()
		{		
			Quaternion aim=Quaternion.LookRotation(Player.transform.position-transform.position);
			// The turn eases by deltaTime*3: at 60 fps that closes about 5% of the remaining angle
			// each frame.
			transform.rotation=Quaternion.Slerp(transform.rotation,aim,Time.deltaTime*RoundSpeed);
	}
	void ChasePlayer()
	{
		anim.SetBool("Chase",true);
	}
	

	 void FixedUpdate()
	{
		FireCounter+=Time.deltaTime;
			Vector3 fwrd=BulletSpawn.transform.TransformDirection(Vector3.forward);
		if(firing)
		{
			
			// FireDelay is 0.8 from Start, so shots come roughly every 0.8 s of physics time.
			if(FireCounter>FireDelay)
			{
				FireCounter=0;
					
				if(Sound())
				{
						BulletSpawn.audio.Play();
					BulletSpawn.audio.mute=false;
				}
	
				
	if(Physics.Raycast(BulletSpawn.position,fwrd,out hit,100))
			{
				
			Debug.DrawLine(BulletSpawn.position,hit.point,Color.red);
			if(hit.collider.gameObject.tag=="Player")
			{
				Debug.Log("Health Decreasing");
				// Health is the width of GameMaster's health Rect, and each player hit takes 6
				// from it.
				GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width-=6;
			}
				
							
				Instantiate(Muzzle,BulletSpawn.position,Quaternion.Euler(BulletSpawn.eulerAngles.x,BulletSpawn.eulerAngles.y,BulletSpawn.eulerAngles.z));

				
				
					
			}
			}
		}
		
	}
	
	
	//============Hit Function=================
	void GotHit()
	{
		
		BulletCount++;
		Debug.Log("BulletCount");
		// The first hit stops firing until HitLift(1) sets firing and the 0.8 s delay back.
		firing=false;
		anim.SetBool("Hit",true);
		
		if(BulletCount>=2)
		{
		anim.SetBool("Hit",false);
		firing=false;
		BulletSpawn.audio.Stop();
		// A delay of 100 keeps FireCounter from reaching it during the 4.3 s before the object is
		// destroyed.
		FireDelay=100;
		
		// Play the sound when die
		if(Sound())
		{
			audio.PlayOneShot(dieSounds);
		}
		
		anim.SetBool("Die",true);		
		rigidbody.useGravity=false;
		rigidbody.isKinematic=true;
		
		// Disabling the script stops Update and FixedUpdate, so no further movement or shots
		// happen during the death animation.
		gameObject.GetComponent<enemy>().enabled=false;
		
		Destroy(gameObject,4.3f);
		}
		
	}
	public void HitLift(float recovered)
	{
		if(recovered==1f)
		{
			anim.SetBool("Hit",false);
		firing=true;
		FireDelay=0.8f;
			if(Sound())
			{
				BulletSpawn.audio.Play();
			}
		}
	}
	
	// For Sound Checking
	public bool Sound()
	{
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			return false;
		}
		return true;
	}
	

}
