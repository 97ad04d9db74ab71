// Stand-in for the KGF map-system plug-in: the game keeps a reference to the map and opens the
// KGFUtils namespace, and calls nothing on either.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour { }

namespace KGFUtils
{
	public static class KGFNamespace { }
}
