using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void StartOpensTheMainMenuInTheSystemLanguage()
	{
		// The system locale picks the language; the daily reward has to be taken before the menu
		// is usable.
		Play.NewRun(language: "ru_RU.UTF-8");
		Assert.Equal("01_Loading", Application.loadedLevelName);
		Play.Do("wait 2");
		Assert.Equal("02_MainMenu", Application.loadedLevelName);
		Play.Do("click MainMenu.TakeDailyReward");
		Assert.Contains("NewGameLabel: Начать новую игру", Play.Look());
	}

	[Fact]
	public void DailyRewardAddsExperienceAndMoney()
	{
		Play.NewRun();
		// Money is set to 10 before the reward is shown, so the stored total must be 10 plus the
		// shown reward. The shown experience is the stored total after taking it.
		PlayerPrefs.SetInt("MyMoney", 10);
		string look = Play.Do("wait 2", "look");
		int exp = Play.Number(look, "Experience points: "), money = Play.Number(look, "Money: ");
		Play.Do("click MainMenu.TakeDailyReward");
		Assert.Equal(10 + money, PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal(exp, PlayerPrefs.GetFloat("CurExp"));
		Assert.DoesNotContain("DailyRewardText", Play.Look());
	}

	[Fact]
	public void NewGameSavesThePetAndLoadsTheTown()
	{
		Play.NewRun();
		// Model 3 is the fox. One click on eyes and on skin moves each to its _1 variant.
		Play.Do("wait 2", "click MainMenu.TakeDailyReward", "click MainMenu.NewGame", "click MainMenu.ModelSelect 3",
			"click MainMenu.ChangeEyes", "click MainMenu.ChangeSkin", "type NameInput Rusty", "click MainMenu.PlayButton");
		Assert.Equal("Player_Fox", PlayerPrefs.GetString("CharacterName"));
		Assert.Equal(3, PlayerPrefs.GetInt("MeshNum"));
		Assert.Equal("animal_ch_fox_body_1", PlayerPrefs.GetString("SkinString"));
		Assert.Equal("animal_ch_fox_face_1_1", PlayerPrefs.GetString("EyeString"));
		Assert.Equal("Rusty", PlayerPrefs.GetString("PlayerName"));
		// A new pet with no guild is saved as "No Guild", with food full.
		Assert.Equal("No Guild", PlayerPrefs.GetString("GuildName"));
		Assert.Equal(100, PlayerPrefs.GetFloat("FoodParam"));
		Assert.Equal(0, PlayerPrefs.GetInt("FridgeNum"));
		Assert.Equal("03_PocketTown", Application.loadedLevelName);
	}

	[Fact]
	public void AnEmptyNameIsRefusedAndBackLeavesTheEditor()
	{
		Play.NewRun();
		// Play with no name shows a warning and starts nothing. Back must also remove the preview
		// model.
		Play.Do("wait 2", "click MainMenu.TakeDailyReward", "click MainMenu.NewGame", "click MainMenu.PlayButton");
		Assert.Contains("NameWarning: Please enter nickname", Play.Look());
		Assert.Equal(0, PlayerPrefs.GetInt("GameStarted"));
		Play.Do("click MainMenu.WarningNameOk");
		Assert.Contains("PlayLabel: Play", Play.Look());
		Play.Do("click MainMenu.BackButton");
		Assert.Contains("NewGameLabel", Play.Look());
		Assert.DoesNotContain("PlayLabel", Play.Look());
		Assert.Null(GameObject.Find("Model_Bear(Clone)"));
	}

	[Fact]
	public void ContinueShowsTheSavedPetAndLoadsTheTown()
	{
		// Model 1 is the cat; a saved pet offers Continue and shows its model.
		Play.NewPet("Tom", 1);
		Play.NewRun(clearPrefs: false);
		Play.Do("wait 2");
		Assert.Contains("ContinueLabel: Continue game", Play.Look());
		Assert.NotNull(GameObject.Find("Player_Cat(Clone)"));
		Play.Do("click MainMenu.ContinueGame");
		Assert.Equal("03_PocketTown", Application.loadedLevelName);
	}

	[Fact]
	public void RegisterGuildSavesTheNameOrNoGuild()
	{
		Play.NewRun();
		Play.Do("wait 2", "click MainMenu.RegisterGuild", "type GuildInput Foxes", "click MainMenu.HideRegisterGuild");
		Assert.Equal("Foxes", PlayerPrefs.GetString("GuildName"));
		// An empty guild name is stored as "No Guild".
		Play.Do("click MainMenu.RegisterGuild", "type GuildInput", "click MainMenu.HideRegisterGuild");
		Assert.Equal("No Guild", PlayerPrefs.GetString("GuildName"));
	}

	[Fact]
	public void QuitShowsAnAdAndQuitsAfterTheWait()
	{
		Play.NewRun();
		Play.Do("wait 2", "click MainMenu.TakeDailyReward", "key Escape");
		Assert.Contains("QuitQuestion: Are you sure you want to quit game?", Play.Look());
		Play.Do("click MainMenu.SaveNo");
		Assert.Contains("NewGameLabel", Play.Look());
		// A second Escape closes the question.
		Play.Do("key Escape", "key Escape");
		Assert.DoesNotContain("QuitQuestion", Play.Look());
		// Yes shows an ad and quits only after about three seconds: not ended at 2 s, ended at 3.1
		// s.
		string output = Play.Do("key Escape", "click MainMenu.SaveYes", "wait 2");
		Assert.Contains("Ad: interstitial shown", output);
		Assert.False(Game.Ended);
		Play.Do("wait 1.1");
		Assert.True(Game.Ended);
	}

	[Fact]
	public void RateGameOpensTheStorePage()
	{
		Play.NewRun();
		Assert.Contains("Open URL: market://details?id=com.galvaVex.CutePocketPets3D", Play.Do("wait 2", "click MainMenu.RateGameButton"));
	}

	[Fact]
	public void TheSoundSettingSetsTheListenerVolume()
	{
		Play.NewRun();
		// SoundDisabled = 1 mutes the listener once the menu loads.
		PlayerPrefs.SetInt("SoundDisabled", 1);
		Play.Do("wait 2");
		Assert.Equal(0, AudioListener.volume);
	}
}
