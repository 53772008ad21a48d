/*
 * Drives the first minigame's player. Gravity is applied every frame, but input-driven movement
 * starts only after a four-second coroutine delay set in Start. Move turns the character toward
 * the input direction, walks it and toggles the Running animation. An object named Ball entering
 * the trigger makes the ball shooter, found by name, subtract time.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class Minigame_01_Player : MonoBehaviour
{
	private CharacterController charController;
	private Vector3 moveDir;
	private Animator anim;

	public GameObject starBad;
	private bool canMove;
	private GameObject m_1_bs;

	private void Start()
	{
		charController = GetComponent<CharacterController>();
		anim = GetComponent<Animator>();

		StartCoroutine("CanMove", 4.0f);

	}

	private void Update()
	{
		// Looked up by name on every frame so that the trigger handler has a target to message.
		m_1_bs = GameObject.Find("Minigame_01_BallShooter");

		// Let gravity affect the player
		charController.SimpleMove(Vector3.down * 1.0f);
		if(canMove)
		{
			Move();
		}
	}

	private void Move()
	{
		// Get axis inputs
		float inputX = CrossPlatformInputManager.GetAxis("Horizontal");
		float inputZ = CrossPlatformInputManager.GetAxis("Vertical");	
		moveDir = new Vector3(inputX, 0.0f, inputZ);
	
		if(moveDir != Vector3.zero)
		{
			// Rotate to desired direction
			Quaternion lastRot = Quaternion.LookRotation(moveDir * 1.0f);
			// A Slerp factor of Time.deltaTime * 16 closes about 27% of the remaining angle per
			// frame at 60 fps, so turning is quick but smooth.
			transform.rotation = Quaternion.Slerp(transform.rotation, lastRot, Time.deltaTime * 16.0f);
	
			// Move to desired direction
			charController.Move(moveDir.normalized * Time.deltaTime * 3.0f);
			anim.SetBool ("Running", true);
		}
		else
		{
			anim.SetBool ("Running", false);
		}

	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.name == "Ball")
		{
			m_1_bs.SendMessage("SubtractTime");
			Instantiate (starBad, other.transform.position, Quaternion.identity);
			GetComponent<AudioSource> ().Play ();
		}
	}

	private IEnumerator CanMove(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		canMove = true;
	}
}
