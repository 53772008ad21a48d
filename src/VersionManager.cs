/*
 * Sets the static version bytes to full = 1 and additional = 2 when Start runs.
 */
using UnityEngine;

public class VersionManager : MonoBehaviour {
	public static byte full;
	public static byte additional;

	void Start () {
		full = 1;
		additional = 2;
	}
}
