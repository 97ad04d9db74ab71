using UnityEngine;

/// <summary>
/// Flags are set from outside; once set, the object is destroyed 0.2 s later.
/// </summary>
public class PickUps : MonoBehaviour {
		public bool isDestroy;
		public bool isAmmosDes;

		public AudioClip pickSound;
		public AudioSource audio;
		
		public GameObject arrow;
	// Use this for initialization
	void Start ()
	{
		isDestroy=false;
		isAmmosDes=false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each flag is cleared once handled, so the sound plays once in the 0.2 s before
		// destruction.
		if(isDestroy)
		{
				Destroy(this.gameObject,0.2f);
				Destroy(this.arrow,0.2f);
			audio.PlayOneShot(pickSound);
			isDestroy=false;
		}
		if(isAmmosDes)
		{
			Destroy(gameObject,0.2f);
			audio.PlayOneShot(pickSound);
			isAmmosDes=false;
		}
	}
}
