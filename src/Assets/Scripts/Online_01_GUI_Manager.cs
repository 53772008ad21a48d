/*
 * Shows localized labels and toggles the quit dialog with Escape. The dialog replaces the lobby
 * panel before the game starts and the game panel after it. exitRequest tracks whether Escape last
 * opened or closed it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Online_01_GUI_Manager : MonoBehaviour 
{
	public Online_01_GameManager o_01_gm;
	public Text[] valueText;
	public Text[] connStatus;
	public GameObject[] panels;
	public Image[] ConfCircle;
	public Sprite ConfCircleSprite;
	private bool exitRequest;
	void Start () 
	{
		valueText[2].text=LManager.gMenu[12];
		valueText[3].text=LManager.gLabels[21];
		connStatus[5].text=LManager.onlineLabels[12];
	}
	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!exitRequest)
			{
				AskQuit();
				exitRequest=true;
			}
			else if(exitRequest)
			{
				QuitNo();
				exitRequest=false;
			}
		}
	}
	
	public void AskQuit()
	{
		// Only the panel matching the current game state is hidden.
		if(!o_01_gm.isGameStarted)
		{
			panels[0].SetActive(false);
		}
		if(o_01_gm.isGameStarted)
		{
			panels[1].SetActive(false);
		}
		panels[4].SetActive(true);
	}
	public void QuitNo()
	{
		if(!o_01_gm.isGameStarted)
		{
			panels[0].SetActive(true);
		}
		if(o_01_gm.isGameStarted)
		{
			panels[1].SetActive(true);
		}
		panels[4].SetActive(false);
	}
}
