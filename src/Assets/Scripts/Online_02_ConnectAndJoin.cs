/*
 * Connects to Photon once, joins any open room, or creates a two-player room when none is free. It
 * reports a full server or a failed connection to the status display. The version string built
 * from VersionManager's numbers and the game mode keeps players of different builds or modes
 * apart. On leaving the room it returns to the town scene unless the match has finished, and it
 * saves the pet's needs.
 */
using UnityEngine;

public class Online_02_ConnectAndJoin : Photon.MonoBehaviour
{
	public Online_02_PlayerInit opi;

	public Online_02_ShowConnectionStatus showStatus;

	public Online_02_GameManager ogm;

	public bool AutoConnect = true;

	protected byte gameVersionF;

	protected byte gameVersionA;

	protected byte gameMode;
	
	private bool ConnectInUpdate = true;

	public virtual void Start()
	{
		PhotonNetwork.autoJoinLobby = false;
		this.gameVersionF = VersionManager.full;
		this.gameVersionA = VersionManager.additional;
		this.gameMode = 1;
	}
	
	public virtual void Update()
	{
		// ConnectInUpdate is cleared first so the connect is tried only once, even while it is
		// still in progress; for example, versions 1 and 4 with mode 1 give "1.4.1".
		if (this.ConnectInUpdate && this.AutoConnect && !PhotonNetwork.connected)
		{
			this.ConnectInUpdate = false;
			PhotonNetwork.ConnectUsingSettings(this.gameVersionF + "." + this.gameVersionA + "." + this.gameMode);
		}
	}

	public virtual void OnPhotonMaxCccuReached()
	{
		this.showStatus.ccuMax = true;
	}
	
	public virtual void OnLeftRoom()
	{
		if (!this.ogm.isGameFinished)
		{
			Application.LoadLevelAsync("03_PocketTown");
		}
		if (this.opi != null)
		{
			PlayerPrefs.SetFloat("FoodParam", this.opi.foodParam);
			PlayerPrefs.SetFloat("SleepParam", this.opi.sleepParam);
			PlayerPrefs.SetFloat("ToiletParam", this.opi.toiletParam);
			// Happiness is always saved as a full 100, whatever the pet's current value.
			PlayerPrefs.SetFloat("HappinessParam", 100);
		}
	}

	public virtual void OnConnectedToMaster()
	{
		if (PhotonNetwork.networkingPeer.AvailableRegions != null)
		{
			Debug.LogWarning("List of available regions counts " + PhotonNetwork.networkingPeer.AvailableRegions.Count + ". First: " + PhotonNetwork.networkingPeer.AvailableRegions[0] + " \t Current Region: " + PhotonNetwork.networkingPeer.CloudRegion);
		}
		PhotonNetwork.JoinRandomRoom();
	}
	
	public virtual void OnPhotonRandomJoinFailed()
	{
		RoomOptions roomOptions = new RoomOptions();
		roomOptions.maxPlayers = 2;
		// A null name lets the server choose one, and maxPlayers caps the room at two.
		PhotonNetwork.CreateRoom(null, roomOptions, null);
	}
	
	public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		this.showStatus.noInternet = true;
	}

	public void OnJoinedRoom()
	{
	}
	
	public void OnJoinedLobby()
	{
	}
}
