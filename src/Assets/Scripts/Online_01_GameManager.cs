/*
 * Runs one two-player online match. Once two players are in the room, it gives them ten seconds to
 * confirm. It then counts down three seconds, sets the obstacles moving and runs a match clock,
 * and at the end pays out coins and experience. Public methods such as ScoreUpdate, TimeUpdate and
 * FinishGame only send Photon RPCs through the server, and the private RPC handlers then change
 * the scores and labels on every client. Coroutines are started and stopped by name, and each tick
 * schedules the next one, so a counter keeps going until StopCoroutine is called with its name.
 * Every reward scales with sm, which the local player's init script sets from its outfit.
 */
using UnityEngine;
using System.Collections;

public class Online_01_GameManager : Photon.MonoBehaviour {

	public MusicManager mm;

	public Online_01_GUI_Manager oGUI;

	public UnityEngine.UI.Text[] timerText;

	/// <summary>
	/// Set by StartGame and cleared when the match ends or the opponent leaves; LateUpdate reads it
	/// to spot a lost opponent.
	/// </summary>
	public bool isGameStarted;

	public bool isGameFinished;

	public bool isGamePrepared;

	public bool isGameConfirmed;

	public bool isConfirmCounterStarted;

	public int player1score;

	public int player2score;

	public float matchT;

	public float startTime;

	public GameObject[] obstacles;

	/// <summary>
	/// Set from the local pet's styleM; each reward below is a multiple of it.
	/// </summary>
	public float sm;

	private int coinsReward;

	private int expReward;

	/// <summary>
	/// Counts ConfGame calls received on this client; LateUpdate starts the match once it reaches
	/// two.
	/// </summary>
	public int confirmedPlayers;

	/// <summary>
	/// Seconds left to confirm, counted down from 10 by ConfirmCounter.
	/// </summary>
	public int confirmedTime;

	[RPC]
	private void ConfGame()
	{
		this.confirmedPlayers++;
		if (this.confirmedPlayers == 1)
		{
			this.oGUI.ConfCircle[0].sprite = this.oGUI.ConfCircleSprite;
		}
		if (this.confirmedPlayers == 2)
		{
			this.oGUI.ConfCircle[1].sprite = this.oGUI.ConfCircleSprite;
		}
	}

	[RPC]
	private void ScoreUpd(int p)
	{
		if (p == 0)
		{
			this.player1score++;
		}
		else if (p == 1)
		{
			this.player2score++;
		}
	}

	[RPC]
	private void TimeUpd(float mtime)
	{
		// Shows whole seconds, floored, so 12.9 displays as 12.
		this.oGUI.valueText[0].text = Mathf.FloorToInt(mtime).ToString();
	}

	[RPC]
	private void StartTimeUpd(float stime)
	{
		this.oGUI.valueText[1].text = Mathf.FloorToInt(stime).ToString();
	}

