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
			GameObject gameObject = PhotonNetwork.Instantiate("OnlineGames/OnlineGame01/" + PlayerPrefs.GetString("CharacterName") + "_Online_01", this.position, Quaternion.identity, 0);
			gameObject.AddComponent<Online_01_PlayerController>();
			this.oPI = gameObject.GetComponent<Online_01_PlayerInit>();
			this.oPI.oGM = this.o_01_gm;
			gameObject.SendMessage("SetupCharacter");
			Camera.main.SendMessage("SetCamera", gameObject);
			this.o_caj_01.opi = this.oPI;
		}
		else
		{
			this.position = new Vector3(5f, 1f, -4f);
			GameObject gameObject2 = PhotonNetwork.Instantiate("OnlineGames/OnlineGame01/" + PlayerPrefs.GetString("CharacterName") + "_Online_01", this.position, Quaternion.identity, 0);
			gameObject2.AddComponent<Online_01_PlayerController>();
			this.oPI = gameObject2.GetComponent<Online_01_PlayerInit>();
			this.oPI.oGM = this.o_01_gm;
			gameObject2.SendMessage("SetupCharacter");
			Camera.main.SendMessage("SetCamera", gameObject2);
			this.o_caj_01.opi = this.oPI;
		}
		StanAdmobAgent.HideBanner();
	}
}
