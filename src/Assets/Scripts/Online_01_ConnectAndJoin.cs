/*
 * Connects to Photon once, joins a random room on the master server, and creates a two-player room
 * when none can be joined. Connection failures and the concurrent-user limit are passed to
 * Online_01_ShowConnectionStatus as flags. Leaving a room before the game is finished sends the
 * player back to town, and the pet's needs are saved whenever opi is set.
 */
using UnityEngine;

public class Online_01_ConnectAndJoin : Photon.MonoBehaviour 
{
	public Online_01_PlayerInit opi;
	public Online_01_ShowConnectionStatus showStatus;
	public Online_01_GameManager ogm;
	protected byte gameVersionF;
	protected byte gameVersionA;
	protected byte gameMode;
	public bool AutoConnect = true;
	/// <summary>
	/// Cleared on the first attempt, so ConnectUsingSettings runs only once per instance even if
	/// the connection later drops.
	/// </summary>
	private bool ConnectInUpdate = true;
	
	virtual public void Start()
	{
		PhotonNetwork.autoJoinLobby = false;	
		gameVersionF=VersionManager.full;
		gameVersionA=VersionManager.additional;
		gameMode=0;
	}
	
	virtual public void Update()
	{
		if (this.ConnectInUpdate && this.AutoConnect && !PhotonNetwork.connected)
		{
			this.ConnectInUpdate = false;
			// The version string is full.additional.mode, so clients are only matched with others
			// that have the same values.
			PhotonNetwork.ConnectUsingSettings(gameVersionF+"."+gameVersionA+"."+gameMode );
		}
	}
	
	virtual public void OnPhotonMaxCccuReached()
	{
		showStatus.ccuMax=true;
	}
	
	virtual public void OnLeftRoom()
	{
		if(!ogm.isGameFinished)
		{
			Application.LoadLevelAsync("03_PocketTown");
		}
		if(opi!=null)
		{
			PlayerPrefs.SetFloat("FoodParam", opi.foodParam);
			PlayerPrefs.SetFloat("SleepParam", opi.sleepParam);
			PlayerPrefs.SetFloat("ToiletParam", opi.toiletParam);
			PlayerPrefs.SetFloat("HappinessParam", 100);
		}
	}
	
	virtual public void OnConnectedToMaster()
	{
		// to log the available regions, use this line:
		if(PhotonNetwork.networkingPeer.AvailableRegions!=null)
		{
			Debug.LogWarning("List of available regions counts "+ PhotonNetwork.networkingPeer.AvailableRegions.Count + ". First: " + PhotonNetwork.networkingPeer.AvailableRegions[0] + 
			                 " \t Current Region: "+PhotonNetwork.networkingPeer.CloudRegion);
		}
		PhotonNetwork.JoinRandomRoom();
	}
	
	
	virtual public void OnPhotonRandomJoinFailed()
	{
		RoomOptions roomOptions = new RoomOptions();
		roomOptions.maxPlayers = 2;
		// A null name lets the server generate the room name.
		PhotonNetwork.CreateRoom(null, roomOptions, null);
	}
	
	
	
	
	virtual public void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		showStatus.noInternet=true;
	}

	public  void OnJoinedRoom() 
	{ 
	}

	public void OnJoinedLobby() 
	{
	}
}
