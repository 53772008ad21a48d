/*
 * Holds the game's interface text as static string arrays that any script reads by index, such as
 * LManager.gLabels[21], and fills them in Russian or English depending on the device language.
 * Start picks the language, allocates every array and then starts a coroutine that writes the
 * strings one second later. Until that coroutine runs, every slot is null. Each language branch
 * writes the same indices, so callers read one index and get the text for the chosen language.
 * Slots that neither branch writes stay null.
 */
using UnityEngine;
using System.Collections;

public class LManager : MonoBehaviour {
	/// <summary>
	/// Language index used when the coroutine runs: 0 fills English strings, 1 fills Russian. Any
	/// other value leaves every array null. Start overwrites whatever the Inspector set, but a
	/// change made during the one-second wait still takes effect.
	/// </summary>
	public int chosenLanguage;
	/// <summary>
	/// Daily reward texts, indices 0 to 4: the heading, the experience and money prefixes, the
	/// come-back note and the take button.
	/// </summary>
	public static string[] dailyReward;
	
	/// <summary>
	/// gMenu holds main-menu texts (20 slots, all filled). gLabels holds general in-game labels,
	/// allocated with 40 slots of which indices 0 to 35 are filled.
	/// </summary>
	public static string[] gMenu;
	public static string[] gLabels;

	/// <summary>
	/// Display names for wardrobe and furniture items, indexed by item number. Each array has room
	/// for 10 or 15 entries, but only the low indices are filled (0 to 4, or 0 to 14 for costumes).
	/// </summary>
	public static string[] wHeadwear;
	public static string[] wGlasses;
	public static string[] wCostumes;
	public static string[] wFridge;
	public static string[] wBed;
	public static string[] wToilet;

	/// <summary>
	/// minigameString holds short result words (indices 0 to 3 filled out of 5). The other two
	/// arrays give a title and a rules text for each of the six single-player minigames.
	/// </summary>
	public static string[] minigameString;
	public static string[] minigamesNames;
	public static string[] minigamesDescription;

	/// <summary>
	/// Names for two online minigames and three description slots. Index 2 of the descriptions has
	/// no matching name.
	/// </summary>
	public static string[] onlineMinigamesNames;
	public static string[] onlineMinigamesDescription;

	/// <summary>
	/// Status and dialog texts for online matches, indices 0 to 12.
	/// </summary>
	public static string[] onlineLabels;

