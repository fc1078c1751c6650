using UnityEngine;

// The game's own class that controller1 logs every frame; only the member that src/ calls.
public class omni : MonoBehaviour {
	public static float range;
}
