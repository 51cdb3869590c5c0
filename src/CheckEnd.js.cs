/*
 * When an object named "ball" enters this trigger, it saves one more cleared level to PlayerPrefs
 * and points the camera back at its first target.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckEnd : MonoBehaviour
{
	public int levelH;

	public int levelW;

	public virtual void Update()
	{
		levelH = PlayerPrefs.GetInt("LevelH");
		levelW = PlayerPrefs.GetInt("LevelW");
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		if (collision.name == "ball")
		{
			CameraMove.LookP = 0;
			PlayerPrefs.SetInt("LevelH", levelH + 1);
			// Tested on the value read before the save, so levelH 0, 3 and 6 each raise LevelW.
			if (levelH % 3 == 0)
			{
				PlayerPrefs.SetInt("LevelW", levelW + 1);
			}
		}
	}
}
