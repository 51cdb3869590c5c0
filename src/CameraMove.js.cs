/*
 * Moves the camera smoothly toward an offset from one of three targets, chosen by the shared
 * static LookP, and keeps it aimed at that target. While the static checkEnd is true, the camera
 * stays where it is.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMove : MonoBehaviour
{
	public Transform target1;

	public Transform target2;

	public Transform target3;

	public Transform targetA;

	public float smooth;

	public float distance;

	private Vector3 velocity;

	public bool pointLight;

	[NonSerialized]
	public static bool checkEnd;

	[NonSerialized]
	public static int LookP;

	public CameraMove()
	{
		smooth = 0.3f;
		distance = 5f;
		velocity = Vector3.zero;
	}

	public virtual void FixedUpdate()
	{
		if (Time.frameCount % 1 == 0)
		{
			// LookP 0, 1 and 2 pick target1, target2 and target3, and any other value keeps the
			// previous target.
			if (LookP == 0)
			{
				targetA = target1;
			}
			if (LookP == 1)
			{
				targetA = target2;
			}
			if (LookP == 2)
			{
				targetA = target3;
			}
			if (!checkEnd)
			{
				Vector3 position = targetA.TransformPoint(new Vector3(-1f, 6f, -4f));
				if (LookP == 0)
				{
					position = targetA.TransformPoint(new Vector3(0f, 0f, -8f));
				}
				// pointLight overrides both offsets with a distant view 40 units up and 40 back in
				// the target's local space.
				if (pointLight)
				{
					position = targetA.TransformPoint(new Vector3(0f, 40f, -40f));
				}
				transform.position = Vector3.SmoothDamp(transform.position, position, ref velocity, smooth);
				transform.LookAt(targetA);
			}
		}
	}
}
