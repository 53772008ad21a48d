/*
 * Drives the locally owned pet. It reads the cross-platform input axes, turns and moves the
 * CharacterController at 3 units per second, and pushes non-kinematic rigidbodies it runs into. On
 * start it spawns this player's ball over the network. Only the client that owns the PhotonView
 * moves the pet; on other clients Update does nothing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(CharacterController))]
public class Online_01_PlayerController : MonoBehaviour
{
	[SerializeField] GameObject myBall;
		
	private CharacterController m_CharacterController;
	private Animator m_Animator;
	private PhotonView m_PhotonView;
	private Vector3 m_CurrentMovement;
	private float m_CurrentTurnSpeed;
	
	private void Start()
	{
		m_CharacterController = GetComponent<CharacterController>();
		m_Animator = GetComponent<Animator>();
		m_PhotonView = GetComponent<PhotonView>();
		
		if (m_PhotonView.isMine)
		{
			SpawnMyBall();
		}
	}
	
	private void Update()
	{
		if (m_PhotonView.isMine)
		{
			Move();
			
			ApplyGravityToCharacterController();
		}
	}

	private void ApplyGravityToCharacterController()
	{
		// Moves a fixed 9.81 units per second downward each frame rather than an accelerating
		// fall.
		m_CharacterController.Move(transform.up * Time.deltaTime * -9.81f);
	}
	
	private void Move()
	{
		float h = CrossPlatformInputManager.GetAxis("Horizontal");
		float v = CrossPlatformInputManager.GetAxis("Vertical");
		
		m_CurrentMovement = new Vector3(h, 0, v);
		
		if (m_CurrentMovement != Vector3.zero)
		{
			Quaternion newRotation = Quaternion.LookRotation(m_CurrentMovement * 1);
			// Slerping by deltaTime*16 turns the pet toward the input direction over a few frames
			// instead of snapping.
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 16);

			m_CharacterController.Move(m_CurrentMovement.normalized * Time.deltaTime * 3f);
			m_Animator.SetBool("Running", true);
		}
		else
		{
			m_Animator.SetBool("Running", false);
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Rigidbody hitRigidbody = hit.collider.attachedRigidbody;
		
		// no rigidbody
		if (hitRigidbody == null || hitRigidbody.isKinematic)
			return;
		
		// We dont want to push objects below us
		if (hit.moveDirection.y < -0.3f)
			return;
		
		// The vertical part is dropped, so a push is flat, at 1.5 times the horizontal move
		// direction.
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

		// Apply the push
		hitRigidbody.velocity = pushDir * 1.5f;
	}
	
	private void SpawnMyBall()
	{
		string _ballPath = "OnlineGames/OnlineGame01/Online_01_Ball";
		
		// The ball appears 1 unit up and 2 units along +z from the pet, and as a network object it
		// is created on every client.
		PhotonNetwork.Instantiate(_ballPath, new Vector3(this.transform.position.x, this.transform.position.y + 1.0f, this.transform.position.z + 2.0f), Quaternion.identity, 0);
	}
}
