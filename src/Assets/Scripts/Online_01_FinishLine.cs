/*
 * Credits the side matching this object's name, index 0 for Finish1 and index 1 for Finish2, then
 * ends the game.
 */
using UnityEngine;

public class Online_01_FinishLine : MonoBehaviour 
{
	public Online_01_GameManager ogm;
	void FinishGame()
	{
		if(name=="Finish1")
		{
			ogm.ScoreUpdate(0);
			ogm.FinishGame();
		}
		if(name=="Finish2")
		{
			ogm.ScoreUpdate(1);
			ogm.FinishGame();
		}
	}
}
