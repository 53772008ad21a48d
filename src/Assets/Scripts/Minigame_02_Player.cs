/*
 * Keeps the second minigame's player on the ground and performs throws requested by the GUI, paced
 * by chained coroutines.
 */
using UnityEngine;
using System.Collections;

public class Minigame_02_Player : MonoBehaviour
{
	private CharacterController charController;
	private Vector3 moveDir;
	private Animator anim;
	private bool canThrow;

	public GameObject apple;

	private void Start()
	{
		charController = GetComponent<CharacterController>();
		canThrow = true;
		anim = GetComponent<Animator>();
	}

	private void Update()
	{
		// Let gravity affect the player
		charController.SimpleMove(Vector3.down * 1.0f);
	}

	public void ThrowTomato()
	{
		// canThrow drops at once, so repeated presses are ignored. The animation starts after 0.1
		// s, the apple spawns at 0.4 s, and throwing is allowed again at 0.55 s.
		if(canThrow)
		{
			StartCoroutine("StartThrow", 0.1f);
			canThrow = false;
		}
	}

	private IEnumerator StartThrow(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);	
		anim.SetBool("Attack01", true);
		StartCoroutine("Throw", 0.3f);
		StartCoroutine("StopThrow", 0.45f);
	}

	private IEnumerator StopThrow(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);	
		canThrow = true;
		anim.SetBool("Attack01", false);
	}

	private IEnumerator Throw(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);	
		// Spawned one unit above the pivot with the player's rotation, so the apple's forward
		// flight follows the player's facing.
		Instantiate(apple, new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), transform.rotation);
		GetComponent<AudioSource>().Play();
	}
}
