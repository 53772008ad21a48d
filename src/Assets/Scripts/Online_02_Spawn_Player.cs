/*
 * Spawns the local player's networked character when the room is joined and wires it to the game
 * manager and the connect-and-join component. The master client and the other client differ only
 * in side, facing and which game manager slot they fill.
 */
using UnityEngine;

public class Online_02_Spawn_Player : MonoBehaviour {

	public Online_02_ConnectAndJoin o_caj_02;
	public Online_02_GameManager o_02_gm;

	private Online_02_PlayerInit oPI;
	private Vector3 position;

	void OnJoinedRoom() {
		CreatePlayerObject();
	} // End of On Joined Room

	private void CreatePlayerObject() {

		if (PhotonNetwork.isMasterClient) {
			// The master client stands at x -1.25 with yaw 90, facing the other player, who is
			// placed at x 1.25 with yaw 270.
			position = new Vector3(-1.25f, 1f, 0f);

			GameObject player = PhotonNetwork.Instantiate("OnlineGames/OnlineGame02/"+ PlayerPrefs.GetString("CharacterName") +"_Online_02", 
				position, Quaternion.Euler(0f, 90f, 0f), 0);

			player.AddComponent<Online_02_PlayerController>();

			oPI = player.GetComponent<Online_02_PlayerInit>();
			oPI.oGM = o_02_gm;
			o_02_gm.onlinePlayerOne = player;

			player.SendMessage("SetupCharacter");
			o_caj_02.opi = this.oPI;
		} // ENd of is master client

		else {
			position = new Vector3(1.25f, 1f, 0f);

			GameObject player = PhotonNetwork.Instantiate("OnlineGames/OnlineGame02/"+ PlayerPrefs.GetString("CharacterName") +"_Online_02", 
				position, Quaternion.Euler(0f, 270f, 0f), 0);
			
			player.AddComponent<Online_02_PlayerController>();

			oPI = player.GetComponent<Online_02_PlayerInit>();
			oPI.oGM = o_02_gm;
			o_02_gm.onlinePlayerTwo = player;
			player.SendMessage("SetupCharacter");
			o_caj_02.opi = this.oPI;
		} // End of else

		StanAdmobAgent.HideBanner();
	} // End of CreatePlayerObject

}
