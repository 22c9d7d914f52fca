/*
 * Builds the striker and defender pickers from the decoded team list and keeps unlocks and choices
 * persisted. Awake decodes teams through TeamDecoder, builds a per-team unlock list (first four
 * open by default), overlays the saved unlock string, restores saved selections, then instantiates
 * one striker and one defender button per team. Each button's sprite is recoloured by giving its
 * Image a copied material whose 256x1 swap texture holds team colours at the SwapIndex columns.
 * Unlock state is saved as a string of "1"/"0" through StatTracker, while the all-unlocked flag
 * and chosen team names go through PersistedData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamSelect : MonoBehaviour {

    public MenuScreen menuScreen;
    public ShopToggle shopToggle;

    public Text playerCostTxt;

    public GameObject prefab;
    public GameObject purchasePanelOrigin;
    public GameObject unlockTeamsPanel;

    public RectTransform maskingBox;

    public Transform defenderContent, strikerContent, teamContent;

    public Button purchaseButton;

    /// <summary>
    /// Awake assigns both the same td.teams array, so locked and selection flags changed through
    /// one are seen through the other.
    /// </summary>
    public static team[] staticDefenders, staticStrikers;

    public static team selectedStriker, selectedDefender;

    public GameObject[] defenderObjects, strikerObjects;

    /// <summary>
    /// One entry per team, "1" unlocked and "0" locked; UpdatePurchasedPlayers joins them in order
    /// into the saved string.
    /// </summary>
    private List<string> teamsUnlocked;

    public const string SAVED_DEFENDER = "SAVED_DEFENDER";
    public const string SAVED_STRIKER = "SAVED_STRIKER";
    public const string ALL_UNLOCKED = "ALL_UNLOCKED";

    private TeamDecoder td;

    public GameObject unlockButton, playButton, unlockText;

    /// <summary>
    /// Index of the chosen striker in strikerObjects and of the chosen defender in staticDefenders;
    /// ChooseRandomDefender avoids repeating the defender index.
    /// </summary>
    private int indexOfSelectedTeam,
    indexOfSelectedDefender;

    /// <summary>
    /// Each value is a pixel column in the 256x1 swap texture; Prim columns get the team colour and
    /// Sec columns a darker one from GetTeamColours.DarkerColour.
    /// </summary>
    public enum SwapIndex
    {
        // Counterclockwise rotation around outer edge of array starting at index 0
        HairPrim = 2,
        HairSec = 1,

        SkinPrim = 3,
        SkinSec = 4,

        Stripes1Prim = 7,
        Stripes1Sec = 6,

        Stripes2Prim = 8,
        Stripes2Sec = 5,

        ShoePrim = 16,
        ShoeSec = 15,

        ShortsPrim = 12,
        ShortsSec = 11,

        SleevesPrim = 9,
        SleevesSec = 10,

        SocksPrim = 14,
        SocksSec = 13
    }

    /// <summary>
    /// Refer to the image currently being recoloured; each createPlayer or
    /// ChangePurchasePlayerColours call replaces them, so SwapColorf only affects the latest image.
    /// </summary>
    private Texture2D mColorSwapTex;
    private Color[] mSpriteColors;

    private Image mSpriteImage;

    void Awake()
    {
        // Writes the flag when absent so the later bool.Parse calls read a value stored here.
        if (!PersistedData.HasKey(ALL_UNLOCKED))
        {
            PersistedData.SetData(ALL_UNLOCKED, "false");
        }

        if (PersistedData.GetData(ALL_UNLOCKED) == "true")
        {
            HideUnlockAllTeams();
        }

        td = GetComponent<TeamDecoder>();

        // Must run before td.teams is read, since every array below is sized from it.
        td.decodeArray();

        staticDefenders = td.teams;
        staticStrikers = td.teams;

        defenderObjects = new GameObject[td.teams.Length];
        strikerObjects = new GameObject[td.teams.Length];

        teamsUnlocked = new List<string>();

        for (int i = 0; i < staticStrikers.Length; ++i)
        {
            // Default unlocks: with 10 teams the list starts as 1,1,1,1,0,0,0,0,0,0.
            if (i < 4)
            {
                teamsUnlocked.Add("1");
            }
            else{
                teamsUnlocked.Add("0");
            }
        }

        string teamsUnlockedData = StatTracker.loadValue("TeamsUnlocked");
        Debug.Log("Team unlocked pref " + teamsUnlockedData);
        //set the value of teamsUnlocked bool list too
        if (teamsUnlockedData != string.Empty)
        {
            // Saved characters replace defaults position by position; with 8 teams and saved
            // "11101" the result is 1,1,1,0,1,0,0,0, and extra saved characters are ignored. With
            // the all-unlocked flag every entry becomes "1", but only when some saved string
            // exists.
            for (int i = 0; i < teamsUnlocked.Count; ++i)
            {
                if (bool.Parse(PersistedData.GetData(ALL_UNLOCKED)))
                {
                    teamsUnlocked[i] = "1";
                }
                else if (i < teamsUnlockedData.Length)
                {
                    teamsUnlocked[i] = teamsUnlockedData[i].ToString();    
                }
                
            }
        }

        // Must precede CreateTeams, which reads strikerSelected and defenderSelected to set
        // selectedStriker and selectedDefender.
        loadSelectedTeams();

        CreateTeams();


    }

    void OnEnable()
    {
        // Swaps the unlock button and text for the play button each time this object is enabled
        // with everything unlocked.
        if (bool.Parse(PersistedData.GetData(ALL_UNLOCKED)))
        {
            unlockButton.SetActive(false);
            unlockText.SetActive(false);
            playButton.SetActive(true);
        }
    }

    public void loadSelectedTeams()
    {
        string savedDefenderData = PersistedData.GetData(SAVED_DEFENDER);
        string savedStrikerData = PersistedData.GetData(SAVED_STRIKER);

        // Saved names are mapped before comparison so they can equal a current teamName.
        savedStrikerData = ReturnNewName(savedStrikerData); savedDefenderData = ReturnNewName(savedDefenderData);

        bool savedBool = false;

        bool.TryParse(PersistedData.GetData(ALL_UNLOCKED), out savedBool);

        // With no saved striker name the flags keep their decoded values, and this all-unlock pass
        // is skipped as well.
        if (savedStrikerData != string.Empty)
        {
            for (int i = 0; i < td.teams.Length; ++i)
            {
                //unlock all !! 
                if (savedBool)
                {
                    staticStrikers[i].locked = false;
                }

                // Every flag is cleared first, so only teams whose name matches end up selected;
                // no match leaves none selected.
                staticStrikers[i].strikerSelected = false;

                if (savedStrikerData == staticStrikers[i].teamName)
                {
                    staticStrikers[i].strikerSelected = true;
                }
            }
        }

        if (savedDefenderData != string.Empty)
        {
            for (int i = 0; i < td.teams.Length; ++i)
            {
                //unlock all !! 
                if (savedBool)
                {
                    staticDefenders[i].locked = false;
                }


                staticDefenders[i].defenderSelected = false;

                if (savedDefenderData == staticDefenders[i].teamName)
                {
                    staticDefenders[i].defenderSelected = true;
                }
            }
        }
    }

    //Silly fix for colours, names need to version fix across assets. 
    private string ReturnNewName(string currentStrikerName)
    {

        if (currentStrikerName == "KYIV")
        {
            currentStrikerName = "D KYIV";
        }
        else if (currentStrikerName == "MERSEYSIDE RED")
        {
            currentStrikerName = "MERSEY RED";
        }
        else if (currentStrikerName == "BOSNIA HERZEGOVINA")
        {
            currentStrikerName = "BOSNIA HERZ";
            
        }
        else if (currentStrikerName == "SALT LAKE CLARET")
        {
            currentStrikerName = "SALT LAKE";
        }
        else if (currentStrikerName == "RED BLUE MOSCOW" || currentStrikerName == "RED BLUE MOSKOW")
        {
            currentStrikerName = "RB MOSCOW";
        }
        else if (currentStrikerName == "RED WHITE MOSCOW")
        {
            currentStrikerName = "RW MOSCOW";
        }
        else if (currentStrikerName == "WHITE BLUE MOSCOW")
        {
            currentStrikerName = "WB MOSCOW";
        }
        //north london
        else if (currentStrikerName == "NORTH LONDON")
        {
            currentStrikerName = "LONDON RED";
        }
        else if (currentStrikerName == "WC GOALIE")
        {
            currentStrikerName = "TINY GOALIE";
        }
        else if (currentStrikerName == "DEFAULT RED")
        {
            currentStrikerName = "TEAM RED";
        }
        else if (currentStrikerName == "DEFAULT BLUE")
        {
            currentStrikerName = "TEAM BLUE";
        }

        return currentStrikerName;
    }

    /// <summary>
    /// Persists the flag, opens every list entry and both team arrays, hides the striker buttons'
    /// lock overlays and saves the all-"1" string; needs Awake to have filled strikerObjects.
    /// </summary>
    public void UnlockAll()
    {
        PersistedData.SetData(ALL_UNLOCKED, "true");

        for (int i = 0; i < td.teams.Length; ++i)
        {
            teamsUnlocked[i] = "1";
            staticDefenders[i].locked = false;
            staticStrikers[i].locked = false;
            strikerObjects[i].GetComponent<TeamButton>().isLocked = false;
            strikerObjects[i].transform.FindChild("S_Locked").gameObject.SetActive(false);
            strikerObjects[i].transform.FindChild("Bottom_Bar").gameObject.SetActive(false);
            strikerObjects[i].transform.FindChild("Cost").gameObject.SetActive(false);
        }
        unlockButton.SetActive(false);
        unlockText.SetActive(false);
        UpdatePurchasedPlayers();
    }

    void CreateTeams()
    {
        // Horizontal offset for each pair of buttons: team 0 at x 0, team 3 at x 600.
        float counter = 0;

        bool isUnlockedBool = false;

        bool.TryParse(PersistedData.GetData(ALL_UNLOCKED), out isUnlockedBool);

        for(int i = 0; i < td.teams.Length; ++i)
        {
                // Striker buttons go under teamContent and defender buttons under defenderContent.
                createPlayer(strikerObjects, i, counter, teamContent, true, staticStrikers[i].strikerSelected, isUnlockedBool);
                createPlayer(defenderObjects, i, counter, defenderContent, false, staticDefenders[i].defenderSelected, isUnlockedBool);
            
                counter += 200;
        }   
        UpdatePurchasedPlayers();
    }

    public void InitColorSwapTex ()
    {
        // Point filtering makes each column sample exactly, without blending neighbouring swap
        // colours; every pixel starts as transparent black.
        Texture2D tex = new Texture2D(256, 1, TextureFormat.ARGB32, false, false);
        tex.filterMode = FilterMode.Point;
        for (int i = 0; i < tex.width; ++i)
            tex.SetPixel(i, 0, new Color(0, 0, 0, 0));
        tex.Apply();

        // Recolours a copy of the material, so other images sharing the original are not changed.
        Material mat = Instantiate(mSpriteImage.material);
        mat.SetTexture("_SwapTex", tex);
        mSpriteImage.material = mat;
        mSpriteColors = new Color[tex.width];
        mColorSwapTex = tex;
    }
    /// <summary>
    /// Writes the colour to the array and the texture, but the texture only shows it after Apply,
    /// which callers run once all swaps are done.
    /// </summary>
    public void SwapColorf (SwapIndex index, Color color)
    {
        mSpriteColors[(int)index] = color;
        mColorSwapTex.SetPixel((int)index, 0, color);
    }

    /// <summary>
    /// Places a button at local x, wires striker click handling, sets lock state, cost, name and
    /// colours; the unlocked argument starts as the all-unlocked flag.
    /// </summary>
    void createPlayer(GameObject[] objects, int i, float x, Transform content, bool isStriker, bool isSelected, bool unlocked)
    {
            objects[i] = Instantiate(prefab);
            objects[i].transform.SetParent(content);

            objects[i].transform.localPosition = Vector3.zero + Vector3.right * x;
            objects[i].transform.localScale = Vector3.one;
 
            Transform spriteTrans, lockedTrans, bottomBarTrans, costTrans;

            Text playerCost;

            team[] activeTeamList;


            if (isStriker)
            {
                activeTeamList = staticStrikers;

                //sets the default striker
                if (isSelected)
                {
                    selectedStriker = staticStrikers[i];

                    objects[i].GetComponent<TeamButton>().isSelected = true;

                    indexOfSelectedTeam = i;
                }
                int ind = i;
                objects[i].GetComponent<Button>().onClick.AddListener(() => objects[ind].GetComponent<TeamButton>().Clicked(ind));

                objects[i].GetComponent<TeamButton>().teamSelect = this;

                // Strikers are also unlocked by their list entry; defenders fall back to the
                // team's locked field.
                if (teamsUnlocked[i] == "1")
                {
                    unlocked = true;
                }
            }
            else
            {
                activeTeamList = staticDefenders;

                if (isSelected)
                {
                    selectedDefender = staticDefenders[i];
                    indexOfSelectedDefender = i;
                }
            }

            if (unlocked)
            {
                objects[i].GetComponent<TeamButton>().isLocked = false;
            }
            else{
                objects[i].GetComponent<TeamButton>().isLocked = activeTeamList[i].locked;
            }

            objects[i].GetComponent<TeamButton>().isStriker = isStriker;

            spriteTrans = objects[i].transform.FindChild("S_Player");
            lockedTrans = objects[i].transform.FindChild("S_Locked");
            bottomBarTrans = objects[i].transform.FindChild("Bottom_Bar");
            costTrans = objects[i].transform.FindChild("Cost");

            // Must be set before InitColorSwapTex, which copies this image's material.
            mSpriteImage = spriteTrans.GetComponent<Image>();

            // The lock overlay, bottom bar and cost are shown only for locked buttons.
            lockedTrans.gameObject.SetActive(objects[i].GetComponent<TeamButton>().isLocked);
            bottomBarTrans.gameObject.SetActive(objects[i].GetComponent<TeamButton>().isLocked);
            costTrans.gameObject.SetActive(objects[i].GetComponent<TeamButton>().isLocked);

            playerCost = costTrans.transform.FindChild("L_PlayerCoinCost").GetComponent<Text>();
            playerCost.text = activeTeamList[i].teamCost;

            InitColorSwapTex();

            SwapColorf(SwapIndex.HairPrim, activeTeamList[i].hairColour);
            SwapColorf(SwapIndex.HairSec, GetTeamColours.DarkerColour(activeTeamList[i].hairColour));
            
            SwapColorf(SwapIndex.SleevesPrim, activeTeamList[i].sleevesColour);
            SwapColorf(SwapIndex.SleevesSec, GetTeamColours.DarkerColour(activeTeamList[i].sleevesColour));

            SwapColorf(SwapIndex.Stripes1Prim, activeTeamList[i].stripes1Colour);
            SwapColorf(SwapIndex.Stripes1Sec, GetTeamColours.DarkerColour(activeTeamList[i].stripes1Colour));

            SwapColorf(SwapIndex.Stripes2Prim, activeTeamList[i].stripes2Colour);
            SwapColorf(SwapIndex.Stripes2Sec, GetTeamColours.DarkerColour(activeTeamList[i].stripes2Colour));

            SwapColorf(SwapIndex.SocksPrim, activeTeamList[i].socksColour);
            SwapColorf(SwapIndex.SocksSec, GetTeamColours.DarkerColour(activeTeamList[i].socksColour));

            SwapColorf(SwapIndex.ShortsPrim, activeTeamList[i].shortsColour);
            SwapColorf(SwapIndex.ShortsSec, GetTeamColours.DarkerColour(activeTeamList[i].shortsColour));

            SwapColorf(SwapIndex.ShoePrim, activeTeamList[i].shoesColour);
            SwapColorf(SwapIndex.ShoeSec, GetTeamColours.DarkerColour(activeTeamList[i].shoesColour));


            SwapColorf(SwapIndex.SkinPrim, activeTeamList[i].skinColour);
            SwapColorf(SwapIndex.SkinSec, GetTeamColours.DarkerColour(activeTeamList[i].skinColour));

            // Uploads all the SetPixel writes made above in one call.
            mColorSwapTex.Apply();


            Text name = objects[i].transform.FindChild("L_Name").GetComponent<Text>();
            name.text = activeTeamList[i].teamName;
 
    }

    /// <summary>
    /// Fills the purchase panel's TeamNew child with a striker team's cost, name and recoloured
    /// sprite, using the same swap sequence as createPlayer; afterwards mSpriteImage points at this
    /// panel sprite.
    /// </summary>
    public void ChangePurchasePlayerColours(GameObject playerObject, int index)
    {
        Transform spriteTrans, costTrans;

        Text playerCost;

        team[] activeTeamList = staticStrikers;

        Transform purchaseObj = playerObject.transform.FindChild("TeamNew");

        spriteTrans = purchaseObj.FindChild("S_Player");

        costTrans = purchaseObj.transform.FindChild("Cost");

        playerCost = costTrans.transform.FindChild("L_PlayerCoinCost").GetComponent<Text>();
        playerCost.text = activeTeamList[index].teamCost;

        mSpriteImage = spriteTrans.GetComponent<Image>();

        InitColorSwapTex();

        SwapColorf(SwapIndex.HairPrim, activeTeamList[index].hairColour);
        SwapColorf(SwapIndex.HairSec, GetTeamColours.DarkerColour(activeTeamList[index].hairColour));

        SwapColorf(SwapIndex.SleevesPrim, activeTeamList[index].sleevesColour);
        SwapColorf(SwapIndex.SleevesSec, GetTeamColours.DarkerColour(activeTeamList[index].sleevesColour));

        SwapColorf(SwapIndex.Stripes1Prim, activeTeamList[index].stripes1Colour);
        SwapColorf(SwapIndex.Stripes1Sec, GetTeamColours.DarkerColour(activeTeamList[index].stripes1Colour));

        SwapColorf(SwapIndex.Stripes2Prim, activeTeamList[index].stripes2Colour);
        SwapColorf(SwapIndex.Stripes2Sec, GetTeamColours.DarkerColour(activeTeamList[index].stripes2Colour));

        SwapColorf(SwapIndex.SocksPrim, activeTeamList[index].socksColour);
        SwapColorf(SwapIndex.SocksSec, GetTeamColours.DarkerColour(activeTeamList[index].socksColour));

        SwapColorf(SwapIndex.ShortsPrim, activeTeamList[index].shortsColour);
        SwapColorf(SwapIndex.ShortsSec, GetTeamColours.DarkerColour(activeTeamList[index].shortsColour));

        SwapColorf(SwapIndex.ShoePrim, activeTeamList[index].shoesColour);
        SwapColorf(SwapIndex.ShoeSec, GetTeamColours.DarkerColour(activeTeamList[index].shoesColour));


        SwapColorf(SwapIndex.SkinPrim, activeTeamList[index].skinColour);
        SwapColorf(SwapIndex.SkinSec, GetTeamColours.DarkerColour(activeTeamList[index].skinColour));

        mColorSwapTex.Apply();


        Text name = purchaseObj.FindChild("L_Name").GetComponent<Text>();
        name.text = activeTeamList[index].teamName;


    }


    public void ChooseDifferentTeam(int newIndex)
    {
        // Only clears the previous striker button's flag and stores the new index; selectedStriker
        // and saved data are not touched here.
        strikerObjects[indexOfSelectedTeam].GetComponent<TeamButton>().isSelected = false;

        indexOfSelectedTeam = newIndex;
    }

    /// <summary>
    /// Marks the striker's list entry unlocked, hides its overlays and saves the unlock string.
    /// </summary>
    public void PurchasePlayer(int index)
    {
        teamsUnlocked[index] = "1";

        GameObject striker = strikerObjects[index];

        striker.transform.FindChild("S_Locked").gameObject.SetActive(false);
        striker.transform.FindChild("Bottom_Bar").gameObject.SetActive(false);
        striker.transform.FindChild("Cost").gameObject.SetActive(false);

        UpdatePurchasedPlayers();
    }

    public void ClosePurcaseWindow()
    {
        purchasePanelOrigin.SetActive(false);

        // Resets the cost text to opaque white.
        playerCostTxt.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Joins entries in order, so 1,1,0,1 is saved as "1101".
    /// </summary>
    public void UpdatePurchasedPlayers()
    {
        string unlockedString = string.Empty;

        for (int i = 0; i < teamsUnlocked.Count; ++i)
        {
            unlockedString += teamsUnlocked[i];
        }

        StatTracker.saveValue("TeamsUnlocked", unlockedString);


    }

    int defenderIndex;

    public void ChooseRandomDefender()
    {
        defenderIndex = -1;

        // Draws random indices until one is unlocked, differs in name from the selected striker
        // and differs from the current defender; the loop ends only once such a team exists.
        // Random.Range with ints excludes the upper bound, so indices stay in range.
        while (defenderIndex < 0)
        {
            defenderIndex = Random.Range(0, staticDefenders.Length);
            
            //Make sure another team isn't chosen that is the same as striker (used mainly at the beginning of the game)
            if (teamsUnlocked[defenderIndex] == "1" && staticDefenders[defenderIndex].teamName != selectedStriker.teamName && defenderIndex != indexOfSelectedDefender)
            {
                
            }
            else
            {
                defenderIndex = -1;
               
            }
        }

        indexOfSelectedDefender = defenderIndex;

        team[] activeTeamList = staticDefenders;

        selectedDefender = staticDefenders[defenderIndex];

        // Searches all loaded GetTeamColours, including inactive ones, and recolours only those
        // not marked as striker.
        foreach(GetTeamColours gtColours in Resources.FindObjectsOfTypeAll(typeof(GetTeamColours)) as GetTeamColours[])
        {
            if (!gtColours.isStriker)
            {
                gtColours.getColours(selectedDefender);
            }

        }

        // Saving the name lets loadSelectedTeams restore this defender in a later Awake.
        PersistedData.SetData(SAVED_DEFENDER,selectedDefender.teamName);



    }

    public void HideUnlockAllTeams()
    {
        unlockTeamsPanel.SetActive(false);

        // Keeps the box's lower-left x offset and sets its y offset to 23.5.
        maskingBox.offsetMin = new Vector2(maskingBox.offsetMin.x, 23.5f);
    }
}
