/*
 * Controls an enemy that first moves to Target1 and then engages. LateUpdate sorts PlayerDistance
 * into bands: between 15 and 18 it runs to Target1 and fires only once within 1 unit of it.
 * Between 6 and 15 it shoots and chases, under 6 it backs off, and beyond 18 it clears every
 * animation flag. FixedUpdate fires a 100-unit ray each FireDelay while firing is set, taking 4
 * from GameMaster's health bar width on a player hit. GotHit counts hits the same way as enemy:
 * the first pauses firing until HitLeft(1), and the second kills.
 */
using UnityEngine;

public class enemy2 : MonoBehaviour {
	Animator anim;
	public float PlayerDistance;
	public float Targetdistance;
	
	
	private float FireCounter;
	/// <summary>
	/// Not set in Start, so the Inspector value is used until HitLeft sets 0.8.
	/// </summary>
	public float FireDelay;
	
	public GameObject Player;
	public GameObject Target1;
	
	
	public float RoundSpeed;
	
	
	public Transform BulletSpawn;
	public RaycastHit hit;
	
	public bool firing;
	
	public GameObject Muzzle;
	public AudioClip dieSounds;
	public AudioSource audio;
	public int BulletCount;
	public float PlayerHealth;
	
	// Use this for initialization
	void Start ()
	{
		BulletCount=0;
		RoundSpeed=5;
		anim=GetComponent<Animator>();
		Player=GameObject.FindGameObjectWithTag("Player");
		PlayerHealth=GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width;
		
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		PlayerDistance=Vector3.Distance(Player.transform.position,transform.position);
		Targetdistance=Vector3.Distance(Target1.transform.position,transform.position);
		
		// The bounds are strict, so a distance of exactly 15 or 18 matches no branch, and the
		// bools from the previous frame stay as they were.
		if(PlayerDistance<18 && PlayerDistance>15)
		{		
				RunToTarget();	
			
				if(Targetdistance<1)
				{
				LookAtPlayer();	
				 firing=true;	
				}
			else
			{
				firing=false;
			}
		}
		else if(PlayerDistance<15 && PlayerDistance>6)
		{
			anim.SetBool("Shoot",true);
			anim.SetBool("Back",false);
			anim.SetBool("Chase",true);
			firing=true;
			LookAtPlayer();
		}
		
		// Separate from the chain above. Under 6 it sets Back and clears Chase, but the Shoot flag
		// and firing from earlier frames stay on.
		if(PlayerDistance<6)
		{
		
			anim.SetBool("Back",true);
			anim.SetBool("Chase",false);
		}
		else if(PlayerDistance>18)
				{
			// Beyond 18 every movement and shooting flag is cleared and the gunfire loop is
			// stopped.
			anim.SetBool("RunToTarget",false);
			firing=false;
			anim.SetBool("Shoot",false);
			anim.SetBool("Chase",false);
			anim.SetBool("Back",false);
			BulletSpawn.audio.Stop();
				}
	}
	
	//****************Run To Target****************//
	public void RunToTarget()
	{
		anim.SetBool("RunToTarget",true);
		Quaternion look=Quaternion.LookRotation(Target1.transform.position-transform.position);
		// Eases toward Target1 by deltaTime*5, roughly 8% of the remaining angle per frame at 60
		// fps.
		transform.rotation=Quaternion.Slerp(transform.rotation,look,Time.deltaTime*RoundSpeed);
	}
		
	
	//***************For Checking with Player**************//
	public void LookAtPlayer()
		{
			anim.SetBool("RunToTarget",false);
			anim.SetBool("Shoot",true);
			// LookAt turns the enemy fully first, so the Slerp that follows starts at the aim
			// rotation and leaves it unchanged.
			transform.LookAt(Player.transform.position);
			Quaternion aim=Quaternion.LookRotation(Player.transform.position-transform.position);
			transform.rotation=Quaternion.Slerp(transform.rotation,aim,Time.deltaTime*RoundSpeed);
	}
	//===========================================
	
	void GotHit()
	{
		
		BulletCount++;
		Debug.Log("BulletCount");
		firing=false;
		anim.SetBool("Hit",true);
		
		if(BulletCount>=2)
		{
		anim.SetBool("Hit",false);
		firing=false;
		BulletSpawn.audio.Stop();
		FireDelay=100;
		
		// Play the sound when die
		if(Sound())
		{
			audio.PlayOneShot(dieSounds);
		}
		
		anim.SetBool("Die",true);		
		rigidbody.useGravity=false;
		rigidbody.isKinematic=true;
		
		gameObject.GetComponent<enemy2>().enabled=false;
		
		// The object is removed 3.03 s after the second hit.
		Destroy(gameObject,3.03f);
		}
		
	}
	public void HitLeft(float recovered)
	{
		// Restores firing with a 0.8 s delay only when the argument is exactly 1, and restarts the
		// gunfire loop if sound is on.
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
	
	//**********Fire System**************//
	
	
	
	void FixedUpdate()
	{
		FireCounter+=Time.deltaTime;
		if(firing && FireCounter>FireDelay)
		{
				// Calling LookAtPlayer here faces the enemy at the player at the moment of each
				// shot, not just on the LateUpdate frames.
				LookAtPlayer();
				Vector3 fwrd=BulletSpawn.transform.TransformDirection(Vector3.forward);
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
				
				// Each player hit takes 4 from the health width, against 6 for enemy.
				GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width-=4;
				Debug.Log("Health Decreasing");
			}
							
				Instantiate(Muzzle,BulletSpawn.position,Quaternion.Euler(BulletSpawn.eulerAngles.x,BulletSpawn.eulerAngles.y,BulletSpawn.eulerAngles.z));
				
					
			}
		}
	}
	
	//********* Sound Checking
	public bool Sound()
	{
		// Returns true unless "False" is stored, so both Play calls above also run when the key is
		// absent.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			return false;
		}
		return true;
	}
		
}
