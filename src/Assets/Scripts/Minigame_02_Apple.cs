/*
 * Thrown projectile. It is renamed Apple so other triggers can recognize it, flies along its local
 * forward at 16 units per second, and destroys itself on hitting an Obstacle or the Bullseye.
 */
using UnityEngine;

public class Minigame_02_Apple : MonoBehaviour
{
	private void Start()
	{
		name = "Apple";
	}

	private void Update()
	{
		transform.Translate(Vector3.forward * 16.0f * Time.deltaTime);
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.name == "Obstacle")
		{
			Destroy(this.gameObject);
		}
		if(other.name == "Bullseye")
		{
			Destroy(this.gameObject);
		}
	}
}
