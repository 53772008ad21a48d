/*
 * Moves the minigame 3 player from cross-platform input axes after a 4 s lock that matches the
 * round's start delay. Touching a Coin costs 3 seconds through the spawner, which is found by
 * name.
 */
using UnityEngine;
using System.Collections;

public class Minigame_03_Player : MonoBehaviour {
	
	private GameObject m_3_ds;
	
	private CharacterController charController;
	private Vector3 moveDir;
	private float moveSpeed;
	private Animator anim;
	private bool canMove;
	public GameObject starBad;
	void Start () {
		m_3_ds = GameObject.Find("Minigame_03_DropSpawner");
		moveSpeed = 1.5f;
		charController = GetComponent < CharacterController >();
		anim = GetComponent < Animator >();
		anim.SetBool("Holdup",true);
		StartCoroutine("CanMove",4f);
	}
	void Update () {
		// Pushes the controller down every frame, even while movement is locked.
		charController.SimpleMove(Vector3.down * 1);
		
		
		if(canMove){
			Move();
		}
	}

	void Move()
	{
		float h = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
		float v = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
		moveDir = new Vector3(h, 0, v);
		if(moveDir != Vector3.zero){
			//moving object
			Quaternion dir = Quaternion.LookRotation(moveDir * 1);
			transform.rotation = Quaternion.Slerp(transform.rotation, dir, Time.deltaTime * 16);
			// Input is normalized, so diagonal moves also run at 1.5 units per second; the turn
			// blends toward the input direction by deltaTime*16 each frame.
			charController.Move(moveDir.normalized * Time.deltaTime * moveSpeed);
			anim.SetBool("Holdwalk",true);
		}
		else{
			anim.SetBool("Holdwalk",false);
		}
	}

	IEnumerator CanMove(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		canMove = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Coin"){
			m_3_ds.SendMessage("SubtractTime");
			GetComponent<AudioSource>().Play();
			Instantiate(starBad,other.transform.position,other.transform.rotation);
		}
	}
}
