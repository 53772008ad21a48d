/*
 * Moves an obstacle sideways at moveSpeed and reverses it on each Border trigger. An Apple hitting
 * it takes three seconds off the shared timer. Speed rises by one every eight seconds, so 2
 * becomes 5 after 24 seconds.
 */
using UnityEngine;
using System.Collections;

public class Minigame_02_ObstacleController : MonoBehaviour
{
	[SerializeField]
	private float moveSpeed;

	[SerializeField]
	private bool moveRight;

	[SerializeField]
	private Minigame_02_Bullseye core;

	public GameObject starBad;

	/// <summary>
	/// Start runs only once the script is first enabled, so the speed ramp begins when StartGame
	/// enables the obstacle.
	/// </summary>
	private void Start()
	{
		StartCoroutine("IncreaseSpeed", 8.0f);
	}

	private void Update()
	{
		if(moveRight)
		{
			transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
		}
		else
		{
			transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.name == "Border")
		{
			if(moveRight)
			{
				moveRight = false;
			}
			else
			{
				moveRight = true;
			}
		}

		else if(other.name == "Apple")
		{
			core.timerCounter -= 3.0f;
			core.mGUI.gLabels[8].text = Mathf.RoundToInt(core.timerCounter).ToString();
			Instantiate(starBad, other.transform.position, Quaternion.identity);
			GetComponent<AudioSource>().Play();
		}
	}

	private IEnumerator IncreaseSpeed(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		moveSpeed ++;
		StartCoroutine ("IncreaseSpeed", 8.0f);
	}
}
