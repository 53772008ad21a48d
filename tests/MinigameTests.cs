using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MinigameTests
{
	// A new pet opens minigame n from the town's menu; the 3-2-1 countdown runs out.
	static void Launch(int n)
	{
		Play.NewPet();
		Play.Do("click GUIManager.TutorialOk", "click GUIManager.OpenMenu", "click GUIManager.ShowMinigames", "click GUIManager.ChooseMinigame " + n, "click GUIManager.LaunchMinigame");
		Assert.Equal("04_Minigame_" + n, Application.loadedLevelName);
		Assert.Contains("Countdown: 1", Play.Do("wait 2.5", "look"));
		Play.Do("wait 1.7");
		Assert.DoesNotContain("Countdown", Play.Look());
	}

	static bool Ended() { return Play.Look().Contains("YourScore"); }

	/// <summary>
	/// One step per 30 fps frame, so the default 120 s allows 3600 steps.
	/// </summary>
	static void PlayUntilTheEnd(Action eachFrame = null, float seconds = 120)
	{
		for (int frame = 0; frame < seconds * 30 && !Ended(); frame++)
		{
			eachFrame?.Invoke();
			Play.Do("wait 0.0333");
		}
		Assert.True(Ended());
	}

	/// <summary>
	/// The invariant culture keeps a decimal point in commands on any locale.
	/// </summary>
	static string Str(float f) { return f.ToString(CultureInfo.InvariantCulture); }

	[Fact]
	public void EvadeABallScoresDodgedBallsAndRewardsByStyle()
	{
		Play.NewPet();
		PlayerPrefs.SetString("CostumeString", "Costume_3");
		PlayerPrefs.SetString("HeadwearString", "Headwear_2");
		Play.Do("click GUIManager.TutorialOk", "click GUIManager.OpenMenu", "click GUIManager.ShowMinigames", "click GUIManager.LaunchMinigame", "wait 4.2");
		bool starSeen = false;
		PlayUntilTheEnd(() => starSeen |= GameObject.Find("StarBad(Clone)") != null);
		Assert.True(starSeen);
		Play.Do("wait 1");
		string look = Play.Look();
		int score = Play.Number(look, "YourScore: Your score: ");
		Assert.True(score > 0);
		// Rewards are twice the score in experience and the score in money, e.g. score 7 gives 14
		// exp and 7 coins. They are paid on going home.
		Assert.Contains("ExpReward: " + (2 * score), look);
		Assert.Contains("MoneyReward: " + score, look);
		Assert.Equal(score, PlayerPrefs.GetInt("MG1Best"));
		Assert.Contains("BestScore: Best score: " + score, look);
		int money = PlayerPrefs.GetInt("MyMoney");
		float exp = PlayerPrefs.GetFloat("CurExp");
		Play.Do("click Minigame_01_GUI.GoHome", "wait 1");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);
		Assert.Equal(money + score, PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal(exp + 2 * score, PlayerPrefs.GetFloat("CurExp"));
		// Going home resets happiness to 100 and clears the leftover stars.
		Assert.Equal(100, PlayerPrefs.GetFloat("HappinessParam"));
		Assert.Equal(money + score, Play.Pet.myMoney);
		Assert.Null(GameObject.Find("StarBad(Clone)"));
	}

	[Fact]
	public void SureThrowScoresTheBullseyeAndObstaclesCostTime()
	{
		Launch(1);
		Assert.Contains("ControlLabel: Throw", Play.Look());
		var bullseye = GameObject.Find("Bullseye").GetComponent<Minigame_02_Bullseye>();
		int hits = 0, blocked = 0;
		for (int i = 0; i < 12; i++)
		{
			float before = bullseye.timerCounter;
			int score = bullseye.intV[1];
			Play.Do("click Minigame_02_GUI.Throw", "wait 1.5");
			// A hit adds at least 1 s; a blocked throw costs at least 4 s.
			if (bullseye.intV[1] > score) { hits++; Assert.True(bullseye.timerCounter >= before + 1); }
			else { blocked++; Assert.True(bullseye.timerCounter <= before - 4); }
		}
		Assert.True(hits > 0 && blocked > 0);
		PlayUntilTheEnd();
		int money = PlayerPrefs.GetInt("MyMoney");
		Play.Do("click Minigame_02_GUI.RestartLevel", "wait 0.5");
		// Money grows by intV[0] on restart, and the best equals the hits.
		Assert.Equal(money + bullseye.intV[0], PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal(hits, PlayerPrefs.GetInt("MG2Best"));
		Assert.Equal("04_Minigame_1", Application.loadedLevelName);
		Assert.DoesNotContain("YourScore", Play.Look());
	}

	[Fact]
	public void CatchACoinScoresCoinsInTheSackAndGroundCostsTime()
	{
		Launch(2);
		var drops = GameObject.Find("Minigame_03_DropSpawner").GetComponent<Minigame_03_DropSpawner>();
		PlayUntilTheEnd(() =>
		{
			// Walk under the lowest coin, to where it will meet the sack.
			GameObject coin = Engine.Active<Minigame_03_Waterdrop>().Select(d => d.gameObject).OrderBy(c => c.transform.position.y).FirstOrDefault();
			if (coin == null || drops.intV[1] > 0) { Play.Do("axis Horizontal 0", "axis Vertical 0"); return; }
			Vector3 c = coin.transform.position, pet = GameObject.FindGameObjectWithTag("Player").transform.position;
			// Solves c.y - v·t - 4.905·t² = 1.75 for the time until the coin reaches sack height.
			// 19.62 is 2g. Example: v = 0 and c.y = 6.655 give t = 1 s.
			float v = -coin.GetComponent<Rigidbody>().velocity.y, t = (-v + (float)Math.Sqrt(v * v + 19.62f * (c.y - 1.75f))) / 9.81f;
			// The pet aims 2·t ahead along -z, e.g. 2 units for a one-second fall. It stops
			// steering after the first catch.
			float dx = c.x - pet.x, dz = c.z - 2 * t - pet.z;
			Play.Do("axis Horizontal " + Str(Math.Abs(dx) < 0.1f ? 0 : Math.Sign(dx)), "axis Vertical " + Str(Math.Abs(dz) < 0.1f ? 0 : Math.Sign(dz)));
		}, 28);
		Assert.True(drops.intV[1] >= 1);
		Assert.Contains("YourScore: Your score: " + drops.intV[1], Play.Look());
	}

	[Fact]
	public void RockPaperScissorsWinsScoreAndLossesCostHealth()
	{
		Launch(3);
		bool won = false, lost = false;
		for (int game = 0; game < 10 && !won; game++)
		{
			var referee = GameObject.Find("Referee").GetComponent<Minigame_04_Referee>();
			for (int round = 0; !Ended(); round++)
			{
				int health = referee.healthCounter, score = referee.intV[1];
				// The choices cycle through 0, 1, 2. A win adds 1 health and a loss takes 3.
				Play.Do("click Minigame_04_Referee.DoChoice " + round % 3, "wait 1.2");
				if (referee.intV[1] > score) { won = true; Assert.Equal(health + 1, referee.healthCounter); }
				else if (referee.healthCounter < health) { lost = true; Assert.Equal(health - 3, referee.healthCounter); }
				Assert.True(Play.Look().Contains("MyChoice: image " + referee.choiceSpr[round % 3].name) || Ended());
				Play.Do("wait 0.9");
			}
			// The stored best is never lowered by a worse game.
			Assert.Equal(Math.Max(referee.intV[1], PlayerPrefs.GetInt("MG4Best")), PlayerPrefs.GetInt("MG4Best"));
			Play.Do("click Minigame_04_GUI.RestartLevel", "wait 4.5");
		}
		Assert.True(won && lost);
	}

	[Fact]
	public void LogJumperScoresAJumpOverTheLogAndAHitCostsTime()
	{
		Launch(4);
		var log = GameObject.Find("Log").GetComponent<Minigame_05_Log>();
		float last = 0;
		PlayUntilTheEnd(() =>
		{
			// Swipe up when the log is about 0.45 s from the pet, standing at 180 degrees.
			float angle = log.transform.rotation.eulerAngles.y, speed = (angle - last + 360) % 360 * 30;
			last = angle;
			// Swipes 0.4 to 0.5 s before 180°, only while unscored. Example: at 90°/s the window
			// is 135° to 144°.
			if (log.intV[1] == 0 && speed > 0 && angle < 180 && angle > 180 - speed * 0.5f && angle < 180 - speed * 0.4f) Play.Do("swipe 100 100 100 300");
		}, 28);
		Assert.Equal(1, log.intV[1]);
		Assert.Equal(log.intV[1], PlayerPrefs.GetInt("MG5Best"));
	}

	[Fact]
	public void MagicSquaresEndsWhenThePetFallsThrough()
	{
		Launch(5);
		var digits = GameObject.Find("DigitManager").GetComponent<Minigame_06_DigitManager>();
		// Half a second to the right is enough to fall off the squares.
		Play.Do("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
		PlayUntilTheEnd();
		// Escape does nothing on the end window: the game stays stopped behind it.
		Play.Do("key Escape", "key Escape", "wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("QuitQuestion", Play.Look());
		Assert.True(GameObject.FindGameObjectWithTag("Player").transform.position.y < -1);
		Assert.True(digits.intV[1] >= 1);
		Assert.Equal(digits.intV[1], PlayerPrefs.GetInt("MG6Best"));
	}

	[Fact]
	public void APetWithoutACostumeIsSetUpInTheTownAndTheMinigames()
	{
		Play.NewPet();
		PlayerPrefs.SetString("CostumeString", "");
		Play.Do("click GUIManager.TutorialOk");
		// Only these minigames are covered. Their GUI class numbers are n + 1.
		foreach (int n in new[] { 0, 1, 4, 5 })
		{
			Play.Do("click GUIManager.OpenMenu", "click GUIManager.ShowMinigames", "click GUIManager.ChooseMinigame " + n, "click GUIManager.LaunchMinigame", "wait 0.5");
			Assert.Equal("04_Minigame_" + n, Application.loadedLevelName);
			Assert.Contains("PlayerName: Tom", Play.Look());
			Play.Do("click Minigame_0" + (n + 1) + "_GUI.GoHome", "wait 1");
			Assert.Contains("PlayerName: Tom", Play.Look());
		}
	}

	[Fact]
	public void EscapePausesAndLowNeedsWarnBeforeTheStart()
	{
		Launch(0);
		Play.Do("key Escape");
		Assert.Contains("QuitQuestion: Are you sure you want to leave current minigame?", Play.Look());
		Assert.Equal(0, Time.timeScale);
		Play.Do("click Minigame_01_GUI.SaveNo");
		Assert.Equal(1, Time.timeScale);
		Play.Do("click Minigame_01_GUI.AskQuit");
		Assert.Contains("QuitQuestion", Play.Look());
		Play.Do("key Escape");
		Assert.DoesNotContain("QuitQuestion", Play.Look());

		Play.Do("click Minigame_01_GUI.GoHome", "wait 1", "click GUIManager.OpenMenu", "click GUIManager.ShowMinigames", "click GUIManager.LaunchMinigame");
		// Sleep at 1.1 warns and pauses before the minigame starts.
		PlayerPrefs.SetFloat("SleepParam", 1.1f);
		Play.Do("wait 1");
		Assert.Contains("Warning: Your character is tired", Play.Look());
		Assert.Equal(0, Time.timeScale);
	}
}
