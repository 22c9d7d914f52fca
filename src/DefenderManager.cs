using UnityEngine;
using System.Collections.Generic;

/**
 * Places the defenders (the children of this object) for each level on
 * distinct random cells of a grid lying between the striker's area and the goal.
 */
public class DefenderManager : MonoBehaviour {
	/** Current level, set by the GameManager */
	public int level;
	/** Number of cells across the defenders' area */
	public int areaColumns = 7;
	/** Number of cells down the defenders' area */
	public int areaRows = 4;
	/** World point the grid is centred on */
	public Vector2 areaCenter = new Vector2(0f, -.4f);
	/** Distance between neighbouring cells */
	public Vector2 cellSize = new Vector2(.6f, .9f);

	/**
	 * Shows count defenders, each on its own random cell, and hides the rest.
	 */
	public void CreateGrid(int count) {
		List<Vector2> cells = new List<Vector2>();
		for (int x = 0; x < this.areaColumns; x++) {
			for (int y = 0; y < this.areaRows; y++) {
				cells.Add(this.areaCenter + new Vector2((x - (this.areaColumns - 1) / 2f) * this.cellSize.x, (y - (this.areaRows - 1) / 2f) * this.cellSize.y));
			}
		}

		for (int i = 0; i < this.transform.childCount; i++) {
			Transform defender = this.transform.GetChild(i);
			if (i < count) {
				int cell = Random.Range(0, cells.Count);
				Vector3 pos = defender.position;
				pos.x = cells[cell].x;
				pos.y = cells[cell].y;
				defender.position = pos;
				cells.RemoveAt(cell);
			}
			defender.gameObject.SetActive(i < count);
		}
	}
}
