// Plain stand-ins for two store assets the game uses, not rebuilt: the vehicle controller
// (RCCCarControllerV2: its tuning values and camera points) and the bloom image effect
// (UnityStandardAssets.ImageEffects.BloomOptimized, a renderer effect).
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public GameObject camRot, innerCamera;
	public float maxspeed, engineTorque, brake;
	public bool shownLocked;

	/// <summary> Shows the car as locked, in the garage. </summary>
	public void GarageKorpus() => shownLocked = true;
}

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
	}
}
