/*
 * Keeps this object at an offset from camera1, shifted by the static guiMove, and always facing
 * camera1. While bomb3EndUse is true, it snaps straight to the offset and spins ballE about its z
 * axis.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowCamera : MonoBehaviour
{
	public Transform camera1;

	public float smooth;

	public float distance;

	public bool bomb3EndUse;

	private Vector3 velocity;

	public GameObject ballE;

	[NonSerialized]
	public static int guiMove;

	public FollowCamera()
	{
		smooth = 0.3f;
		distance = 5f;
		velocity = Vector3.zero;
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		// Each guiMove unit moves the offset one unit along +x, -y and +z, so guiMove 1 gives (0,
		// 5, -3) in camera1's local space.
		Vector3 position = camera1.TransformPoint(new Vector3(-1f + guiMove, 6f - guiMove, -4f + guiMove));
		transform.position = Vector3.SmoothDamp(transform.position, position, ref velocity, smooth);
		transform.LookAt(camera1);
		if (bomb3EndUse)
		{
			// Snapping overwrites the smoothed position, and ballE turns 1 degree per physics
			// step.
			transform.position = position;
			if (Time.frameCount % 1 == 0)
			{
				Vector3 spin = ballE.transform.eulerAngles;
				spin.z += 1f;
				ballE.transform.eulerAngles = spin;
				if (ballE.transform.eulerAngles.z == 360f)
				{
					spin = ballE.transform.eulerAngles;
					spin.z = 0;
					ballE.transform.eulerAngles = spin;
				}
			}
		}
	}
}
