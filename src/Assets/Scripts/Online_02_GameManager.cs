/*
 * Runs a two-player online round game on top of Photon: it waits for two players, makes both
 * confirm within a countdown, then repeats timed rounds in which each side submits a choice and
 * loses health when the choice loses. The master client drives the timers and decides when results
 * are shown, and every client applies the same RPCs, so scores, health and rolls stay in step
 * across both machines. When a player's health reaches zero, or the opponent leaves, each client
 * shows the end panel, adds coins and experience scaled by `sm` to PlayerPrefs, and disconnects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Online_02_GameManager : Photon.MonoBehaviour 
{

    public MusicManager mm;
    public Online_02_GUI_Manager oGUI;

    public bool isGameStarted;
    public bool isGameFinished;
    /// <summary>
    /// `isGamePrepared` and `isConfirmCounterStarted` are one-shot latches read by LateUpdate, so
    /// the round setup and the confirm countdown run once per session.
    /// </summary>
    public bool isGamePrepared;
    public bool isGameConfirmed;
    public bool isConfirmCounterStarted;

    int player1score;
    int player2score;
    int player1health;
    int player2health;

    /// <summary>
    /// Choices 0 to 2 are real picks; 3 is the value rolls are reset to before each round, so a
    /// player who picks nothing still holds 3 when DoChoice runs.
    /// </summary>
    public int player1roll;
    public int player2roll;

    /// <summary>
    /// Both count down one per second: `startTime` before the first round and `cooldownTime` before
    /// each round resolves, and each value is shown on every client through an RPC.
    /// </summary>
    public float startTime;
    public float cooldownTime;
    /// <summary>
    /// Reward multiplier, set from the local player's style total in
    /// Online_02_PlayerInit.SetupCharacter; every coin and experience reward below is a multiple of
    /// it.
    /// </summary>
    public float sm;

    int coinsReward;
    int expReward;

    public GameObject onlinePlayerOne;
    public GameObject onlinePlayerTwo;

    /// <summary>
    /// Set by DoChoice: 0 when player 1 lost the round, 1 when player 2 lost it, 2 for equal rolls.
    /// </summary>
    int winner;
 
    /// <summary>
    /// Counts ConfGame calls on this client; LateUpdate starts the game once it reaches 2.
    /// </summary>
    public int confirmedPlayers;
    public int confirmedTime;


    /// <summary>
    /// Runs on every client each time either player confirms, and fills the first or second
    /// confirmation circle according to how many confirmations have arrived so far.
    /// </summary>
    [RPC]
    void ConfGame()
    {
        confirmedPlayers++;

        if (confirmedPlayers == 1)
        {
            oGUI.ConfCircle[0].sprite = oGUI.ConfCircleSprite;
        }
        if (confirmedPlayers == 2)
        {
            oGUI.ConfCircle[1].sprite = oGUI.ConfCircleSprite;
        }

    }

    /// <summary>
    /// Player index 0 adds to player 1's score and 1 adds to player 2's; any other value changes
    /// nothing.
    /// </summary>
    [RPC]
    void ScoreUpd(int p)
    {
        if (p == 0)
        {
            player1score++;
        }
        else if (p == 1)
        {
            player2score++;
        }
    }

    [RPC]
    void StartTimeUpd(float stime)
    {
        oGUI.valueText[1].text = Mathf.FloorToInt(stime).ToString();
    }

    /// <summary>
    /// Both timer RPCs write the whole seconds of the broadcast value into the same text field, so
    /// the countdown before the game and the per-round countdown share one display.
    /// </summary>
    [RPC]
    void CDUpd(float ctime)
    {
        oGUI.valueText[1].text = Mathf.FloorToInt(ctime).ToString();
    }

    /// <summary>
    /// Runs on every client. The master client is player 1 and the other client is player 2, so
    /// each side takes the branch that matches its own result and adds that reward to its own saved
    /// money and experience.
    /// </summary>
    [RPC]
    void FGame()
    {
        if (player1score > player2score)
        {
            // Player 1 won and this client is player 1, so it gets the larger reward: with sm = 3
            // that is round(3*40/3) = 40 coins and round(3*30) = 90 experience.
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.panels[6].SetActive(true);
                oGUI.panels[1].SetActive(false);
                oGUI.panels[2].SetActive(false);
                oGUI.connStatus[2].text = LManager.onlineLabels[6];
                oGUI.connStatus[3].text = Mathf.RoundToInt(sm * 40f / 3f).ToString();
                oGUI.connStatus[4].text = Mathf.RoundToInt(sm * (20f * 1.5f)).ToString();

                isGameFinished = true;
                isGameStarted = false;

                // Saved experience is rounded to a whole number before the reward is added, and
                // the sum goes back into the float key.
                coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(sm * 40f / 3f);
                expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(sm * (20f * 1.5f));

                PlayerPrefs.SetInt("MyMoney", coinsReward);
                PlayerPrefs.SetFloat("CurExp", expReward);
            }
            else
            {
                oGUI.panels[6].SetActive(true);
                oGUI.panels[1].SetActive(false);
                oGUI.panels[2].SetActive(false);

                oGUI.connStatus[2].text = LManager.onlineLabels[10];
                // The losing side gets the smaller reward: with sm = 3 that is round(3*20/3) = 20
                // coins and 30 experience.
                oGUI.connStatus[3].text = Mathf.RoundToInt(sm * 20f / 3f).ToString();
                oGUI.connStatus[4].text = Mathf.RoundToInt(sm * 10f).ToString();

                isGameFinished = true;
                isGameStarted = false;

                coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(sm * 20f / 3f);
                expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(sm * 10f);

                PlayerPrefs.SetInt("MyMoney", coinsReward);
                PlayerPrefs.SetFloat("CurExp", expReward);
            }
            
        }
        else if (player1score < player2score)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.panels[6].SetActive(true);
                oGUI.panels[1].SetActive(false);
                oGUI.panels[2].SetActive(false);
               
                oGUI.connStatus[2].text = LManager.onlineLabels[10];
                oGUI.connStatus[3].text = Mathf.RoundToInt(sm * 20f / 3f).ToString();
                oGUI.connStatus[4].text = Mathf.RoundToInt(sm * 10f).ToString();

                isGameFinished = true;
                isGameStarted = false;

                coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(sm * 20f / 3f);
                expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(sm * 10f);

                PlayerPrefs.SetInt("MyMoney", coinsReward);
                PlayerPrefs.SetFloat("CurExp", expReward);
            }
            else
            {
                oGUI.panels[6].SetActive(true);
                oGUI.panels[1].SetActive(false);
                oGUI.panels[2].SetActive(false);

                oGUI.connStatus[2].text = LManager.onlineLabels[6];
                oGUI.connStatus[3].text = Mathf.RoundToInt(sm * 40f / 3f).ToString();
                oGUI.connStatus[4].text = Mathf.RoundToInt(sm * (20f * 1.5f)).ToString();

                isGameFinished = true;
                isGameStarted = false;

                coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(sm * 40f / 3f);
                expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(sm * (20f * 1.5f));

                PlayerPrefs.SetInt("MyMoney", coinsReward);
                PlayerPrefs.SetFloat("CurExp", expReward);
            }

        }
        else if (player1score == player2score)
        {
            oGUI.panels[6].SetActive(true);
            oGUI.panels[1].SetActive(false);
            oGUI.panels[2].SetActive(false);

            oGUI.connStatus[2].text = LManager.onlineLabels[9];
            oGUI.connStatus[3].text = Mathf.RoundToInt(sm * (30f / 3f)).ToString();
            oGUI.connStatus[4].text = Mathf.RoundToInt(sm * 20f).ToString();

            isGameFinished = true;
            isGameStarted = false;

            coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(sm * (30f / 3f));
            expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(sm * 20f);

            PlayerPrefs.SetInt("MyMoney", coinsReward);
            PlayerPrefs.SetFloat("CurExp", expReward);
        }

        PlayerPrefs.SetInt("InterstitialCounter", 7);

        // The results have already been written to PlayerPrefs at this point, so leaving the room
        // after them does not lose the reward.
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// The four wrappers broadcast through the server, so the sender runs each RPC in the same
    /// server order as the other client instead of at once.
    /// </summary>
    public void ScoreUpdate(int pNum)
    {
        photonView.RPC("ScoreUpd", PhotonTargets.AllViaServer, pNum);
    }

    public void StartTimeUpdate(float sTime)
    {
        photonView.RPC("StartTimeUpd", PhotonTargets.AllViaServer, sTime);
    }

    public void CooldownUpdate(float cTime)
    {
        photonView.RPC("CDUpd", PhotonTargets.AllViaServer, cTime);
    }

    public void FinishGame()
    {
        photonView.RPC("FGame", PhotonTargets.AllViaServer);
    }

    /// <summary>
    /// Polled every frame: first it handles an opponent who left mid-game, then, while two players
    /// are in the room, it steps through confirm, prepare and start, guarding each step with the
    /// flags so nothing starts twice.
    /// </summary>
    void LateUpdate()
    {
        // One player or fewer in a started game means the opponent left; the player who stays gets
        // the draw-sized reward, and clearing `isGameStarted` keeps this block from running again.
        if (isGameStarted && PhotonNetwork.playerList.Length <= 1)
        {
            oGUI.panels[6].SetActive(true);
            oGUI.panels[1].SetActive(false);
            oGUI.panels[2].SetActive(false);

            oGUI.connStatus[2].text = LManager.onlineLabels[11];
            oGUI.connStatus[3].text = Mathf.RoundToInt(sm * (30f / 3f)).ToString();
            oGUI.connStatus[4].text = Mathf.RoundToInt(sm * 20f).ToString();

            isGameFinished = true;

            PhotonNetwork.Disconnect();
            isGameStarted = false;

            PlayerPrefs.SetInt("InterstitialCounter", 7);

            // The round cooldown is stopped here only when the connection state already reads
            // Disconnected right after the Disconnect call.
            if(PhotonNetwork.connectionState == ConnectionState.Disconnected)
            {
                StopCoroutine("CooldownCounter");
            }

            coinsReward = PlayerPrefs.GetInt("MyMoney") + Mathf.RoundToInt(sm * (30f / 3f));
            expReward = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp")) + Mathf.RoundToInt(sm * 20f);

            PlayerPrefs.SetInt("MyMoney", coinsReward);
            PlayerPrefs.SetFloat("CurExp", expReward);
        }

        if(PhotonNetwork.playerList.Length == 2)
        {
            // On the first frame with two players: start the music and a 10-second confirm window
            // that ConfirmCounter counts down.
            if (!isConfirmCounterStarted)
            {
                mm.StartGameplayMusic();

                confirmedTime = 10;
                StartCoroutine("ConfirmCounter", 1f);
                isConfirmCounterStarted = true;
            }
            if (isGameConfirmed)
            {
                // Runs once after both players confirmed. Only the master schedules the first
                // round, StartGame after 4 s, while StartCounter shows 2, 1, 0 from the 3 set
                // below; both clients reset their timers and rolls to the same starting values.
                if (!isGamePrepared)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        StartCoroutine("StartNewGame", 4f);
                        StartCoroutine("StartCounter", 1f);
                    }
                    startTime = 3f;
                    cooldownTime = 4f;

                    isGamePrepared = true;

                    player1roll = 3;
                    player2roll = 3;
                }
            }
            else
            {
                // Keeps the confirm panel open every frame until two confirmations have arrived,
                // then closes it, cancels the disconnect countdown and marks the game confirmed.
                oGUI.panels[9].SetActive(true);
                if (confirmedPlayers >= 2)
                {
                    oGUI.panels[9].SetActive(false);
                    StopCoroutine("ConfirmCounter");
                    isGameConfirmed = true;
                }
            }
        }
    }

    /// <summary>
    /// Hides the two panels and announces this player's confirmation; with PhotonTargets.All the
    /// local ConfGame runs at once instead of waiting for the server.
    /// </summary>
    public void ConfirmGame()
    {
        oGUI.panels[10].SetActive(false);
        oGUI.panels[11].SetActive(false);
        photonView.RPC("ConfGame", PhotonTargets.All);
    }

    #region RPCMethods
    /// <summary>
    /// Sent by the master to all clients. It resets scores and sets both healths to 7, so a player
    /// survives six lost rounds and is out on the seventh.
    /// </summary>
    [RPC]
    void StartGame() //запускаем новый раунд (=игру)
    {

        player1score = 0;
        player2score = 0;

        player1health = 7;
        player2health = 7;

        isGameStarted = true;

        oGUI.valueText[1].text = string.Empty;

        // Only the master runs the round timer; the other client just shows the values it receives
        // from it.
        if (PhotonNetwork.isMasterClient)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("CooldownCounter",1f);
        }

        oGUI.panels[2].SetActive(true);
    }

    [RPC]
    void Player1Choice(int rollNum)
    {
        player1roll = rollNum;
    }

    [RPC]
    void Player2Choice(int rollNum)
    {
        player2roll = rollNum;
    }

    [RPC]
    void ShowResult()
    {
        oGUI.gImages[0].sprite = oGUI.imageSpr[player2roll];
        oGUI.gImages[1].sprite = oGUI.imageSpr[player1roll];

        StartCoroutine("ShowButtons", 2f);
        StartCoroutine("ShowMyChoice", 0.1f);
        StartCoroutine("ShowEnemyChoice", 0.6f);
        StartCoroutine("ShowWinner", 1.1f);
    }
    #endregion

    #region ClientSide&ServerSide
    /// <summary>
    /// The master client always submits as player 1 and the other client as player 2; the choice is
    /// sent through the server so both sides store it in the same order.
    /// </summary>
    public void MakeChoice(int roll)
    {
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("Player1Choice", PhotonTargets.AllViaServer, roll);
        }
        if (!PhotonNetwork.isMasterClient)
        {
            photonView.RPC("Player2Choice", PhotonTargets.AllViaServer, roll);
        }
    }

    /// <summary>
    /// Runs on both clients from the master's cooldown. Each client works out the same loser from
    /// the synced rolls, changes the same health value, and shows the text that fits its own side.
    /// </summary>
    [RPC]
    void DoChoice()
    {
        // Among real picks, 1 beats 0, 2 beats 1 and 0 beats 2. For example, rolls 0 and 1 cost
        // player 1 a point of health, and the master, who is player 1, is shown text entry 2.
        if (player1roll == 0 && player2roll == 1)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player1health--;
            }
            else
            {
                oGUI.valueText[3].text = LManager.minigameString[1];
                player1health--;
            }
            winner = 0;
        }
        else if (player1roll == 0 && player2roll == 2)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[1];
                player2health--;
            }
            else
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player2health--;
            }
            winner = 1;
        }
        else if (player1roll == 1 && player2roll == 0)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[1];
                player2health--;
            }
            else
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player2health--;
            }
            winner = 1;
        }
        else if (player1roll == 1 && player2roll == 2)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player1health--;
            }
            else
            {
                oGUI.valueText[3].text = LManager.minigameString[1];
                player1health--;
            }
            winner = 0;
        }
        else if (player1roll == 2 && player2roll == 0)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player1health--;   
            }
            else
            {
                player1health--;            
                oGUI.valueText[3].text = LManager.minigameString[1];
            }
            winner = 0;     
        }
        else if (player1roll == 2 && player2roll == 1)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[1];
                player2health--;
            }
            else
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player2health--;
            }
            winner = 1;
        }
        else if (player1roll == 3 && player2roll <= 2)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player1health--;
            }
            else
            {
                player1health--;
                oGUI.valueText[3].text = LManager.minigameString[1];
            }
            winner = 0;
        }
        else if (player2roll == 3 && player1roll <= 2)
        {
            if (PhotonNetwork.isMasterClient)
            {
                oGUI.valueText[3].text = LManager.minigameString[1];
                player2health--;
            }
            else
            {
                oGUI.valueText[3].text = LManager.minigameString[2];
                player2health--;
            }
            winner = 1;
        }
        else if (player1roll == player2roll)
        {
            oGUI.valueText[3].text = LManager.minigameString[3];

            if (player1roll == 3 && player2roll == 3)
            {
                player1health--;
                player2health--;
            }
            winner = 2;
        }

        oGUI.panels[2].SetActive(false);

        // Only the master asks for the result display, so ShowResult runs once per client per
        // round.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("ShowResult", PhotonTargets.AllViaServer);
        }
    }

    /// <summary>
    /// Each run waits 1 s, lowers `startTime` by one and broadcasts it, then schedules itself again
    /// while connected and the value is still 1 or more; from 3 it shows 2, 1, 0 and stops.
    /// </summary>
    IEnumerator StartCounter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        startTime--;
        StartTimeUpdate(startTime);
        if (PhotonNetwork.connectionState == ConnectionState.Connected && startTime >= 1)
        {
            StartCoroutine("StartCounter", 1f);
        }
    }

    /// <summary>
    /// Works the same way from 4, showing 3, 2, 1, 0. When it reaches 0 it does not reschedule
    /// itself and resolves the round for everyone through DoChoice.
    /// </summary>
    IEnumerator CooldownCounter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        cooldownTime--;
        CooldownUpdate(cooldownTime);
        if (cooldownTime >= 1 && PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            StartCoroutine("CooldownCounter", 1f);
        }
        if (cooldownTime <= 0)
        {
            StopCoroutine("CooldownCounter");
            photonView.RPC("DoChoice", PhotonTargets.AllViaServer);
        }
    }
    #endregion

    #region OtherRounds
    /// <summary>
    /// Waits for the 4 s that StartCounter needs to count from 3 to 0, then starts the round on all
    /// clients.
    /// </summary>
    IEnumerator StartNewGame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        photonView.RPC("StartGame", PhotonTargets.All);
    }

    /// <summary>
    /// Ends the result display 2 s after ShowResult. It re-enables the choice panel unless the
    /// match ended, resets both rolls to 3, and on the master restarts the 4-second round
    /// countdown.
    /// </summary>
    IEnumerator ShowButtons(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isGameFinished)
        {
            oGUI.panels[2].SetActive(true);
        }
        oGUI.panels[3].SetActive(false);
        oGUI.panels[4].SetActive(false);
        oGUI.panels[5].SetActive(false);

        player1roll = 3;
        player2roll = 3;

        if (photonView.isMine && PhotonNetwork.isMasterClient)
        {
            cooldownTime = 4f;
            StartCoroutine("CooldownCounter", 1f);
        }
    }

    /// <summary>
    /// Shows the first result panel and clears the timer text that the round countdown left at 0.
    /// </summary>
    IEnumerator ShowMyChoice(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        oGUI.panels[4].SetActive(true);
        oGUI.valueText[1].text = string.Empty;
    }

    IEnumerator ShowEnemyChoice(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        oGUI.panels[3].SetActive(true);
    }

    /// <summary>
    /// Fires 1.1 s after ShowResult, after both choices are shown. It updates poses and health on
    /// every client; only the master checks for a finished match.
    /// </summary>
    IEnumerator ShowWinner(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        oGUI.panels[5].SetActive(true);

        // The group is allowed to switch off for a moment so that all three toggles can be cleared
        // together, then the one-choice rule is restored for the next round.
        oGUI.toggleGroup.allowSwitchOff = true;
        oGUI.toggleButtons[0].isOn = false;
        oGUI.toggleButtons[1].isOn = false;
        oGUI.toggleButtons[2].isOn = false;
        oGUI.toggleGroup.allowSwitchOff = false;

        // Each client poses only its own character object: with winner 0 (player 1 lost) the
        // master's character plays LosePose and the other client's plays WonPose.
        if (winner == 0)
        {
            if (PhotonNetwork.isMasterClient)
            {
                onlinePlayerOne.SendMessage("LosePose");
                
            }
            else
            {
                onlinePlayerTwo.SendMessage("WonPose");
            }
            
        }
        if (winner == 1)
        {
            if (PhotonNetwork.isMasterClient)
            {
                onlinePlayerOne.SendMessage("WonPose");
            }
            else
            {
                onlinePlayerTwo.SendMessage("LosePose");
            }
            
        }

        // Health falls by at most one per player per round, so a side that reaches 0 ends the
        // match here. The winner's score is sent before FinishGame so that FGame sees it; when
        // both reach 0 no score is sent and FGame takes the equal-score branch.
        if (PhotonNetwork.isMasterClient)
        {
            oGUI.valueText[2].text = player1health.ToString();
            oGUI.valueText[5].text = player2health.ToString();
            if (player1health == 0 && player2health > 0)
            {
                ScoreUpdate(1);
                FinishGame();
            }
            if (player2health == 0 && player1health > 0)
            {
                ScoreUpdate(0);
                FinishGame();
            }
            if (player1health == 0 && player2health == 0)
            {
                FinishGame();
            }
        }
        else
        {
            oGUI.valueText[2].text = player1health.ToString();
            oGUI.valueText[5].text = player2health.ToString();
        }
    }

    /// <summary>
    /// Counts down the 10-second confirm window one second at a time and shows 9 down to 0; at 0 it
    /// opens the timeout panel and leaves the room unless LateUpdate stopped it earlier.
    /// </summary>
    IEnumerator ConfirmCounter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        confirmedTime--;
        oGUI.valueText[6].text = confirmedTime.ToString();
        if (confirmedTime >= 1)
        {
            StartCoroutine("ConfirmCounter", 1f);
        }
        if (confirmedTime <= 0)
        {
            oGUI.panels[7].SetActive(true);
            PhotonNetwork.Disconnect();
        }
    }
    #endregion

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }
}
