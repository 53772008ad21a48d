/*
 * Sets up a pet's network identity and looks. At start it loads saved progress and needs and
 * applies at most one level-up. The owning client sends its saved name, guild, level and equipped
 * items to every client with a buffered RPC, so a player who joins later still builds the same
 * look. Each client then loads the item prefabs and textures by name, dresses the pet, and adds
 * each item's style value to `styleM`, which the owner hands to the game manager as the reward
 * multiplier. Food, sleep and toilet values decay every frame.
 */
using UnityEngine;

public class Online_02_PlayerInit : Photon.MonoBehaviour 
{
    public AudioClip[] sounds;
    public GameObject[] stars;

    [SerializeField]
    TextMesh playerNameText;

    public Online_02_GameManager oGM;
    [HideInInspector]
    public int pLVL;

    public SkinnedMeshRenderer playerMesh;

    [SerializeField]
    string skinPath;
    [SerializeField]
    string eyePath;
    [SerializeField]
    string costumePath;
    [SerializeField]
    string glassesPath;
    [SerializeField]
    string headwearPath;

    public Transform glassesSlot;
    public Transform headwearSlot;

    public int myMoney;
    [SerializeField]
    Texture2D[] petTex;

    string skinString;
    string eyeString;
    string glassesString;
    public string headwearString;
    string costumeString;

    Material[] playerMats;

    public GameObject[] wearableObjects;
    public GameObject headwear;
    public GameObject glasses;
    public GameObject costumes;

    /// <summary>
    /// Need values kept between 0 and 100 by the decay methods below.
    /// </summary>
    public float foodParam;
    public float sleepParam;
    public float toiletParam;
    public float happinessParam;

    public float curExp;
    public float nextExp;

    /// <summary>
    /// Sum of the style values of the equipped items, added up in SetChar; it starts from whatever
    /// value is set before SetChar runs.
    /// </summary>
    public float styleM;

    void Start()
    {
        // Resets the time scale to normal speed when the pet is created, so the WaitForSeconds
        // timers in the online scripts run at real-time speed.
        Time.timeScale = 1f;

        myMoney = PlayerPrefs.GetInt("MyMoney");
        pLVL = PlayerPrefs.GetInt("PlayerLVL");
        curExp = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp"));
        nextExp = PlayerPrefs.GetFloat("NextExp");

        foodParam = PlayerPrefs.GetFloat("FoodParam");
        sleepParam = PlayerPrefs.GetFloat("SleepParam");
        toiletParam = PlayerPrefs.GetFloat("ToiletParam");
        happinessParam = PlayerPrefs.GetFloat("HappinessParam");

        // At most one level is gained per start: experience goes back to 0 and the threshold grows
        // by 1.4 and is rounded, so 100 becomes 140. Money is written back unchanged.
        if (curExp >= nextExp)
        {
            pLVL++;
            curExp = 0f;
            nextExp *= 1.4f;
            nextExp = Mathf.RoundToInt(nextExp);
            PlayerPrefs.SetInt("PlayerLVL", pLVL);
            PlayerPrefs.SetFloat("CurExp", curExp);
            PlayerPrefs.SetFloat("NextExp", nextExp);
            PlayerPrefs.SetInt("MyMoney", myMoney);
        }
    }

    /// <summary>
    /// Each need goes down every frame by its rate times the frame time.
    /// </summary>
    void LateUpdate()
    {
        DecreaseFood();
        DecreaseSleep();
        DecreaseToilet();
    }

    void SetupCharacter()
    {
        // Only the owner reads its own saved choices and broadcasts them; other clients' copies
        // get them through SetChar.
        if (photonView.isMine)
        {
            eyeString = PlayerPrefs.GetString("EyeString");
            skinString = PlayerPrefs.GetString("SkinString");
            costumeString = PlayerPrefs.GetString("CostumeString");
            glassesString = PlayerPrefs.GetString("GlassesString");
            headwearString = PlayerPrefs.GetString("HeadwearString");

            string pName = PlayerPrefs.GetString("PlayerName");
            string gName = PlayerPrefs.GetString("GuildName");

            pLVL = PlayerPrefs.GetInt("PlayerLVL");

            // The order of the array must match the parameters of SetChar, with headwear first and
            // the level last.
            object[] parameters = new object[8] { headwearString, glassesString, costumeString, skinString, eyeString, pName, gName, pLVL };
            photonView.RPC("SetChar", PhotonTargets.AllBuffered, parameters);

            PhotonNetwork.playerName = pName;
            // Passes the style total as it stands at this moment; every reward in the game manager
            // is scaled by it.
            oGM.sm = styleM;
        }
    }

