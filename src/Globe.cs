/*
 * A MonoBehaviour whose Start and Update hooks are empty, so attaching it has no effect.
 */
using UnityEngine;

public class Globe : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
