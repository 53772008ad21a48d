/*
 * Keeps the pet grounded with a constant downward SimpleMove and plays win or lose reactions on
 * request. WonPose and LosePose each start a delayed coroutine only while their flag allows it.
 * The start coroutine sets the Animator bool, plays the matching sound, spawns a star effect one
 * unit above the pet and schedules a stop coroutine, which clears the bool and re-arms the flag.
 */
using UnityEngine;
using System.Collections;

public class Minigame_04_Player : MonoBehaviour 
{
	CharacterController charController;
	Vector3 moveDir;
	private Animator anim;
	bool canJump,canFall;
	public AudioClip[] sounds;
	public GameObject[] stars;
	// Use this for initialization
	void Start () 
	{
		charController = GetComponent<CharacterController>();
		canJump = true;
		canFall = true;
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		charController.SimpleMove(Vector3.down*1);
	}
	
	public void WonPose()
	{
		// Repeated calls are ignored, because canJump stays false from here until StopJump runs
		// about 1.1 seconds later (0.1 + 1.0).
		if (canJump)
		{
			StartCoroutine("StartJump",0.1f);
			canJump = false;
		}
	}
	
	public void LosePose()
	{
		if (canFall)
		{
			StartCoroutine("StartFall",0.1f);
			canFall = false;
		}
	}
	
	IEnumerator StartJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		anim.SetBool("Jump",true);
		StartCoroutine("StopJump",1.0f);
		// sounds[0] and stars[0] belong to the win pose, and sounds[1] and stars[1] to the lose
		// pose.
		GetComponent<AudioSource>().clip = sounds[0];
		GetComponent<AudioSource>().Play();
		Instantiate(stars[0],new Vector3(transform.position.x,transform.position.y+1,transform.position.z),transform.rotation);
	}
	
	IEnumerator StopJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		canJump = true;
		anim.SetBool("Jump",false);
	}

	IEnumerator StartFall(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		anim.SetBool("Fall",true);
		StartCoroutine("StopFall",0.5f);
		GetComponent<AudioSource>().clip = sounds[1];
		GetComponent<AudioSource>().Play();
		Instantiate(stars[1],new Vector3(transform.position.x,transform.position.y+1,transform.position.z),transform.rotation);
	}
	
	IEnumerator StopFall(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		canFall = true;
		anim.SetBool("Fall",false);
	}
}
