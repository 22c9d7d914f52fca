/*
 * Connects a horizontal scroll-snap list of team cards to the saved team choice. selectItem passes
 * a click to the child TeamButton at that index, saves the index for strikers or defenders and
 * shows the team name. ShowSelected reads the saved index back and moves the snap list to it.
 * Awake stores striker index 2 as the default when no striker index has been saved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SliderSelect : MonoBehaviour {

	public Vector3 origin;
	public Text txt;
	public bool isStriker;

	private HorizontalScrollSnap snap;

	void Awake () {
		snap = transform.parent.GetComponent<HorizontalScrollSnap>();

		if (isStriker) {
			if (!PersistedData.HasKey ("SelectedStrikerIndex")) {
				PersistedData.SetData ("SelectedStrikerIndex", "2");
				// Renames this GameObject to the team name at striker index 2.
				this.name = TeamSelect.staticStrikers [2].teamName;
			}
		}
    }

    public void selectItem(int index){

		//forward to proper scene
		TeamButton childTeam = transform.GetChild(index).GetComponent<TeamButton>();
		// Child order must match the order of the team arrays, because the same index selects both
		// the child and the array entry.
		childTeam.Clicked (index);

		//Change player name
		string teamName = string.Empty;

        if (!isStriker)
        {
            PersistedData.SetData("SelectedDefenderIndex", index.ToString());
			teamName = TeamSelect.staticDefenders [index].teamName;
        }
        else
        {
            PersistedData.SetData("SelectedStrikerIndex", index.ToString());
			teamName = TeamSelect.staticStrikers [index].teamName;
        }

		txt.text = teamName;//set the name of the team
	}

    /// <summary>
    /// Displays the selected index for editing purposes
    /// </summary>
    public void ShowSelected()
    {
        //Which level to select - 0 - 14 of vector3 array
        int index = 0;
		string teamName = string.Empty;

		if (!isStriker)
        {
            // int.Parse throws if the stored value is missing or is not an integer.
            index = int.Parse(PersistedData.GetData("SelectedDefenderIndex"));
			teamName = TeamSelect.staticDefenders [index].teamName;
			snap._currentScreen = index;
        }
        else
        {
            index = int.Parse(PersistedData.GetData("SelectedStrikerIndex"));
			teamName = TeamSelect.staticStrikers [index].teamName;
			snap._currentScreen = index;
        }

		txt.text = teamName;

		// Points the snap list's lerp target at that page's position, so the list animates to the
		// saved team.
		snap._lerp_target = snap._positions [index];
		snap._lerp = true;
    }
}
