// A plain stand-in for the Unity engine's image effects, written from the game's calls: they hold
// their settings and draw nothing.
using UnityEngine;

public class GlowEffect : MonoBehaviour {
	public float glowIntensity;
	public Color glowTint;
}

public class BlurEffect : MonoBehaviour {
	public int iterations;
}

public class DepthOfFieldScatter : MonoBehaviour {
	public float focalLength;
}

public class FastBloom : MonoBehaviour {
	public float intensity;
}
