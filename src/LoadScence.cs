/*
 * Waits WaitTime seconds after Start, then loads the scene whose build index is ScenceName.
 */
using UnityEngine;
using UnityEngine.UI;
using KGFUtils;
public class LoadScence : MonoBehaviour {
	[SerializeField] private float WaitTime;
	[SerializeField] private int ScenceName;
	void load()
	{
		print("load");
		Application.LoadLevel(ScenceName);
	}
	// Use this for initialization
	void Start () {
		// Invoke finds load by its string name, so renaming that method stops the delayed load.
		this.Invoke("load",WaitTime);
	}
}
