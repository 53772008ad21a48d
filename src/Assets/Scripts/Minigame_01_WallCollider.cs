/*
 * A Ball entering this wall's trigger scores via the ball shooter, plays this object's sound and
 * spawns a starGood effect at the ball.
 */
using UnityEngine;

public class Minigame_01_WallCollider : MonoBehaviour
{
	public GameObject m_01_bs;

	public GameObject starGood;

	private void OnTriggerEnter(Collider other)
	{
		if(other.name == "Ball")
		{
			m_01_bs.SendMessage("AddScore");
			GetComponent<AudioSource>().Play();
			Instantiate(starGood, other.transform.position, Quaternion.identity);
		}
	}
}
