/*
 * Drives the aim pointer: on each physics step it sits 0.5 below camera1, and each frame it turns
 * toward the mouse and stretches with the drag length from the last click. The static ballStatic
 * counts clicks made while GamePlay.playIng is true and cycles through 0, 1 and 2, then back to 0.
 * Only state 1 shows and updates the pointer, and the static DistanceM holds the shot power.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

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

	static FontTFollow()
	{
	}

	public virtual void FixedUpdate()
	{
		Vector3 vector = camera1.TransformPoint(new Vector3(0f, 0f, 0f));
		Vector3 position = transform.position;
		position.x = vector.x;
		transform.position = position;
		Vector3 position2 = transform.position;
		position2.y = vector.y - 0.5f;
		transform.position = position2;
		Vector3 position3 = transform.position;
		position3.z = vector.z;
		transform.position = position3;
	}

	public virtual void Update()
	{
		bool flag = true;
		// Gives the mouse angle clockwise from screen-up around the screen centre, from 0 to 360
		// degrees: 100 px right and 100 px up gives 45, and 100 px right and 100 px down gives -45
		// + 180 = 135. On either centre line no branch matches, so the old value stays.
		if (!(Input.mousePosition.x <= (float)(Screen.width / 2)) && !(Input.mousePosition.y <= (float)(Screen.height / 2)))
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - (float)(Screen.width / 2)) / (Input.mousePosition.y - (float)(Screen.height / 2))) / 0.017453292f);
		}
		if (!(Input.mousePosition.x <= (float)(Screen.width / 2)) && !(Input.mousePosition.y >= (float)(Screen.height / 2)))
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - (float)(Screen.width / 2)) / (Input.mousePosition.y - (float)(Screen.height / 2))) / 0.017453292f + 180f);
		}
		if (!(Input.mousePosition.x >= (float)(Screen.width / 2)) && !(Input.mousePosition.y <= (float)(Screen.height / 2)))
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - (float)(Screen.width / 2)) / (Input.mousePosition.y - (float)(Screen.height / 2))) / 0.017453292f + 360f);
		}
		if (!(Input.mousePosition.x >= (float)(Screen.width / 2)) && !(Input.mousePosition.y >= (float)(Screen.height / 2)))
		{
			mouseDisX = (int)(Mathf.Atan((Input.mousePosition.x - (float)(Screen.width / 2)) / (Input.mousePosition.y - (float)(Screen.height / 2))) / 0.017453292f + 180f);
		}
		if (Input.GetMouseButtonDown(0) && GamePlay.playIng == flag)
		{
			ballStatic++;
			ClickY = (int)Input.mousePosition.y;
			ClickX = (int)Input.mousePosition.x;
		}
		float num = Mathf.Abs(Input.mousePosition.y - (float)ClickY);
		float num2 = Mathf.Abs(Input.mousePosition.x - (float)ClickX);
		// Power is the sum of the square roots of the drag's two sides, so short drags count for
		// more: 100 px straight up gives 10 x 3 = 30 on screens taller than 540 px, and any result
		// over 80 is cut to 80.
		if (Screen.height > 540)
		{
			DistanceM = (int)((Mathf.Sqrt(num) + Mathf.Sqrt(num2)) * 3f);
		}
		else
		{
			DistanceM = (int)((Mathf.Sqrt(num) + Mathf.Sqrt(num2)) * 4f);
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
			int a = 0;
			Color b = renderer.material.color;
			b.a = a;
			renderer.material.color = b;
		}
		if (ballStatic == 1)
		{
			float num3 = 0.6f;
			Color color = renderer.material.color;
			color.a = num3;
			renderer.material.color = color;
			transform.rotation = Quaternion.Euler(0f, 192 + mouseDisX, 0f);
			fontT.transform.localScale = new Vector3(2.5f + (float)DistanceM * 0.01f, 2f, 2.5f + (float)DistanceM * 0.1f);
		}
		if (ballStatic >= 3)
		{
			ballStatic = 0;
		}
	}

	public virtual void Main()
	{
	}
}
