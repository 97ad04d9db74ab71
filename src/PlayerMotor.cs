using UnityEngine;

/// <summary>
/// Only caches the Animator; no movement is done here.
/// </summary>
public class PlayerMotor : MonoBehaviour {
	Animator anim;
	
	
	
	
	// Use this for initialization
	void Start ()
	{
		anim=GetComponent<Animator>();

	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	
}
