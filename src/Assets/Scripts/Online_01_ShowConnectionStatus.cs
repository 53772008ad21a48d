/*
 * Keeps the matchmaking status text current each frame. It shows a connecting message with
 * animated dots, error text when the server is full or there is no internet, and, once in a room,
 * a waiting message with the seconds since the scene loaded. When the second player arrives it
 * hides the waiting panel, and once the match starts it shows the game panel and disables itself.
 */
using UnityEngine;

public class Online_01_ShowConnectionStatus : MonoBehaviour
{
	public Online_01_GameManager ogm;

	public Online_01_GUI_Manager oGUI;
	
	public GameObject[] panels;

	public UnityEngine.UI.Text[] connStatus;

	public bool ccuMax;

	public bool noInternet;
	
	private float tCounter;

	private float startTime;

	private void LateUpdate()
	{
		if (!this.ccuMax)
		{
			this.oGUI.connStatus[0].text = LManager.onlineLabels[8] + this.GetConnectingDots();
			this.oGUI.connStatus[1].text = LManager.onlineLabels[2];
			if (this.noInternet)
			{
				this.oGUI.connStatus[0].text = LManager.onlineLabels[7];
				this.oGUI.connStatus[1].text = LManager.onlineLabels[5];
			}
		}
		else if (this.ccuMax)
		{
			this.oGUI.connStatus[0].text = LManager.onlineLabels[4];
			this.oGUI.connStatus[1].text = LManager.onlineLabels[5];
		}
		// Checked after the error branches, so being in a room overrides the first status line.
		if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
		{
			this.oGUI.connStatus[0].text = LManager.onlineLabels[0] + "\n" + LManager.onlineLabels[1] + this.GetConnectingDots() + "\n" + this.GetTime();
		}

		if (PhotonNetwork.playerList.Length == 2)
		{
			this.oGUI.panels[0].SetActive(false);
			if (this.ogm.isGameStarted)
			{
				this.oGUI.panels[1].SetActive(true);
				base.enabled = false;
			}
		}
	}

	public void CancelGame()
	{
		// With both flags set nothing disconnects and only panels[3] is shown. Inside a room it
		// disconnects without loading a scene itself.
		if (!this.ccuMax && !this.noInternet)
		{
			if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				PhotonNetwork.Disconnect();
			}
			else
			{
				PhotonNetwork.Disconnect();
				Application.LoadLevelAsync("03_PocketTown");
			}
		}
		else if (this.ccuMax && !this.noInternet)
		{
			PhotonNetwork.Disconnect();
			Application.LoadLevelAsync("03_PocketTown");
		}
		else if (!this.ccuMax && this.noInternet)
		{
			PhotonNetwork.Disconnect();
			Application.LoadLevelAsync("03_PocketTown");
		}
		this.oGUI.panels[3].SetActive(true);
	}

	private string GetTime()
	{
		return Mathf.FloorToInt(Time.timeSinceLevelLoad).ToString();
	}

	private string GetConnectingDots()
	{
		string dots = string.Empty;
		// Cycles through 0 to 3 dots at three steps per second: at 1.0 s, 3.0 % 4 gives 3 dots,
		// and at 1.5 s, 4.5 % 4 gives 0.
		int dotCount = Mathf.FloorToInt(Time.timeSinceLevelLoad * 3.0f % 4.0f);
		for (int i = 0; i < dotCount; i++)
		{
			dots += ".";
		}
		return dots;
	}
}
