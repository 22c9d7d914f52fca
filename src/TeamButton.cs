/*
 * Drives one team card. Update restyles the card every frame from isLocked and isSelected. Clicked
 * either selects the team or opens the purchase panel, with its button set up for whether the
 * player can afford the team. PurchaseStriker takes the coins, unlocks the card and then selects
 * the team. Start must run before Update, because Update reads the images that Start finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamButton : MonoBehaviour {
	
	//PUBLIC
	public bool isLocked;
	public bool isStriker;
	public AudioClip strikerSelectedSound;
	public AudioClip purchaseStrikerSound;
	//coin cost
	public Text coinCost;
	public GameObject bottomBar;
	public GameObject costHolder;
	public GameObject lockHolder;
	public GameObject selectedFrame;
	public GameObject selectedText;
	public GameObject selectText;
	public GameObject playerName;
	public bool isSelected;
	public TeamSelect teamSelect;

	//PRIVATE
	Image spr;
	Image locked;
	RectTransform trans;

	int currentCoins;
	int costOfPlayer;
	int currentIndexOfPlayer;

	void Start () {
		spr = transform.FindChild ("S_Player").GetComponent<Image> ();
		locked = transform.FindChild ("S_Locked").GetComponent<Image> ();
		trans = spr.GetComponent<RectTransform>();
	}

	void Update () {

		Vector4 curCol = spr.material.color;

		if (isLocked) {
			
			locked.enabled = true;
			lockHolder.SetActive (true);
			costHolder.SetActive (true);
			bottomBar.SetActive (true);
			playerName.GetComponent<Text> ().color = new Color32(255,255,255,255);


		} else if (!isLocked && !isSelected) {
			
			lockHolder.SetActive (false);
			costHolder.SetActive (false);
			selectText.SetActive (true);
			selectText.GetComponent<Text> ().color = new Color32 (246, 64, 86, 255);
			bottomBar.SetActive (false);
			bottomBar.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			selectedFrame.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			selectedText.SetActive (false);
			playerName.GetComponent<Text> ().color = new Color32(51,51,51,255);

		} else if (!isLocked && isSelected) {

			lockHolder.SetActive (false);
			costHolder.SetActive (false);
            selectText.SetActive(false);
			selectText.GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
			bottomBar.SetActive (true);
			bottomBar.GetComponent<Image> ().color = new Color32 (246, 64, 86, 255);
			selectedFrame.GetComponent<Image> ().color = new Color32 (246, 64, 86, 255);
			selectedText.SetActive (true);
			playerName.GetComponent<Text> ().color = new Color32(51,51,51,255);
		}
	}

	/// <summary>
	/// index must be valid for staticDefenders or staticStrikers, because it is used directly in
	/// both arrays.
	/// </summary>
	public void Clicked(int index){

		if (!isLocked) {

			if (!isStriker) {
				// Selecting a defender recolours only the GetTeamColours whose isStriker is false
				// and saves the team name under SAVED_DEFENDER. It does not set isSelected or play
				// a sound.
				TeamSelect.selectedDefender = TeamSelect.staticDefenders [index];
				foreach (GetTeamColours gtc in FindObjectsOfType(typeof(GetTeamColours)) as GetTeamColours[]) {
					if (!gtc.isStriker) {
						gtc.getColours (TeamSelect.selectedDefender);
					}
				}
				//save state
                PersistedData.SetData("SAVED_DEFENDER", TeamSelect.selectedDefender.teamName);
            } else {

                // Asks TeamSelect to change teams before this card marks itself selected.
                teamSelect.ChooseDifferentTeam(index);
                isSelected = true;
				TeamSelect.selectedStriker = TeamSelect.staticStrikers [index];
				foreach (GetTeamColours gtc in FindObjectsOfType (typeof(GetTeamColours)) as GetTeamColours[]) {
					if (gtc.isStriker) {
						gtc.getColours (TeamSelect.selectedStriker);
					}
				}

				//play sound
				SoundManager.instance.PlaySingle (strikerSelectedSound);

				//save state
                PersistedData.SetData("SAVED_STRIKER", TeamSelect.selectedStriker.teamName);

                //If defender and striker are the same, swap one out...
                if (TeamSelect.selectedStriker.teamName == TeamSelect.selectedDefender.teamName)
                {
					// When the striker's team name equals the current defender's, TeamSelect picks
					// a random defender instead.
					teamSelect.ChooseRandomDefender ();
				}
			}
		} else {
			//play the press sound
			teamSelect.ChangePurchasePlayerColours (teamSelect.purchasePanelOrigin, index);
			SoundManager.instance.PlaySingle (purchaseStrikerSound);

			//Update the purchase window, check price compared to current total
			currentCoins = int.Parse(StatTracker.loadValue ("CurrentCoins"));
			costOfPlayer = int.Parse(coinCost.text);
			currentIndexOfPlayer = index;

			// With 120 coins and a cost of 100, the button buys the team; with 80 coins, it runs
			// NoCoins instead.
			if (currentCoins >= costOfPlayer) {

				//You have the coins
				teamSelect.purchaseButton.onClick.RemoveAllListeners ();
				// Removing the old listeners first means the shared purchase button only runs the
				// handler of the card clicked last.
				teamSelect.purchaseButton.onClick.AddListener (delegate() {
					PurchaseStriker ();
				});
				teamSelect.purchaseButton.interactable = true;
				teamSelect.playerCostTxt.color = new Color32 (0, 0, 0, 255);
				teamSelect.purchaseButton.GetComponent<Image> ().color = new Color32 (61, 181, 126, 255);

			} else {

				//you dont have the coins
				teamSelect.purchaseButton.interactable = true;
				// The button stays clickable but leads to NoCoins.
				teamSelect.purchaseButton.onClick.RemoveAllListeners ();
				teamSelect.purchaseButton.onClick.AddListener (delegate() {
					NoCoins ();
				});
				teamSelect.playerCostTxt.color = new Color32 (246, 64, 86, 255);
				teamSelect.purchaseButton.GetComponent<Image> ().color = new Color32 (221, 221, 221, 255);

			}

			//Show the purchase window
			teamSelect.purchasePanelOrigin.SetActive(true);

		}
	}

	/// <summary>
	/// Closes the purchase window and sends the player to the Coins tab of the shop.
	/// </summary>
	public void NoCoins(){
		teamSelect.ClosePurcaseWindow ();
		teamSelect.shopToggle.SwitchTabs ("Coins");
	}

	/// <summary>
	/// Uses the coins, cost and index captured by this card's last Clicked call. Clearing isLocked
	/// first makes the later Clicked call take the selection branch.
	/// </summary>
	public void PurchaseStriker(){
		//Update the Button, Save Everything
		isLocked = false;
		// For example, 120 coins minus a cost of 100 saves 20.
		currentCoins -= costOfPlayer;
		StatTracker.saveValue("CurrentCoins", currentCoins.ToString());
		teamSelect.menuScreen.UpdateText ();

		//Change Button Text
		teamSelect.PurchasePlayer(currentIndexOfPlayer);

		//Sort out team
		Clicked (currentIndexOfPlayer);

		//Hide the window
		teamSelect.purchasePanelOrigin.SetActive(false);
	}
}
