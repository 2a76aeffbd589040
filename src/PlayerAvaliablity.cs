/*
 * Holds a flag, true by default, that CameraDetection's ray-based rules need before they can
 * trigger.
 */
using UnityEngine;

public class PlayerAvaliablity : MonoBehaviour {

public bool playerIsAvaliable = true;
	
}
