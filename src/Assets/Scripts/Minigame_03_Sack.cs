/*
 * Scores a catch when an object named Coin enters the sack's trigger: it asks the drop spawner to
 * add score, plays the sack's sound and spawns the star effect there.
 */
using UnityEngine;

public class Minigame_03_Sack : MonoBehaviour 
{
	public GameObject m_3_ds;
	public GameObject starGood;
	// Use this for initialization
	void Start () 
	{
		m_3_ds = GameObject.Find("Minigame_03_DropSpawner");
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.name == "Coin")
		{
			m_3_ds.SendMessage("AddScore");
			GetComponent<AudioSource>().Play();
			Instantiate(starGood,other.transform.position,other.transform.rotation);
		}
	}
}
