// Stand-in for the NGUI plug-in: a TweenScale shows its object (scale `to`) when played forward and
// hides it (scale `from`) in reverse, at once; a widget only carries its alpha.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.one;
	public void PlayForward() => transform.localScale = to;
	public void PlayReverse() => transform.localScale = from;
}

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}
