using UnityEngine;

/// <summary>
/// Sits on the Player and tells GameMaster which pick-up is in reach: a trigger tagged "PickUp"
/// sets PickHealth, one tagged "Ammo" sets PickAmmo, and leaving the trigger clears the flag.
/// GameMaster clears a flag itself when its button is pressed.
/// </summary>
public class playerhealth : MonoBehaviour {
	public bool PickHealth;
	public bool PickAmmo;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="PickUp")
		{
			PickHealth=true;
		}
		if(other.gameObject.tag=="Ammo")
		{
			PickAmmo=true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="PickUp")
		{
			PickHealth=false;
		}
		if(other.gameObject.tag=="Ammo")
		{
			PickAmmo=false;
		}
	}
}
