/*
 * When an object named Coin enters this trigger, it cuts 3 seconds through SubtractTime, plays the
 * sound and spawns starBad one unit above the object.
 */
using UnityEngine;

public class Minigame_03_GroundCollider : MonoBehaviour {
	public Minigame_03_DropSpawner ds;
	public GameObject starBad;
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Coin"){
			ds.SendMessage("SubtractTime");
			GetComponent<AudioSource>().Play();
			Instantiate(starBad,new Vector3(other.transform.position.x,other.transform.position.y + 1,other.transform.position.z),other.transform.rotation);
		}
	}
}
