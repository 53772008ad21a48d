/*
 * Moves and animates a player's pet character: only the owning client applies constant downward
 * movement through its CharacterController, plays the jump or fall reaction when the game manager
 * sends WonPose or LosePose, and pushes loose rigidbodies it walks into. Each reaction starts a
 * coroutine that sets an animator flag, plays a clip and spawns an effect taken from
 * Online_02_PlayerInit, and a second coroutine clears the flag and allows the reaction again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Online_02_PlayerController : MonoBehaviour
{
    [SerializeField] GameObject myBall;

    CharacterController m_CharacterController;
    Animator m_Animator;
    PhotonView m_PhotonView;

    Vector3 m_CurrentMovement;
    float m_CurrentTurnSpeed;

    bool canJump;
    bool canFall;

    Online_02_PlayerInit o_02_pi;

    void Start()
    {
        m_CharacterController = GetComponent<CharacterController>();
        m_Animator = GetComponent<Animator>();
        m_PhotonView = GetComponent<PhotonView>();

        canJump = true;
        canFall = true;

        o_02_pi = GetComponent<Online_02_PlayerInit>();
    }

    void Update()
    {
        if (m_PhotonView.isMine)
        {
            ApplyGravityToCharacterController();
        }
    }

    /// <summary>
    /// Moves down at a fixed 9.81 units per second rather than speeding up, so the
    /// CharacterController stays pressed to the ground.
    /// </summary>
    void ApplyGravityToCharacterController()
    {
        m_CharacterController.Move(transform.up * Time.deltaTime * -1f * 9.81f); //гравитация
    }

    /// <summary>
    /// Called by name through SendMessage. `canJump` blocks a new jump until StopJump clears it
    /// about 1.1 s later; non-owned copies ignore the message.
    /// </summary>
    void WonPose()
    {
        if (canJump && m_PhotonView.isMine)
        {
            StartCoroutine("StartJump", 0.1f);
            canJump = false;
        }
    }

    void LosePose()
    {
        if (canFall && m_PhotonView.isMine)
        {
            StartCoroutine("StartFall", 0.1f);
            canFall = false;
        }
    }

    /// <summary>
    /// Sound index 0 and effect index 0 belong to the win reaction; the effect spawns 1 unit above
    /// the pet.
    /// </summary>
    IEnumerator StartJump(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_Animator.SetBool("Jump", true);
        StartCoroutine("StopJump", 1f);
        GetComponent<AudioSource>().clip = o_02_pi.sounds[0];
        GetComponent<AudioSource>().Play();
        Instantiate(o_02_pi.stars[0], new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation);
    }

    IEnumerator StopJump(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canJump = true;
        m_Animator.SetBool("Jump", false);
    }

    /// <summary>
    /// The fall uses index 1 of the sounds and effects and resets after 0.5 s, so a lose reaction
    /// is shorter than a win.
    /// </summary>
    IEnumerator StartFall(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_Animator.SetBool("Fall", true);
        StartCoroutine("StopFall", 0.5f);
        GetComponent<AudioSource>().clip = o_02_pi.sounds[1];
        GetComponent<AudioSource>().Play();
        Instantiate(o_02_pi.stars[1], new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation);
    }

    IEnumerator StopFall(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canFall = true;
        m_Animator.SetBool("Fall", false);
    }

    /// <summary>
    /// Pushes only non-kinematic rigidbodies, and not when the hit direction points down more than
    /// 0.3, so standing on an object does not shove it. The push is horizontal at 1.5 times the
    /// move direction.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody; //сударение

        if (body == null || body.isKinematic)
        {
            return;
        }

        if (hit.moveDirection.y < -0.3f)
        {
            return;
        }

        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0f, hit.moveDirection.z);

        body.velocity = pushDir * 1.5f;
    }
}
