using UnityEngine;

/**
 * Sits on the main camera. While zoom is on it closes in on the ball
 * (the slow-motion last kick); otherwise it eases back to its own view.
 */
public class CameraZoom : MonoBehaviour {
	/** Whether to close in on the ball */
	public bool zoom;
	/** The ball to close in on */
	public Transform ball;
	/** Orthographic size when fully zoomed in */
	public float zoomSize = 3f;
	/** How quickly the camera eases in and out */
	public float speed = 5f;

	private Camera cam;
	private float startSize;
	private Vector3 startPosition;

	void Awake() {
		this.cam = this.GetComponent<Camera>();
		this.startSize = this.cam.orthographicSize;
		this.startPosition = this.transform.position;
	}

	void Update() {
		float targetSize = this.startSize;
		Vector3 targetPosition = this.startPosition;
		if (this.zoom) {
			targetSize = this.zoomSize;
			targetPosition.x = this.ball.position.x;
			targetPosition.y = this.ball.position.y;
		}
		this.cam.orthographicSize = Mathf.Lerp(this.cam.orthographicSize, targetSize, this.speed * Time.deltaTime);
		this.transform.position = Vector3.Lerp(this.transform.position, targetPosition, this.speed * Time.deltaTime);
	}
}
