/*
 * Colours two particle systems with the selected striker's kit whenever the object is enabled.
 */
using UnityEngine;

public class ParticleColours : MonoBehaviour {

    public ParticleSystem particle1;
    public ParticleSystem particle2;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        getColours(TeamSelect.selectedStriker);
    }

    public void getColours(team selectTeam)
    {
	    particle1.startColor = selectTeam.stripes1Colour;
        // The second system takes the first colour that differs from stripes1, checking stripes2
        // and then shorts, and falls back to sleeves even if that colour matches.
        if (selectTeam.stripes1Colour != selectTeam.stripes2Colour)
        {
		    particle2.startColor = selectTeam.stripes2Colour;
        }
        else if (selectTeam.stripes1Colour != selectTeam.shortsColour)
        {
            particle2.startColor = selectTeam.shortsColour;
        }
        else 
        {
            particle2.startColor = selectTeam.sleevesColour;
        }
       

    }

}
