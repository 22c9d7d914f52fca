/*
 * Switches the shop between its team tab and coin tab by showing one panel and one pair of tab
 * buttons and hiding the others. A tab string other than Teams or Coins changes nothing.
 */
using UnityEngine;

public class ShopToggle : MonoBehaviour {

	public GameObject buttonTeam1;
	public GameObject buttonTeam2;
	public GameObject buttonCoin1;
	public GameObject buttonCoin2;
	public GameObject teamPanel;
	public GameObject coinPanel;

	public void SwitchTabs(string tab){
		if (tab == "Teams") {
			buttonTeam1.SetActive (true);
			buttonCoin1.SetActive (true);
			buttonTeam2.SetActive (false);
			buttonCoin2.SetActive (false);
			teamPanel.SetActive (true);
			coinPanel.SetActive (false);
		} else if(tab == "Coins"){
			buttonTeam2.SetActive (true);
			buttonCoin2.SetActive (true);
			buttonTeam1.SetActive (false);
			buttonCoin1.SetActive (false);
			teamPanel.SetActive (false);
			coinPanel.SetActive (true);
		}
	}
}
