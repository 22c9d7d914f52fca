using UnityEngine;
using System.Collections.Generic;

/**
 * Base of the players on the pitch (Striker, Goalie). Lays a grid of
 * areaColumns x areaRows cells around areaCenter and can put the
 * character on a random cell of it.
 */
public class Character : MonoBehaviour {
	/** Number of cells across the character's area */
	public int areaColumns = 1;
	/** Number of cells down the character's area */
	public int areaRows = 1;
	/** World point the grid is centred on */
	public Vector2 areaCenter;
	/** Distance between neighbouring cells (x across, y down) */
	public Vector2 cellSize = new Vector2(.4f, .4f);
	/** x of each grid column, left to right */
	public List<float> validXPositions;
	/** y of each grid row, bottom to top */
	public List<float> validYPositions;

	/**
	 * Builds the grid; subclasses set the area fields first, then call this.
	 */
	protected virtual void Awake() {
		this.validXPositions = new List<float>();
		for (int i = 0; i < this.areaColumns; i++) {
			this.validXPositions.Add(this.areaCenter.x + (i - (this.areaColumns - 1) / 2f) * this.cellSize.x);
		}
		this.validYPositions = new List<float>();
		for (int i = 0; i < this.areaRows; i++) {
			this.validYPositions.Add(this.areaCenter.y + (i - (this.areaRows - 1) / 2f) * this.cellSize.y);
		}
	}

	/**
	 * Puts the character on a random cell of its grid, keeping its z.
	 */
	public virtual void Position() {
		Vector3 pos = this.transform.position;
		pos.x = this.validXPositions[Random.Range(0, this.validXPositions.Count)];
		pos.y = this.validYPositions[Random.Range(0, this.validYPositions.Count)];
		this.transform.position = pos;
	}
}
