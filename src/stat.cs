/*
 * One statistic, serializable for the inspector: its store key, how it is formatted, its current
 * display text and its UI label.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class stat
{
    public string name;
    public Type type;
    public string value;
    public Text text;

    public enum Type : int
    {
        Integer=0,
        Float=1,
        String=2,
        time=3,
        Percentage=4
    }
}
