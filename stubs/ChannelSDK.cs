// Stand-in for the distribution channel's SDK object: its quit call quits the application.
using UnityEngine;

public class SDKManager : MonoBehaviour
{
	public void Quit_UnityByType() => Application.Quit();
}
