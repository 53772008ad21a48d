/*
 * Holds the per-second refill rate and the sit and exit transforms for a toilet.
 */
using UnityEngine;

public class Toilet : MonoBehaviour {

	public float usageSpeed;
	public Transform sitPlace;
	public Transform exitPlace;

}
