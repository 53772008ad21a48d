/*
 * Tells whichever finish line the ball enters to run its FinishGame.
 */
using UnityEngine;

public class Online_01_Ball : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.name=="Finish1")
		{
			other.SendMessage("FinishGame");
		}
		if(other.name=="Finish2")
		{
			other.SendMessage("FinishGame");
		}
	}
}
