using UnityEngine;

public class HelpShiftManager : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void loadFAQ()
    {
        Helpshift.HelpshiftSdk.ShowFAQs();
    }

    public void loadContactForm()
    {
        Helpshift.HelpshiftSdk.ShowConversation();
    }
}
