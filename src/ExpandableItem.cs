/*
 * Makes an item slide up from y 0 to its placed local position when toggled on, easing each frame
 * and switching its own Update off once it arrives; toggling again hides it and puts it back at
 * the start.
 */
using UnityEngine;

public class ExpandableItem : MonoBehaviour
{
    private float speed = 10.0f;
    Transform trans;
    Vector3 destination;
    Vector3 startPos;
    bool activated;

    // Use this for initialization
    void Start()
    {
        trans = transform;
        destination = trans.localPosition;
        startPos = new Vector3(trans.localPosition.x, 0, trans.localPosition.z);
        trans.localPosition = startPos;
        trans.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame closes a fraction of the remaining gap (deltaTime times 10), and the item
        // snaps into place once within 0.05 units.
        if (activated && Vector3.Distance(trans.localPosition, destination) > 0.05f)
        {
            trans.localPosition = Vector3.Lerp(trans.localPosition, destination, Time.deltaTime * speed);
        }
        else
        {
            trans.localPosition = destination;
            enabled = false;
        }
    }

    public void toggleActive()
    {
        enabled = true;
        trans.gameObject.SetActive(!activated);
        activated = !activated;
        trans.localPosition = startPos;
    }
}
