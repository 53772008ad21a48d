using UnityEngine;
using Xunit;

public class OnlineTests
{
	// A new pet opens online minigame n from the town's menu and connects; a costumeless one wears the third skin.
	static void Launch(int n, bool costumeless = false)
	{
		Play.NewPet();
		// The costumeless pet gets a non-default skin so the test can check which texture was
		// applied.
		if (costumeless) { PlayerPrefs.SetString("CostumeString", ""); PlayerPrefs.SetString("SkinString", "animal_ch_bear_body_2"); }
		Play.Do("click GUIManager.TutorialOk", "click GUIManager.OpenMenu", "click GUIManager.ShowOnLineMinigames", "click GUIManager.ChooseOnLineMinigame " + n, "click GUIManager.LaunchMinigame");
		Assert.Equal("05_Online_" + n, Application.loadedLevelName);
	}

	[Fact]
	public void RollingBallsThePetPushesItsBallOverItsLineAndWins()
	{
		Launch(0);
		Assert.Contains("ConnectionStatus: Connecting", Play.Look());
		Play.Do("wait 1");
		Assert.Contains("ConnectionStatus: Connection established / Looking for opponents", Play.Look());
		Assert.Contains("Music: waiting", Play.Look());
		Play.Do("opponent join");
		Assert.Contains("Music: gameplay", Play.Look());
		Assert.Contains("ReadyQuestion: Are you ready?", Play.Look());
		// The match starts once both players confirm; a win pays 13 coins.
		Play.Do("click Online_01_GameManager.ConfirmGame", "opponent rpc ConfGame", "wait 4.5");
		Assert.Contains("MatchTime", Play.Look());
		int money = PlayerPrefs.GetInt("MyMoney");
		Play.Do("axis Vertical 1", "wait 10");
		Assert.Contains("Result: You Won!", Play.Look());
		Assert.Equal(money + 13, PlayerPrefs.GetInt("MyMoney"));
		Play.Do("click Online_01_ShowConnectionStatus.CancelGame", "wait 0.5");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);

		Launch(0);
		// With the opponent hosting, this client is the joiner and spawns at x = 5; it settles at
		// y = 0.
		Play.Do("opponent host", "wait 1", "click Online_01_GameManager.ConfirmGame", "opponent rpc ConfGame", "opponent rpc StartTimeUpd 2");
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.Equal(new Vector3(5, 0, -4), GameObject.FindGameObjectWithTag("Player").transform.position);
		Play.Do("opponent rpc ScoreUpd 0", "opponent rpc FGame");
		Assert.Contains("Result: You lose :(", Play.Look());
		Play.Do("wait 0.5", "click Online_01_ShowConnectionStatus.CancelGame", "wait 0.5");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);

		Launch(0);
		Play.Do("wait 1", "opponent join", "click Online_01_GameManager.ConfirmGame", "opponent rpc ConfGame", "wait 4.5",
			"opponent rpc ScoreUpd 1", "opponent rpc ScoreUpd 0", "opponent rpc FGame", "wait 0.5");
		Assert.Contains("Result: The game ended in a draw", Play.Look());
	}

	[Fact]
	public void RockPaperScissorsOnlineRoundsCostTheLoserHealthUntilNone()
	{
		Launch(1);
		Play.Do("wait 1", "opponent join", "click Online_02_GameManager.ConfirmGame", "opponent rpc ConfGame", "wait 4.1");
		int money = PlayerPrefs.GetInt("MyMoney");
		for (int round = 1; round <= 8; round++)
		{
			// Rock against Paper loses round 1. Against Scissors, the opponent's health then drops
			// by one per round to 0 in round 8.
			Play.Do("click Online_02_GameManager.MakeChoice 0", "opponent rpc Player2Choice " + (round == 1 ? 1 : 2), "wait 5.3");
			string look = Play.Look();
			Assert.Contains("Player2Choice: image " + (round == 1 ? "Paper" : "Scissors"), look);
			Assert.Contains(round == 1 ? "RoundResult: You Lose" : "RoundResult: You Won", look);
			if (round < 8) Assert.Contains("Player1Health: 6\nPlayer2Health: " + (8 - round), look);
			Play.Do("wait 0.7");
		}
		Assert.Contains("Result: You Won!", Play.Look());
		Assert.Equal(money + 13, PlayerPrefs.GetInt("MyMoney"));
		// Finishing disconnects.
		Assert.False(PhotonNetwork.connected);

		Launch(1);
		// As guest, Scissors beats the host's Paper.
		Play.Do("opponent host", "wait 1", "click Online_02_GameManager.ConfirmGame", "opponent rpc ConfGame", "opponent rpc StartGame",
			"click Online_02_GameManager.MakeChoice 2", "opponent rpc Player1Choice 1", "opponent rpc DoChoice", "opponent rpc ShowResult", "wait 1.2");
		Assert.Contains("RoundResult: You Won", Play.Look());
		Assert.Contains("Player1Choice: image Paper", Play.Look());

		// Without a costume the pet still wears its skin; nobody choosing, both reach 0 health together: one draw.
		Launch(1, costumeless: true);
		Play.Do("wait 1", "opponent join", "click Online_02_GameManager.ConfirmGame", "opponent rpc ConfGame");
		var pet = GameObject.FindGameObjectWithTag("Player").GetComponent<Online_02_PlayerInit>();
		Assert.Equal("animal_ch_bear_body_2", pet.playerMesh.materials[0].GetTexture("_MainTex").name);
		// Nobody choosing drains both healths together, which ends in a draw.
		Play.Do("wait 50");
		Assert.Contains("Result: The game ended in a draw", Play.Look());
	}

	[Fact]
	public void NoServerAFullServerATimeoutAndALeavingOpponent()
	{
		Launch(1);
		// The opponent leaving after the start ends the match with its own message.
		Play.Do("wait 1", "opponent join", "click Online_02_GameManager.ConfirmGame", "opponent rpc ConfGame", "wait 5", "opponent leave");
		Assert.Contains("Result: Opponent has left the game", Play.Look());
		Play.Do("click Online_02_ShowConnectionStatus.CancelGame", "wait 0.5");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);

		Play.Do("click GUIManager.OpenMenu", "click GUIManager.ShowOnLineMinigames", "offline", "click GUIManager.LaunchMinigame", "wait 1");
		Assert.Contains("ConnectionStatus: Can't connect to the server.", Play.Look());
		Play.Do("click Online_01_ShowConnectionStatus.CancelGame", "wait 0.5");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);

		Play.Do("click GUIManager.OpenMenu", "click GUIManager.ShowOnLineMinigames", "full", "click GUIManager.LaunchMinigame", "wait 1");
		Assert.Contains("ConnectionStatus: Too much online players.", Play.Look());
		Play.Do("click Online_01_ShowConnectionStatus.CancelGame", "wait 0.5");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);

		// Without confirming, the match times out: still in the scene at 9.5 s, loading at 10 s,
		// back in the town by 11 s.
		Play.Do("click GUIManager.OpenMenu", "click GUIManager.ShowOnLineMinigames", "click GUIManager.ChooseOnLineMinigame 1", "click GUIManager.LaunchMinigame", "opponent host", "wait 9.5");
		Assert.Equal("05_Online_1", Application.loadedLevelName);
		Play.Do("wait 0.5");
		Assert.Contains("LoadingLabel: Loading...", Play.Look());
		Assert.DoesNotContain("Player2Choice", Play.Look());
		Play.Do("wait 1");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);
	}
}
