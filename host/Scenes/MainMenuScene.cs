// Scene 02_MainMenu: the main menu, the character editor and their windows.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Fills seven sections and nineteen texts by fixed index, not in creation order, and every
	/// slot from 0 to 18 ends up filled. Of the sections, only the name warning and guild panels
	/// are built with false.
	/// </summary>
	static void MainMenuScene()
	{
		GameObject canvas = Build.Obj("Canvas");
		var sections = new GameObject[7];
		var texts = new Text[19];

		GameObject menu = sections[0] = Build.Panel("MainMenuPanel", canvas);
		GameObject continueButton = Build.Obj("ContinueButton", menu);
		texts[0] = Build.Label("ContinueLabel", continueButton);
		texts[1] = Build.Label("NewGameLabel", menu);
		texts[2] = Build.Label("QuitLabel", menu);
		texts[3] = Build.Label("RateLabel", menu);
		texts[15] = Build.Label("RegisterGuildLabel", menu);
		texts[7] = Build.Label("NewVersionNote", menu);

		GameObject editor = sections[1] = Build.Panel("CharacterEditor", canvas);
		texts[4] = Build.Label("BackLabel", editor);
		texts[5] = Build.Label("PlayLabel", editor);
		texts[6] = Build.Label("ChangeFaceLabel", editor);
		texts[14] = Build.Label("ChangeSkinLabel", editor);
		texts[11] = Build.Label("NameCaption", editor);
		InputField nameInput = Build.Input("NameInput", editor);
		// Slot 8 is the name field's own text component, so it holds what was typed.
		texts[8] = nameInput.textComponent;
		texts[18] = Build.Label("KeyboardHint", editor);

		texts[9] = Build.Label("LoadingLabel", sections[2] = Build.Panel("LoadingPanel", canvas));
		texts[10] = Build.Label("QuitQuestion", sections[3] = Build.Panel("QuitPanel", canvas));
		texts[13] = Build.Label("DailyRewardText", sections[4] = Build.Panel("DailyRewardPanel", canvas));
		texts[12] = Build.Label("NameWarning", sections[5] = Build.Panel("NameWarningPanel", canvas, false));
		GameObject guild = sections[6] = Build.Panel("GuildPanel", canvas, false);
		texts[17] = Build.Label("GuildCaption", guild);
		InputField guildInput = Build.Input("GuildInput", guild);
		// Likewise, slot 16 holds the typed guild name.
		texts[16] = guildInput.textComponent;

		MainMenu mainMenu = Build.Obj("MainMenu").AddComponent<MainMenu>();
		mainMenu.sections = sections;
		mainMenu.buttonText = texts;
		mainMenu.nameInput = nameInput;
		mainMenu.guildInput = guildInput;
		mainMenu.nameField = nameInput.GetComponent<RectTransform>();
		// cButton is set through Build.Set by name rather than by direct assignment.
		Build.Set(mainMenu, "cButton", continueButton);
		// One model per animal, indexed like Prefabs.Animals: index 1 is Model_cat.
		mainMenu.characterModels = new GameObject[Prefabs.Animals.Length];
		for (int i = 0; i < Prefabs.Animals.Length; i++)
			mainMenu.characterModels[i] = Prefabs.Pet("Model_" + Prefabs.Animals[i], i);
	}
}
