using UnityEngine;

/// <summary>
/// Data only; other scripts read the speed and the two places.
/// </summary>
public class Bed : MonoBehaviour {

	public float usageSpeed;
	public Transform sleepPlace;
	public Transform exitPlace;

}
