/*
 * Fills in the localized labels of the second online game's screen and handles the Escape key. The
 * first press opens the quit prompt and the next closes it. While the prompt is open it hides the
 * panels it covers, which differ by whether the match has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class Online_02_GUI_Manager : MonoBehaviour {

	public Online_02_GameManager o_02_gm;

	public Text[] valueText;

	public Text[] connStatus;

	public GameObject[] panels;
	
	public Image[] gImages;

	public Sprite[] imageSpr;
	
	public Toggle[] toggleButtons;

	public ToggleGroup toggleGroup;

	public Image[] ConfCircle;
	
	public Sprite ConfCircleSprite;

	bool exitRequest;
	
	private void Start()
	{
		this.valueText[0].text = LManager.gMenu[12];
		this.valueText[4].text = LManager.gLabels[21];
		this.connStatus[5].text = LManager.onlineLabels[12];
	}
	
	private void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// exitRequest records whether the key opened the prompt, so the next press closes it.
			if (!this.exitRequest)
			{
				this.AskQuit();
				this.exitRequest = true;
			}
			else if (this.exitRequest)
			{
				this.QuitNo();
				this.exitRequest = false;
			}
		}
	}
	
	public void AskQuit()
	{
		if (!o_02_gm.isGameStarted)
		{
			this.panels[0].SetActive(false);	
		}
		if (o_02_gm.isGameStarted)
		{
			this.panels[1].SetActive(false);
			this.panels[2].SetActive(false);
		}
		// panels[8] is the quit prompt; QuitNo hides it again and restores whichever panels this
		// hid.
		this.panels[8].SetActive(true);
	}
	
	public void QuitNo()
	{
        if (!o_02_gm.isGameStarted)
		{
			this.panels[0].SetActive(true);	
		}
		if (o_02_gm.isGameStarted)
		{
			this.panels[1].SetActive(true);
			this.panels[2].SetActive(true);
		}
		this.panels[8].SetActive(false);
	}
}
