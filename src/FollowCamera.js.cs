/*
 * Keeps this object at an offset from camera1, shifted by the static guiMove, and always facing
 * camera1. While bomb3EndUse is true, it snaps straight to the offset and spins ballE about its z
 * axis.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FollowCamera : MonoBehaviour
{
	public Transform camera1;

	public float smooth;

	public float distance;

	private float yVelocity;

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

	static FollowCamera()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		bool flag = true;
		float num = Mathf.SmoothDampAngle(base.transform.eulerAngles.y, camera1.eulerAngles.y, ref yVelocity, smooth);
		// Each guiMove unit moves the offset one unit along +x, -y and +z, so guiMove 1 gives (0,
		// 5, -3) in camera1's local space.
		Vector3 position = camera1.TransformPoint(new Vector3(-1f + (float)guiMove, 6f - (float)guiMove, -4f + (float)guiMove));
		base.transform.position = Vector3.SmoothDamp(base.transform.position, position, ref velocity, smooth);
		base.transform.LookAt(camera1);
		if (bomb3EndUse == flag)
		{
			// Snapping overwrites the smoothed position, and ballE turns 1 degree per physics
			// step.
			base.transform.position = position;
			if (Time.frameCount % 1 == 0)
			{
				float num2 = ballE.transform.eulerAngles.z + 1f;
				Vector3 eulerAngles = ballE.transform.eulerAngles;
				eulerAngles.z = num2;
				ballE.transform.eulerAngles = eulerAngles;
				if (ballE.transform.eulerAngles.z == 360f)
				{
					int num3 = 0;
					Vector3 eulerAngles2 = ballE.transform.eulerAngles;
					eulerAngles2.z = num3;
					ballE.transform.eulerAngles = eulerAngles2;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