	[RPC]
	private void FGame()
	{
		if (this.player1score > this.player2score)
		{
			if (PhotonNetwork.isMasterClient)
			{
				this.oGUI.panels[2].SetActive(true);
				this.oGUI.panels[1].SetActive(false);
				this.oGUI.connStatus[2].text = LManager.onlineLabels[6];
				this.oGUI.connStatus[3].text = Mathf.RoundToInt(this.sm * 40f / 3f).ToString();
				this.oGUI.connStatus[4].text = Mathf.RoundToInt(this.sm * 30f).ToString();
				this.isGameFinished = true;
				this.isGameStarted = false;
				this.coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(this.sm * 40f / 3f);
				this.expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(this.sm * 30f);
				PlayerPrefs.SetInt("MyMoney", this.coinsReward);
				PlayerPrefs.SetFloat("CurExp", this.expReward);
			}
			else
			{
				this.oGUI.panels[2].SetActive(true);
				this.oGUI.panels[1].SetActive(false);
				this.oGUI.connStatus[2].text = LManager.onlineLabels[10];
				this.oGUI.connStatus[3].text = Mathf.RoundToInt(this.sm * 20f / 3f).ToString();
				this.oGUI.connStatus[4].text = Mathf.RoundToInt(this.sm * 10f).ToString();
				this.isGameFinished = true;
				this.isGameStarted = false;
				this.coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(this.sm * 20f / 3f);
				this.expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(this.sm * 10f);
				PlayerPrefs.SetInt("MyMoney", this.coinsReward);
				PlayerPrefs.SetFloat("CurExp", this.expReward);
			}
		}
		else if (this.player1score < this.player2score)
		{
			if (PhotonNetwork.isMasterClient)
			{
				this.oGUI.panels[2].SetActive(true);
				this.oGUI.panels[1].SetActive(false);
				this.oGUI.connStatus[2].text = LManager.onlineLabels[10];
				this.oGUI.connStatus[3].text = Mathf.RoundToInt(this.sm * 20f / 3f).ToString();
				this.oGUI.connStatus[4].text = Mathf.RoundToInt(this.sm * 10f).ToString();
				this.isGameFinished = true;
				this.isGameStarted = false;
				this.coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(this.sm * 20f / 3f);
				this.expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(this.sm * 10f);
				PlayerPrefs.SetInt("MyMoney", this.coinsReward);
				PlayerPrefs.SetFloat("CurExp", this.expReward);
			}
			else
			{
				this.oGUI.panels[2].SetActive(true);
				this.oGUI.panels[1].SetActive(false);
				this.oGUI.connStatus[2].text = LManager.onlineLabels[6];
				this.oGUI.connStatus[3].text = Mathf.RoundToInt(this.sm * 40f / 3f).ToString();
				this.oGUI.connStatus[4].text = Mathf.RoundToInt(this.sm * 30f).ToString();
				this.isGameFinished = true;
				this.isGameStarted = false;
				this.coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(this.sm * 40f / 3f);
				this.expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(this.sm * 30f);
				PlayerPrefs.SetInt("MyMoney", this.coinsReward);
				PlayerPrefs.SetFloat("CurExp", this.expReward);
			}
		}
		else
		{
			this.oGUI.panels[2].SetActive(true);
			this.oGUI.panels[1].SetActive(false);
			this.oGUI.connStatus[2].text = LManager.onlineLabels[9];
			this.oGUI.connStatus[3].text = Mathf.RoundToInt(this.sm * 30f / 3f).ToString();
			this.oGUI.connStatus[4].text = Mathf.RoundToInt(this.sm * 20f).ToString();
			this.isGameFinished = true;
			this.isGameStarted = false;
			this.coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(this.sm * 30f / 3f);
			this.expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(this.sm * 20f);
			PlayerPrefs.SetInt("MyMoney", this.coinsReward);
			PlayerPrefs.SetFloat("CurExp", this.expReward);
		}
		// Runs after every outcome, after which this client leaves Photon.
		PlayerPrefs.SetInt("InterstitialCounter", 7);
		PhotonNetwork.Disconnect();
	}

	public void ScoreUpdate(int pNum)
	{
		// AllViaServer makes every client, this one included, apply the increment in the server's
		// order, so both keep the same score.
		this.photonView.RPC("ScoreUpd", PhotonTargets.AllViaServer, pNum);
	}

	public void TimeUpdate(float mTime)
	{
		// Skipped unless connected, so no send is tried after the match has disconnected.
		if (PhotonNetwork.connectionState == ConnectionState.Connected)
		{
			this.photonView.RPC("TimeUpd", PhotonTargets.AllViaServer, mTime);
		}
	}

	public void StartTimeUpdate(float sTime)
	{
		this.photonView.RPC("StartTimeUpd", PhotonTargets.AllViaServer, sTime);
	}

	public void FinishGame()
	{
		// The disconnect happens inside FGame when the RPC arrives, so the timer is stopped here
		// only if the connection is already gone by this point.
		this.photonView.RPC("FGame", PhotonTargets.AllViaServer);
		if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
		{
			base.StopCoroutine("TimerCounter");
		}
	}

