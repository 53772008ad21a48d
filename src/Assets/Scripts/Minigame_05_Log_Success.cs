/*
 * When the player enters this success trigger, plays sounds[1] of the log, spawns stars[1] one
 * unit above the player and calls AddScore, which then overwrites the time label with the
 * incremented value.
 */
using UnityEngine;

public class Minigame_05_Log_Success : MonoBehaviour {
	public Minigame_05_Log mg_05_l;
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			GetComponent<AudioSource>().clip = mg_05_l.sounds[1];
			GetComponent<AudioSource>().Play();
			mg_05_l.mGUI.gLabels[8].text = mg_05_l.timeCounter.ToString();
			Instantiate(mg_05_l.stars[1],new Vector3(other.transform.position.x,other.transform.position.y+1,other.transform.position.z),other.transform.rotation);
			mg_05_l.AddScore();
		}
	}
}