    #region RPCMethods
    /// <summary>
    /// Loads the headwear, glasses and costume prefabs by name from Resources. A name that loads
    /// nothing leaves that slot empty and adds nothing to the style total.
    /// </summary>
    [RPC]
    void SetChar(string hString, string gString, string cString, string sString, string eString, string pName, string gName, int lvl)
    {
        skinPath = "PetsTextures/PetsSkins/";
        eyePath = "PetsTextures/PetsEyes/";
        costumePath = "PetsObjects/PetsCostumes/";
        glassesPath = "PetsObjects/PetsGlasses/";
        headwearPath = "PetsObjects/PetsHeadwear/";
        petTex = new Texture2D[3]; //здесь копия прайваживых скинов и глаз
        wearableObjects[0] = Resources.Load(headwearPath + hString) as GameObject;
        wearableObjects[1] = Resources.Load(glassesPath + gString) as GameObject;
        wearableObjects[2] = Resources.Load(costumePath + cString) as GameObject;

        if (wearableObjects[0] != null)
        {
            // The item is created at its slot and then made a child of it, so it follows the head
            // or face as the pet moves.
            headwear = Instantiate(wearableObjects[0], headwearSlot.position, headwearSlot.rotation) as GameObject;
            headwear.transform.parent = headwearSlot;
            ItemProps itemProps = headwear.GetComponent<ItemProps>();
            styleM += itemProps.itemSM;
        }

        if (wearableObjects[1] != null)
        {
            glasses = Instantiate(wearableObjects[1], glassesSlot.position, glassesSlot.rotation) as GameObject;
            glasses.transform.parent = glassesSlot;
            ItemProps itemProps = glasses.GetComponent<ItemProps>();
            styleM += itemProps.itemSM;
        }

        CostumeProps costumeProps = null;
        if (wearableObjects[2] != null)
        {
            costumes = Instantiate(wearableObjects[2], transform.position, transform.rotation) as GameObject;
            costumes.transform.parent = transform;
            costumeProps = costumes.GetComponent<CostumeProps>();
            styleM += costumeProps.itemSM;
        }
        petTex[0] = Resources.Load(skinPath + sString) as Texture2D;
        petTex[1] = Resources.Load(eyePath + eString) as Texture2D;
        // Without a costume the decal texture is set to null, which clears any decal left on the
        // body material.
        petTex[2] = costumeProps != null ? costumeProps.costume as Texture2D : null;
        // Material 0 takes the skin and decal and material 1 takes the eyes. The array is edited
        // and then assigned back to the renderer, because changes to the array alone do not reach
        // the mesh.
        playerMats = playerMesh.materials;
        playerMats[1].SetTexture("_MainTex", petTex[1]);
        playerMats[0].SetTexture("_MainTex", petTex[0]);
        playerMats[0].SetTexture("_DecalTex", petTex[2]);
        playerMesh.materials = playerMats;

        // The name tag reads name, a localized label, the level, and the guild on a second line.
        playerNameText.text = pName + LManager.onlineLabels[3] + lvl + "\n" + gName;
    }
    #endregion

    #region OldParams
    void DecreaseFood()
    {
        // At 0.3 per second, food drops from 100 to 0 in about 333 seconds.
        foodParam -= 0.3f * Time.deltaTime; //штраф за еду 
        foodParam = Mathf.Clamp(foodParam, 0, 100);
    }

    void DecreaseSleep()
    {
        // At 0.15 per second, sleep takes about 667 seconds to drop from 100 to 0.
        sleepParam -= 0.15f * Time.deltaTime; //штраф за сон 
        sleepParam = Mathf.Clamp(sleepParam, 0, 100);
    }

    void DecreaseToilet()
    {
        // Toilet falls fastest, 0.4 per second, and reaches 0 from 100 in 250 seconds.
        toiletParam -= 0.4f * Time.deltaTime; //штраф за туалет 
        toiletParam = Mathf.Clamp(toiletParam, 0, 100);
    }

    #endregion
}
