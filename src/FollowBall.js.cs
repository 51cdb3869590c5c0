/*
 * Drags this object after camera1's world position on each physics step, with Vector3.SmoothDamp
 * taking roughly smooth seconds (0.3 by default) to close the gap.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowBall : MonoBehaviour
{
	public Transform camera1;

	public float smooth;

	public float distance;

	private Vector3 velocity;

	public FollowBall()
	{
		smooth = 0.3f;
		distance = 5f;
		velocity = Vector3.zero;
	}

	public virtual void FixedUpdate()
	{
		// TransformPoint of the zero vector is camera1's own world position, so no offset is
		// applied.
		Vector3 position = camera1.TransformPoint(new Vector3(0f, 0f, 0f));
		transform.position = Vector3.SmoothDamp(transform.position, position, ref velocity, smooth);
	}
}
