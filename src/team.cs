/*
 * Team data edited in the inspector: name, cost text, striker and defender selection flags, a
 * locked flag that starts true, and colours for kit, hair and skin.
 */
using UnityEngine;

[System.Serializable]
public class team
{
    public string teamName = string.Empty;
    public string teamCost = string.Empty;

    public bool strikerSelected;
    public bool defenderSelected;

    public bool locked = true;

    public Color hairColour;
    public Color stripes1Colour;
    public Color stripes2Colour;
    public Color sleevesColour;
    public Color shortsColour;
    public Color socksColour;
    public Color shoesColour;
    public Color skinColour;
}
