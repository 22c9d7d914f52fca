/*
 * Each frame reads the stored "Doubler" value and toggles the doubler and its two buttons to
 * match.
 */
using UnityEngine;

public class CoinHolderDoubler : MonoBehaviour {

    public GameObject doubler;
    public GameObject doublerBtn;
    public GameObject doublerPurchasedBtn;

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The match is exact and case-sensitive: only "True" shows the doubler and the purchased
        // button, and any other value shows the buy button instead.
        if ("True" == StatTracker.loadValue("Doubler"))
        {
            doubler.SetActive(true);
            doublerBtn.SetActive(false);
            doublerPurchasedBtn.SetActive(true);
        }
        else
        {
            doubler.SetActive(false);
            doublerBtn.SetActive(true);
            doublerPurchasedBtn.SetActive(false);
        }
        
    }
}
