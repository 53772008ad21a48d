/*
 * When this client joins a room it spawns its own pet over the network and picks a side by role:
 * the master client at x = -5, the other at x = 5. The spawned pet gets a player controller and is
 * linked to the game manager. It is then told to set up its looks, made the camera target and
 * handed to the connect script, after which the banner is hidden.
 */
using UnityEngine;

public class Online_01_Spawn_Player : MonoBehaviour {

	public Online_01_ConnectAndJoin o_caj_01;

	public Online_01_GameManager o_01_gm;

	private Online_01_PlayerInit oPI;	

	private Vector3 position;

	private void OnJoinedRoom()
	{
		CreatePlayerObject();
	}

	private void CreatePlayerObject()
	{
		if (PhotonNetwork.isMasterClient)
		{
			this.position = new Vector3(-5f, 1f, -4f);
			// The prefab is the saved CharacterName plus the _Online_01 suffix, loaded from the
			// OnlineGames/OnlineGame01 resources folder.
			GameObject player = PhotonNetwork.Instantiate("OnlineGames/OnlineGame01/" + PlayerPrefs.GetString("CharacterName") + "_Online_01", this.position, Quaternion.identity, 0);
			player.AddComponent<Online_01_PlayerController>();
			this.oPI = player.GetComponent<Online_01_PlayerInit>();
			this.oPI.oGM = this.o_01_gm;
			// Sent after oGM is set, because SetupCharacter writes the style multiplier into it.
			player.SendMessage("SetupCharacter");
			Camera.main.SendMessage("SetCamera", player);
			this.o_caj_01.opi = this.oPI;
		}
		else
		{
			this.position = new Vector3(5f, 1f, -4f);
			GameObject player = PhotonNetwork.Instantiate("OnlineGames/OnlineGame01/" + PlayerPrefs.GetString("CharacterName") + "_Online_01", this.position, Quaternion.identity, 0);
			player.AddComponent<Online_01_PlayerController>();
			this.oPI = player.GetComponent<Online_01_PlayerInit>();
			this.oPI.oGM = this.o_01_gm;
			player.SendMessage("SetupCharacter");
			Camera.main.SendMessage("SetCamera", player);
			this.o_caj_01.opi = this.oPI;
		}
		StanAdmobAgent.HideBanner();
	}
}
