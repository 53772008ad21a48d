/*
 * Plays clip 0 on the attached AudioSource at start. StartWaitingMusic switches to clip 0 and
 * StartGameplayMusic switches to clip 1, each restarting playback.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	public AudioClip[] music;
	void Start () {
		GetComponent<AudioSource>().clip = music[0];
		GetComponent<AudioSource>().Play();
	}
	void StartWaitingMusic()
	{
		GetComponent<AudioSource>().clip = music[0];
		GetComponent<AudioSource>().Play();
	}
	public void StartGameplayMusic()
	{
		GetComponent<AudioSource>().clip = music[1];
		GetComponent<AudioSource>().Play();
	}
}
