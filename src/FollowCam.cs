/*
 * Trails the camera smoothly behind a BoxController object and moves an audio listener to the
 * followed point. Start derives the offset from the camera's scene placement relative to a target
 * one unit above the box's rounded height. Each Update picks a follow point from the box state,
 * then moves position and facing a fixed fraction toward it.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowCam : MonoBehaviour
{
	public GameObject followObject;
	public GameObject listener;
	/// <summary>
	/// Overwritten in Start by the camera's placement in the scene.
	/// </summary>
	private Vector3 offset = new Vector3(-3.5f, 2, -3.5f);
	private float followSoftener = 0.05f;
	private float lookSoftener = 0.005f;
	private Vector3 followPosition;
	private BoxController boxScript;

	public void Start()
	{
		Vector3 startPosition = followObject.transform.position;
		startPosition.y = Mathf.Round(followObject.transform.position.y) + 1;
		offset = transform.position - startPosition;
		transform.forward = (startPosition - transform.position);
		boxScript = followObject.GetComponent(typeof(BoxController)) as BoxController;
	}

	public void Update()
	{
		followPosition = followObject.transform.position;

		// Falling or sleeping uses the raw height, teleporting follows the destination, and
		// otherwise height is rounded to whole units before adding 1.
		if (boxScript.publicState == BoxState.FALLING || boxScript.publicState == BoxState.SLEEP) {
			followPosition.y = followPosition.y + 1;
		} else if (boxScript.publicState == BoxState.TELEPORT) {
				followPosition = boxScript.telePosition;
				followPosition.y = followPosition.y + 1;
			} else {
				followPosition.y = Mathf.Round(followPosition.y) + 1;
			}

		// Closes 5% of the gap each frame, so the catch-up speed depends on frame rate.
		transform.position = transform.position + followSoftener * (followPosition + offset - transform.position);
		transform.forward = transform.forward + lookSoftener * (followPosition - transform.position - transform.forward);
		listener.transform.position = followPosition;
		listener.transform.forward = transform.forward;
	}

	public void UpdateTargetPosition(Vector3 newPos)
	{
		// Replaced again at the start of the next Update.
		followPosition = newPos;
	}
}