	/// <summary>
	/// Runs once per instance. Because the arrays are static, any later LManager that starts
	/// replaces all of them with fresh null-filled arrays until its own coroutine fills them again.
	/// </summary>
	void Start () {
		// Keeps this object alive across scene loads, so the coroutine below finishes even if a
		// scene change happens during the wait.
		DontDestroyOnLoad (this);
		// Russian, Belarusian and Ukrainian devices all get the Russian strings. Every other
		// system language falls back to English.
		if (Application.systemLanguage == SystemLanguage.Russian ||
		    Application.systemLanguage == SystemLanguage.Belarusian ||
		    Application.systemLanguage == SystemLanguage.Ukrainian)
		{
			chosenLanguage = 1;
		}
		else
		{
			chosenLanguage = 0;
		}


		// Array sizes set the highest usable index. For example, writing minigamesNames[6] would
		// throw, because the array has only six slots (0 to 5).
		minigameString = new string[5];
		dailyReward = new string[5];

		gMenu = new string[20];
		gLabels = new string[40];
		wHeadwear = new string[10];
		wGlasses = new string[10];
		wCostumes = new string[15];
		wFridge = new string[10];
		wBed = new string[10];
		wToilet = new string[10];

		onlineLabels = new string[13];
		minigamesNames = new string[6];
		minigamesDescription = new string[6];
		onlineMinigamesDescription = new string[3];
		onlineMinigamesNames = new string[2];

		// Text is filled after a one-second delay rather than right away. Scripts that read these
		// arrays earlier get null.
		StartCoroutine (ApplyLanguage (1f));
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so if Time.timeScale is 0 during the wait, the strings
	/// are not filled until time runs again.
	/// </summary>
	IEnumerator ApplyLanguage (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		// English branch. The indices assigned here define what each slot means for every caller.
		if (chosenLanguage == 0)
		{
			// Inside these strings, \n starts a new line in the UI text, so each rules text shows
			// a heading line followed by the rules.
			onlineMinigamesDescription[0] = "Game rules:\n Roll up the ball to the finish line faster than your opponent";
			onlineMinigamesDescription[1] = "Game rules:\n Rock->Scissors\nPaper->Rock\nScissors->Paper";
			onlineMinigamesDescription[2] = "Game rules: ";
			minigamesDescription[0] = "Game rules:\n Evade from the balls. Use joystick for moving";
			minigamesDescription[1] = "Game rules:\n Throw apples in the target. Don't hit into the obstacles";
			minigamesDescription[2] = "Game rules:\n Catch the coins into a box. Use joystick for moving";
			minigamesDescription[3] = "Game rules:\n Rock->Scissors\nPaper->Rock\nScissors->Paper";
			minigamesDescription[4] = "Game rules:\n Jamp over a spinning log. Swipe up for a jump";
			minigamesDescription[5] = "Game rules:\n Run across the squares. Don't stay in one place for more than 5 seconds. The square with number 0 will disappears for 1 second. Use joystick for moving";
			// Index 4 of minigameString is never written, so it stays null.
			minigameString[0] = "Throw";
			minigameString[1] = "You Won";
			minigameString[2] = "You Lose";
			minigameString[3] = "Game Draw";
			minigamesNames[0] = "Evade-A-Ball";
			minigamesNames[1] = "Sure Throw";
			minigamesNames[2] = "Catch-A-Coin";
			minigamesNames[3] = "Rock, Paper,\nScissors";
			minigamesNames[4] = "Log Jumper";
			minigamesNames[5] = "Magic Squares";
			onlineMinigamesNames[0] = "Rolling Balls";
			onlineMinigamesNames[1] = "Rock, Paper,\nScissors";
			// The reward screen builds its text by joining these prefixes with numbers, for
			// example "Money: " followed by the amount.
			dailyReward[0] = "Your daily reward is: ";
			dailyReward[1] = "Experience points: ";
			dailyReward[2] = "Money: ";
			dailyReward[3] = "Come tomorrow to get more!";
			dailyReward[4] = "Take!";
			// Indices 10 and 11 are the two states of the sound toggle. Index 12 is the loading
			// text that the minigame GUI shows.
			gMenu[0] = "Continue game";
			gMenu[1] = "Start new game";
			gMenu[2] = "Credits";
			gMenu[3] = "Quit game";
			gMenu[4] = "Rate this game";
			gMenu[5] = "Back";
			gMenu[6] = "Play";
			gMenu[7] = "Change face";
			gMenu[8] = "Change costume";
			gMenu[9] = "Character's Name";
			gMenu[10] = "Disable\nsound";
			gMenu[11] = "Enable\nsound";
			gMenu[12] = "Loading...";
			gMenu[13] = "Are you sure you want to quit game?";
			gMenu[14] = "Please enter nickname";
			gMenu[15] = "Change skin";
			gMenu[16] = "Don't forget to check out for new version to play OnLine with other players";
			gMenu[17] = "Register guild";
			gMenu[18] = "Guild's name";
			gMenu[19] = "If the Guild's or Character's name is not saved after entering try to push 'Done/OK' button on the touchscreen keyboard";
			// Callers depend on these positions: the ball minigame reads 9, 10, 11 and 21,
			// building "Your score: " plus the score from index 10.
			gLabels[0] = "Are you sure you want to save and exit?";
			gLabels[1] = "Yes";
			gLabels[2] = "No";
			gLabels[3] = "use";
			gLabels[4] = "Buy for: ";
			// This label ends in "x" so that a number can be appended, giving for example "Style
			// multiplier: x2".
			gLabels[5] = "Style multiplier: x";
			gLabels[6] = "Equip";
			gLabels[7] = "close";
			gLabels[8] = "Money: ";
			gLabels[9] = "Your result is";
			gLabels[10] = "Your score: ";
			gLabels[11] = "Best score: ";
			gLabels[12] = "World's Best: ";
			gLabels[13] = "No Guild";
			gLabels[14] = "close menu";
			gLabels[15] = "Exit to\nMain menu";
			gLabels[16] = "Singleplayer\nMinigames";
			gLabels[17] = "Change\nFurniture";
			gLabels[18] = "back";
			gLabels[19] = "menu";
			gLabels[20] = "OnLine\nMinigames";
			gLabels[21] = "Are you sure you want to leave current minigame?";
			gLabels[22] = "Your character is hungry";
			gLabels[23] = "Your character is tired";
			gLabels[24] = "Your character want to toilet";
			gLabels[25] = "Okay";
			gLabels[26] = "Choose\nFridge";
			gLabels[27] = "Choose\nBed";
			gLabels[28] = "Choose\nToilet";
			gLabels[29] = "Apply";
			gLabels[30] = "Usage speed: ";
			gLabels[31] = "Connection established";
			gLabels[32] = "Waiting for players";
			gLabels[33] = "Cancel";
			gLabels[34] = "Use this button to interact with the surrounding objects";
			gLabels[35] = "Use this button to have access to menu and mini games";
			// In each wardrobe or furniture array, index 0 is the "none" or starting choice and
			// the higher indices are the other items.
			wHeadwear[0] = "Without headgear";
			wHeadwear[1] = "Pink cap";
			wHeadwear[2] = "Sorcerer's capp";
			wHeadwear[3] = "'Heart'";
			wHeadwear[4] = "'Cute monster'";
			wGlasses[0] = "Without glasses";
			wGlasses[1] = "3D glasses";
			wGlasses[2] = "Horny glasses";
			wGlasses[3] = "Star-shape glasses";
			wGlasses[4] = "Heart-shape glasses";
			wCostumes[0] = "Without costume";
			wCostumes[1] = "Pijamas";
			wCostumes[2] = "Sorcerer's robe";
			wCostumes[3] = "Striped T-shirt";
			wCostumes[4] = "Pet sweater";
			wCostumes[5] = "Business suit";
			wCostumes[6] = "Pink shirt";
			wCostumes[7] = "'Ship jersey'";
			wCostumes[8] = "Simple shirt";
			wCostumes[9] = "'Blue patterns'";
			wCostumes[10] = "'Waiter'";
			wCostumes[11] = "'Cool guy'";
			wCostumes[12] = "'Red leave'";
			wCostumes[13] = "Деловой костюм";
			wCostumes[14] = "Деловой костюм";
			wFridge[0] = "Little old fridge";
			wFridge[1] = "Big old fridge";
			wFridge[2] = "Simple white fridge";
			wFridge[3] = "Modern fridge";
			wFridge[4] = "Modern gold fridge";
			wBed[0] = "'Mattress'";
			wBed[1] = "Snowflake bed";
			wBed[2] = "Modern bed";
			wBed[3] = "Luxury bed";
			wBed[4] = "Royal Bed";
			wToilet[0] = "Old toilet";
			wToilet[1] = "'Sea Breeze' toilet";
			wToilet[2] = "Modern toilet";
			wToilet[3] = "Blue toilet";
			wToilet[4] = "Porcelain toilet";
			// Index 3 begins with a space, so it can be placed directly after a player name, with
			// the level number appended after it.
			onlineLabels[0] = "Connection established";
			onlineLabels[1] = "Looking for opponents";
			onlineLabels[2] = "Cancel";
			onlineLabels[3] = " LVL: ";
			onlineLabels[4] = "Too much online players.\nTry again later";
			onlineLabels[5] = "Okay";
			onlineLabels[6] = "You Won!";
			onlineLabels[7] = "Can't connect to the server.\nPlease check your internet connection";
			onlineLabels[8] = "Connecting";
			onlineLabels[9] = "The game ended in a draw";
			onlineLabels[10] = "You lose :(";
			onlineLabels[11] = "Opponent has left the game";
			onlineLabels[12] = "Are you ready?";
		}
		
		// Russian branch. It writes the same indices as the English branch, so every array has the
		// same filled slots in either language.
		if (chosenLanguage == 1)
		{
			onlineMinigamesDescription[0] = "Правила игры:\n Прикатите мяч к финишу быстрее вашего соперника";
			onlineMinigamesDescription[1] = "Правила игры:\n Камень->Ножницы\nНожницы->Бумага\nБумага->Камень";
			onlineMinigamesDescription[2] = "Описание для онлайн мини игры 3";
			minigamesDescription[0] = "Правила игры:\n Уворачивайтесь от летящих в вас мячей. Используйсте джойстик для перемещения";
			minigamesDescription[1] = "Правила игры:\n Бросайте яблоки в мишень. Старайтесь не попадать в препятствия";
			minigamesDescription[2] = "Правила игры:\n Ловите монетки при помощи ящика. Перемещайтесь при помощи джойстика";
			minigamesDescription[3] = "Правила игры:\n Камень->Ножницы\nНожницы->Бумага\nБумага->Камень";
			minigamesDescription[4] = "Правила игры:\n Перепрыгивайте через вращающееся бревно. Чтобы подпрыгнуть быстро проведите пальцем вверх по экрану (свайп вверх)";
			minigamesDescription[5] = "Правила игры:\n Бегайте между квадратами. Не стойте на одном месте больше 5 секунд. Квадрат после цифры 0 исчезнет на 1 секунду. Используйте джойстик для перемещения";
			// These are the same four result words as the English indices 0 to 3, and index 4
			// again stays null.
			minigameString[0] = "Бросок";
			minigameString[1] = "Победа";
			minigameString[2] = "Поражение";
			minigameString[3] = "Ничья";
			minigamesNames[0] = "Увернись-От-Мяча";
			minigamesNames[1] = "Меткий Бросок";
			minigamesNames[2] = "Поймай Монетку";
			minigamesNames[3] = "Камень, Ножницы,\nБумага";
			minigamesNames[4] = "Бревноскок";
			minigamesNames[5] = "Волшебные Квадраты";
			onlineMinigamesNames[0] = "Покати Мяч";
			onlineMinigamesNames[1] = "Камень, Ножницы,\nБумага";
			dailyReward[0] = "Ваше сегодняшнее вознаграждение составляет: ";
			dailyReward[1] = "Очков опыта: ";
			dailyReward[2] = "Деньги: ";
			dailyReward[3] = "Приходите завтра, чтобы получить еще!";
			dailyReward[4] = "Забрать!";
			// In this language the menu labels at indices 10, 11 and 17 contain a line break.
			gMenu[0] = "Продолжить игру";
			gMenu[1] = "Начать новую игру";
			gMenu[2] = "Титры";
			gMenu[3] = "Выход";
			gMenu[4] = "Оставить отзыв об игре";
			gMenu[5] = "Назад";
			gMenu[6] = "Играть";
			gMenu[7] = "Поменять лицо";
			gMenu[8] = "Поменять костюм";
			gMenu[9] = "Имя персонажа";
			gMenu[10] = "Отключить\nзвук";
			gMenu[11] = "Включить\nзвук";
			gMenu[12] = "Загрузка...";
			gMenu[13] = "Вы уверены, что хотите выйти из игры?";
			gMenu[14] = "Пожалуйста, введите имя";
			gMenu[15] = "Поменять окрас";
			gMenu[16] = "Не забывайте проверять игру на наличие новой версии, чтобы иметь возможность играть ОнЛайн с другим игроками";
			gMenu[17] = "Зарегистрировать\nГильдию";
			gMenu[18] = "Название гильдии";
			gMenu[19] = "Если название гильдии или имя персонажа не сохраняется после ввода, попробуйте нажать кнопку 'Готово/Done/ОК', на наэкранной клавиатуре";
			// These are the same gLabels positions as in English, so a caller's index gives the
			// matching text in Russian.
			gLabels[0] = "Вы уверены, что хотите сохранить игру и выйти?";
			gLabels[1] = "Да";
			gLabels[2] = "Нет";
			gLabels[3] = "исп.";
			gLabels[4] = "Купить за: ";
			gLabels[5] = "Множитель стиля: x";
			gLabels[6] = "Надеть";
			gLabels[7] = "закрыть";
			gLabels[8] = "Деньги: ";
			gLabels[9] = "Ваш результат:";
			gLabels[10] = "Ваш счет: ";
			gLabels[11] = "Лучший счет: ";
			gLabels[12] = "Мировой: ";
			gLabels[13] = "Без Гильдии";
			gLabels[14] = "закрыть меню";
			gLabels[15] = "Выйти в\nГлавное меню";
			gLabels[16] = "Одиночные\nМини игры";
			gLabels[17] = "Поменять\nМебель";
			gLabels[18] = "назад";
			gLabels[19] = "меню";
			gLabels[20] = "ОнЛайн\nМини игры";
			gLabels[21] = "Вы уверены, что хотите выйти из текущей мини игры?";
			gLabels[22] = "Ваш персонаж голоден";
			gLabels[23] = "Ваш персонаж устал";
			gLabels[24] = "Ваш персонаж хочет в туалет";
			gLabels[25] = "Ладно";
			gLabels[26] = "Выбрать\nХолодильник";
			gLabels[27] = "Выбрать\nКровать";
			gLabels[28] = "Выбрать\nТуалет";
			gLabels[29] = "Применить";
			gLabels[30] = "Скорость использ.: ";
			gLabels[31] = "Соединение установлено";
			gLabels[32] = "Ожидание игроков";
			gLabels[33] = "Отмена";
			gLabels[34] = "Для взаимодействия с окружающими вас предметами используйте эту кнопку";
			gLabels[35] = "Для доступа к меню и мини играм воспользуйтесь этой кнопкой";
			wHeadwear[0] = "Без головного убора";
			wHeadwear[1] = "Розовый колпак";
			wHeadwear[2] = "Колпак волшебника";
			wHeadwear[3] = "'Сердечко'";
			wHeadwear[4] = "'Монстрик'";
			wGlasses[0] = "Без очков";
			wGlasses[1] = "3D очки";
			wGlasses[2] = "Роговые очки";
			wGlasses[3] = "Очки-звездочки";
			wGlasses[4] = "Очки-сердечки";
			wCostumes[0] = "Без костюма";
			wCostumes[1] = "Пижама";
			wCostumes[2] = "Роба волшебника";
			wCostumes[3] = "Полосатая майка";
			wCostumes[4] = "Cвитер 'Любимчик'";
			wCostumes[5] = "Деловой костюм";
			wCostumes[6] = "Розовая сорочка";
			wCostumes[7] = "Майка 'Кораблик'";
			wCostumes[8] = "Простая сорочка";
			wCostumes[9] = "'Голубые узоры'";
			wCostumes[10] = "'Официант'";
			wCostumes[11] = "'Крутой'";
			wCostumes[12] = "'Красный лист'";
			wCostumes[13] = "Деловой костюм";
			wCostumes[14] = "Деловой костюм";
			wFridge[0] = "Мал. старинный холодильник";
			wFridge[1] = "Большой старинный холодильник";
			wFridge[2] = "Обычный белый холодильник";
			wFridge[3] = "Современный холодильник";
			wFridge[4] = "Золотой современный холодильник";
			wBed[0] = "'Матрац'";
			wBed[1] = "Кровать 'Снежинка'";
			wBed[2] = "Современная кровать";
			wBed[3] = "Роскошная кровать";
			wBed[4] = "Королевская кровать";
			wToilet[0] = "Старый унитаз";
			wToilet[1] = "Унитаз 'Морской бриз'";
			wToilet[2] = "Современный унитаз";
			wToilet[3] = "Синий унитаз";
			wToilet[4] = "Фарфоровый унитаз";
			// Online texts in Russian. These also fill indices 0 to 12.
			onlineLabels[0] = "Соединение установлено";
			onlineLabels[1] = "Поиск соперников";
			onlineLabels[2] = "Отмена";
			onlineLabels[3] = " Ур: ";
			onlineLabels[4] = "Слишком много игроков онлайн.\nПопробуйте зайти позднее";
			onlineLabels[5] = "Окей";
			onlineLabels[6] = "Победа!";
			onlineLabels[7] = "Подключение не удалось.\nПожалуйста, проверьте свое интернет соединение";
			onlineLabels[8] = "Идет соединение";
			onlineLabels[9] = "Игра закончилась вничью";
			onlineLabels[10] = "Вы проиграли :(";
			onlineLabels[11] = "Соперник покинул игру";
			onlineLabels[12] = "Вы готовы?";
		}
	}
}
