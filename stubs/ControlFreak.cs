// Stand-in for the Control Freak touch-input plug-in: CFInput reads the same host input as
// UnityEngine.Input, and the touch controller is a plain behaviour the game turns off and on.
using UnityEngine;

public static class CFInput
{
	public static bool GetKey(KeyCode key) => Input.GetKey(key);
	public static float GetAxis(string name) => Input.GetAxis(name);
	public static bool GetButton(string name) => Input.GetButton(name);
	public static bool GetButtonUp(string name) => Input.GetButtonUp(name);
}

public class TouchController : MonoBehaviour { }
