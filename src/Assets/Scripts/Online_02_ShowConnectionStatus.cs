using UnityEngine;
using UnityEngine.UI;

public class Online_02_ShowConnectionStatus : MonoBehaviour {

	public Online_02_GameManager ogm;
	public Online_02_GUI_Manager oGUI;

	public bool ccuMax;
	public bool noInternet;

	private float tCounter;
	private float startTime;

	/// <summary>
	/// Later assignments overwrite earlier ones, so the joined-room text wins over the connection
	/// messages.
	/// </summary>
	void LateUpdate () {

		if (!ccuMax) { // Not ccu max 
			oGUI.connStatus[0].text = LManager.onlineLabels[8] + GetConnectingDots();
			oGUI.connStatus[1].text = LManager.onlineLabels[2];

			if (noInternet) {
				oGUI.connStatus[0].text = LManager.onlineLabels[7];
				oGUI.connStatus[1].text = LManager.onlineLabels[5];
			}
		} // End of ccu max bool
		else if (ccuMax) {
			oGUI.connStatus[0].text = LManager.onlineLabels[4];
			oGUI.connStatus[1].text = LManager.onlineLabels[5];
		}

		if (PhotonNetwork.connectionStateDetailed == PeerState.Joined) { // Joined room
			oGUI.connStatus[0].text = LManager.onlineLabels[0] + "\n" + LManager.onlineLabels[1] + GetConnectingDots() + "\n" + GetTime();
		}

		if (PhotonNetwork.playerList.Length == 2) { // Opponent has connected 
			oGUI.panels[0].SetActive(false);

			if (ogm.isGameStarted) { // Game started
				oGUI.panels[1].SetActive(true);
				oGUI.panels[2].SetActive(true);
				// Disabling stops the status texts from overwriting the game panels every frame.
				this.enabled = false;
			}
		}

	} // End of Late Update

	/// <summary>
	/// When joined, this only disconnects and loads no scene here. When ccuMax and noInternet are
	/// both set, nothing disconnects. Panel 7 is shown in every case.
	/// </summary>
	public void CancelGame() {

		if (!ccuMax && !noInternet) { // Server has found, no ccu max
			if (PhotonNetwork.connectionStateDetailed == PeerState.Joined) { // Photon successfully joined
				PhotonNetwork.Disconnect();
			}
			else {
				PhotonNetwork.Disconnect();
				Application.LoadLevelAsync("03_PocketTown"); // Loading town
			}
		} // End of CCU bool
		
		else if (ccuMax && !noInternet) {
			// Loading town
			PhotonNetwork.Disconnect();
			Application.LoadLevelAsync("03_PocketTown");
		}

		else if (!ccuMax && noInternet) {
			PhotonNetwork.Disconnect();
			Application.LoadLevelAsync("03_PocketTown");
		}

		oGUI.panels[7].SetActive(true);

	} // End of cancel game method

	/// <summary>
	/// Whole seconds since the scene loaded.
	/// </summary>
	private string GetTime() {
		return Mathf.FloorToInt(Time.timeSinceLevelLoad).ToString();
	} // End of time calculating

	private string GetConnectingDots() {
		string dots = string.Empty;

		// Three steps per second through 0 to 3 dots. At 2.0 s: 6 % 4 = 2 dots.
		int dotCount = Mathf.FloorToInt((Time.timeSinceLevelLoad * 3) % 4);

		for (int i = 0; i < dotCount; i++) {
			dots += ".";
		}

		return dots;
	} // End of connection dots

}
