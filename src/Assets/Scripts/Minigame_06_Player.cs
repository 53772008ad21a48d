/*
 * Moves the minigame character from cross-platform input with a CharacterController, turning it
 * toward the input direction and driving the Running animation. Control unlocks 3.9 seconds after
 * Start. Standing still for five seconds while control is active drops the character at a random
 * spot and locks control for two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class Minigame_06_Player : MonoBehaviour 
{
	private CharacterController charController;
	private Vector3 moveDir;
	private Animator anim;
	public AudioClip[] sounds;
	public GameObject[] stars;
	private float moveSpeed=0;
	private bool canMove;
	/// <summary>
	/// Seconds of idle time left; reset to 5 whenever there is input.
	/// </summary>
	private float pusher;
	void Start () 
	{
		pusher=5;
		StartCoroutine("CanMove", 3.9f);
		charController = GetComponent<CharacterController>();
		anim=GetComponent<Animator>();
		moveSpeed=3;
	}
	
	void Update () 
	{
		charController.SimpleMove(Vector3.down*18*Time.deltaTime);
		if(canMove)
		{
			Move ();
		}
		if(pusher<=0)
		{
			pusher=5;
			canMove=false;
			transform.position=new Vector3(Random.Range(-4, 5),.5f, Random.Range(4, -5));
			StartCoroutine("CanMove", 2f);
		}
	}
	void Move()
	{
		float h = CrossPlatformInputManager.GetAxis("Horizontal");
		float v = CrossPlatformInputManager.GetAxis("Vertical");
		moveDir=new Vector3(h, 0, v);
		
		if(moveDir!= Vector3.zero)
		{
			Quaternion moveWay;
			moveWay = Quaternion.LookRotation(moveDir*1);
			// Turns smoothly toward the input direction instead of snapping to it.
			transform.rotation=Quaternion.Slerp(transform.rotation, moveWay,Time.deltaTime*16);
			charController.Move(moveDir.normalized*Time.deltaTime*moveSpeed);
			anim.SetBool("Running",true);
			pusher=5;
		}
		else 
		{
			if(canMove)
			{
				pusher-=Time.deltaTime;
			}
			anim.SetBool("Running",false);
		}
	}
	private IEnumerator CanMove(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		canMove=true;
	}
}
