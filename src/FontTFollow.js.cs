/*
 * Drives the aim pointer: on each physics step it sits 0.5 below camera1, and each frame it turns
 * toward the mouse and stretches with the drag length from the last click. The static ballStatic
 * counts clicks made while GamePlay.playIng is true and cycles through 0, 1 and 2, then back to 0.
 * Only state 1 shows and updates the pointer, and the static DistanceM holds the shot power.
 */
using System;
using UnityEngine;

[Serializable]
public class FontTFollow : MonoBehaviour
{
	public Transform camera1;

	public float smooth;

	public float distance;

	public int mouseDisX;

	private float yVelocity;

	private float zVelocity;

	private float xVelocity;

	private Vector3 velocity;

	[NonSerialized]
	public static int ballStatic;

	public GameObject fontT;

	[NonSerialized]
	public static int DistanceM;

	public int ClickY;

	public int ClickX;

	public FontTFollow()
	{
		smooth = 0.3f;
		distance = 5f;
		velocity = Vector3.zero;
	}

	public virtual void FixedUpdate()
	{
		Vector3 target = camera1.TransformPoint(new Vector3(0f, 0f, 0f));
		Vector3 position = transform.position;
		position.x = target.x;
		transform.position = position;
		position = transform.position;
		position.y = target.y - 0.5f;
		transform.position = position;
		position = transform.position;
		position.z = target.z;
		transform.position = position;
	}

	public virtual void Update()
	{
		// Gives the mouse angle clockwise from screen-up around the screen centre, from 0 to 360
		// degrees: 100 px right and 100 px up gives 45, and 100 px right and 100 px down gives -45
		// + 180 = 135. On either centre line no branch matches, so the old value stays.
		if (Input.mousePosition.x > Screen.width / 2 && Input.mousePosition.y > Screen.height / 2)
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - Screen.width / 2) / (Input.mousePosition.y - Screen.height / 2)) / Mathf.Deg2Rad);
		}
		if (Input.mousePosition.x > Screen.width / 2 && Input.mousePosition.y < Screen.height / 2)
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - Screen.width / 2) / (Input.mousePosition.y - Screen.height / 2)) / Mathf.Deg2Rad + 180f);
		}
		if (Input.mousePosition.x < Screen.width / 2 && Input.mousePosition.y > Screen.height / 2)
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - Screen.width / 2) / (Input.mousePosition.y - Screen.height / 2)) / Mathf.Deg2Rad + 360f);
		}
		if (Input.mousePosition.x < Screen.width / 2 && Input.mousePosition.y < Screen.height / 2)
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - Screen.width / 2) / (Input.mousePosition.y - Screen.height / 2)) / Mathf.Deg2Rad + 180f);
		}
		if (Input.GetMouseButtonDown(0) && GamePlay.playIng)
		{
			ballStatic++;
			ClickY = (int)Input.mousePosition.y;
			ClickX = (int)Input.mousePosition.x;
		}
		float dragY = Mathf.Abs(Input.mousePosition.y - ClickY);
		float dragX = Mathf.Abs(Input.mousePosition.x - ClickX);
		// Power is the sum of the square roots of the drag's two sides, so short drags count for
		// more: 100 px straight up gives 10 x 3 = 30 on screens taller than 540 px, and any result
		// over 80 is cut to 80.
		if (Screen.height > 540)
		{
			DistanceM = (int)((Mathf.Sqrt(dragY) + Mathf.Sqrt(dragX)) * 3f);
		}
		else
		{
			DistanceM = (int)((Mathf.Sqrt(dragY) + Mathf.Sqrt(dragX)) * 4f);
		}
		if (DistanceM < 0)
		{
			DistanceM = 0;
		}
		if (DistanceM > 80)
		{
			DistanceM = 80;
		}
		if (ballStatic == 0)
		{
			Color color = renderer.material.color;
			color.a = 0;
			renderer.material.color = color;
		}
		if (ballStatic == 1)
		{
			Color color = renderer.material.color;
			color.a = 0.6f;
			renderer.material.color = color;
			transform.rotation = Quaternion.Euler(0f, 192 + mouseDisX, 0f);
			fontT.transform.localScale = new Vector3(2.5f + DistanceM * 0.01f, 2f, 2.5f + DistanceM * 0.1f);
		}
		if (ballStatic >= 3)
		{
			ballStatic = 0;
		}
	}
}
