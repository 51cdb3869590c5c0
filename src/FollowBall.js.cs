/*
 * Drags this object after camera1's world position on each physics step, with Vector3.SmoothDamp
 * taking roughly smooth seconds (0.3 by default) to close the gap.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FollowBall : MonoBehaviour
{
	public Transform camera1;

	public float smooth;

	public float distance;

	private float yVelocity;

	private float zVelocity;

	private float xVelocity;

	private Vector3 velocity;

	public FollowBall()
	{
		smooth = 0.3f;
		distance = 5f;
		velocity = Vector3.zero;
	}

	public virtual void FixedUpdate()
	{
		float num = Mathf.SmoothDampAngle(base.transform.eulerAngles.y, camera1.eulerAngles.y, ref yVelocity, smooth);
		float num2 = Mathf.SmoothDampAngle(base.transform.eulerAngles.z, camera1.eulerAngles.z, ref zVelocity, smooth);
		float num3 = Mathf.SmoothDampAngle(base.transform.eulerAngles.x, camera1.eulerAngles.x, ref xVelocity, smooth);
		// TransformPoint of the zero vector is camera1's own world position, so no offset is
		// applied.
		Vector3 position = camera1.TransformPoint(new Vector3(0f, 0f, 0f));
		base.transform.position = Vector3.SmoothDamp(base.transform.position, position, ref velocity, smooth);
	}

	public virtual void Main()
	{
	}
}