	private void LateUpdate()
	{
		// An opponent leaving mid-match pays the draw-sized reward (round(sm*10) coins,
		// round(sm*20) exp) under its own label. Clearing isGameStarted keeps it from paying
		// twice.
		if (this.isGameStarted && PhotonNetwork.playerList.Length <= 1)
		{
			this.oGUI.panels[2].SetActive(true);
			this.oGUI.panels[1].SetActive(false);
			this.oGUI.connStatus[2].text = LManager.onlineLabels[11];
			this.oGUI.connStatus[3].text = Mathf.RoundToInt(this.sm * 30f / 3f).ToString();
			this.oGUI.connStatus[4].text = Mathf.RoundToInt(this.sm * 20f).ToString();
			this.isGameFinished = true;
			PhotonNetwork.Disconnect();
			this.isGameStarted = false;
			PlayerPrefs.SetInt("InterstitialCounter", 7);
			if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
			{
				base.StopCoroutine("TimerCounter");
			}
			this.coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(this.sm * 30f / 3f);
			this.expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(this.sm * 20f);
			PlayerPrefs.SetInt("MyMoney", this.coinsReward);
			PlayerPrefs.SetFloat("CurExp", this.expReward);
		}
		if (PhotonNetwork.playerList.Length == 2)
		{
			// The guard makes the music and the ten-second confirm countdown start once, on the
			// first frame that two players are seen.
			if (!this.isConfirmCounterStarted)
			{
				this.mm.StartGameplayMusic();
				this.confirmedTime = 10;
				base.StartCoroutine("ConfirmCounter", 1f);
				this.isConfirmCounterStarted = true;
			}
			if (this.isGameConfirmed)
			{
				// Once both players have confirmed, StartGame runs after 4 s while StartCounter
				// shows the countdown from 3, one step per second. isGamePrepared keeps this from
				// being scheduled again on later frames.
				if (!this.isGamePrepared)
				{
					base.StartCoroutine("StartNewGame", 4f);
					base.StartCoroutine("StartCounter", 1f);
					this.startTime = 3f;
					this.isGamePrepared = true;
				}
			}
			else
			{
				this.oGUI.panels[5].SetActive(true);
				// Both confirms arrived before the countdown reached zero, so the prompt is hidden
				// and the countdown stopped before it can disconnect.
				if (this.confirmedPlayers >= 2)
				{
					this.oGUI.panels[5].SetActive(false);
					base.StopCoroutine("ConfirmCounter");
					this.isGameConfirmed = true;
				}
			}
		}
	}

	public void ConfirmGame()
	{
		this.oGUI.panels[6].SetActive(false);
		this.oGUI.panels[7].SetActive(false);
		this.photonView.RPC("ConfGame", PhotonTargets.All);
	}

	private void StartGame()
	{
		// The match clock restarts at 1. Stopping StartCounter ends the pre-game countdown, which
		// would otherwise keep scheduling itself. TimerCounter's first tick comes with no delay
		// and then one follows each second.
		this.matchT = 1f;
		this.player1score = 0;
		this.player2score = 0;
		this.isGameStarted = true;
		this.timerText[1].enabled = false;
		base.StopCoroutine("StartCounter");
		base.StartCoroutine("TimerCounter", 0f);
		// CanMove is delivered by message and starts the obstacles' waypoint movement.
		this.obstacles[0].SendMessage("CanMove");
		this.obstacles[1].SendMessage("CanMove");
	}

	private IEnumerator ConfirmCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.confirmedTime--;
		this.oGUI.valueText[4].text = this.confirmedTime.ToString();
		if (this.confirmedTime >= 1)
		{
			base.StartCoroutine("ConfirmCounter", 1f);
		}
		if (this.confirmedTime <= 0)
		{
			this.oGUI.panels[3].SetActive(true);
			PhotonNetwork.Disconnect();
		}
	}

	private IEnumerator StartCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.startTime--;
		this.StartTimeUpdate(this.startTime);
		base.StartCoroutine("StartCounter", 1f);
	}

	private IEnumerator TimerCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (PhotonNetwork.connectionState == ConnectionState.Connected)
		{
			this.matchT += 1f;
		}
		this.TimeUpdate(this.matchT);
		base.StartCoroutine("TimerCounter", 1f);
	}

	private IEnumerator StartNewGame(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.StartGame();
	}

	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
	}
}
