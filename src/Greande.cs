using UnityEngine;

/// <summary>
/// Throwing only raises the "GranadeThrow" animator bool while G is held; nothing here clears it
/// again.
/// </summary>
public class Greande : MonoBehaviour {
	private Animator anim;
	public Rigidbody Projectile;

	public GameObject GrenadeSpawn;

	public float forces;



	public GameObject enemy;

	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
		// This overrides any inspector value on every Start.
		forces = 10f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (CFInput.GetKey(KeyCode.G))
		{ 
			
			
			
			anim.SetBool("GranadeThrow",true);
			
			
		}
	}

}
