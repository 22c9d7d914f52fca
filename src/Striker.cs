/*
 * A Character whose area is 13 columns by 3 rows centred at (0, -3.73), set before base.Awake
 * runs; Kick fires the animator's Kick trigger.
 */
using UnityEngine;

public class Striker : Character {

    private Animator anim;

    protected override void Awake()
    {
        areaColumns = 13;
        areaRows = 3;
        areaCenter = new Vector2(0, -3.73f);

		base.Awake();

        anim = GetComponent<Animator>();
    }

    public void Kick()
    {
        anim.SetTrigger("Kick");
    }
}
