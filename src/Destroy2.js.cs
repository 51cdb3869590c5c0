/*
 * Plays a pop effect: when starstar or waterF is set, a coroutine widens the object, fades it and
 * destroys it, and starstar also tunes the sound pitch.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Destroy2 : MonoBehaviour
{
	public bool starstar;

	public bool waterF;

	public virtual void Update()
	{
		if (Time.frameCount % 2 == 0)
		{
			if (starstar)
			{
				StartCoroutine_Auto(starstarDisappear());
				if (audio.pitch > 1.8f)
				{
					audio.pitch = 1.8f;
				}
				// Pitch starts at 0.9, rises 0.05 per point and caps at 1.8, so getPointT 4 gives
				// 1.1.
				audio.pitch = Mathf.Min(0.9f + GamePlay.getPointT * 0.05f, 1.8f);
				starstar = false;
			}
			if (waterF)
			{
				StartCoroutine_Auto(starstarDisappear());
				waterF = false;
			}
		}
	}

	public virtual IEnumerator starstarDisappear()
	{
		// Ten steps of 0.1 s each: x and z grow by 4 in all and alpha falls by 1.0, so an opaque
		// object is invisible before it is destroyed.
		for (int i = 0; i < 10; i++)
		{
			transform.localScale = transform.localScale + new Vector3(0.4f, 0f, 0.4f);
			Color fadeColor = renderer.material.color;
			fadeColor.a -= 0.1f;
			renderer.material.color = fadeColor;
			yield return new WaitForSeconds(0.1f);
		}
		Destroy(gameObject);
	}
}
