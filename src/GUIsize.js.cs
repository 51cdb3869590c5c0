/*
 * Fits a layout made for a 480 x 320 screen to the real one when the scene starts. Every listed
 * GUITexture has its pixel rectangle scaled on each axis. Several menu objects are shifted by how
 * far the screen's height-to-width ratio differs from 2/3. Start runs once, so the layout matches
 * only the screen size at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIsize : MonoBehaviour
{
	public GUITexture bombEye;

	public GUITexture bombFace;

	public GUITexture bombFire;

	public GUITexture bombRope;

	public GUITexture bombRope2;

	public GUITexture bombRope3;

	public GUITexture bombRope4;

	public GUITexture bombStar1;

	public GUITexture bombStar2;

	public GUITexture bombStar3;

	public GUITexture bombStar4;

	public GUITexture bombStar5;

	public GUITexture logoG;

	public GUITexture nameGUI;

	public GUITexture expGUI;

	public GUITexture lvGUI;

	public GUITexture exLine;

	public GUITexture button1_1;

	public GUITexture button1_2;

	public GUITexture button1_3;

	public GUITexture button1_4;

	public GUITexture button1_5;

	public GUITexture button2_1;

	public GUITexture button2_2;

	public GUITexture button2_3;

	public GUITexture button2_4;

	public GUITexture button2_5;

	public GUITexture playB;

	public GUITexture statsB;

	public GUITexture optionB;

	public GUITexture helpB;

	public GUITexture loadBack;

	public GUITexture pleaseBack;

	public GUITexture arrow;

	public GUITexture green1;

	public GUITexture green2;

	public GUITexture sort1;

	public GUITexture sort2;

	public GUITexture sortBack;

	public GUITexture back_btn2;

	public GUITexture buttonX;

	public GUITexture buttonV;

	public GUITexture figner;

	public GUITexture helpP1;

	public GUITexture star1;

	public GUITexture star2;

	public GUITexture star3;

	public GUITexture star4;

	public GUITexture stop_btn;

	public GUITexture back_btn;

	public GUITexture menu_btn;

	public GUITexture continue_btn;

	public GUITexture vs_btn;

	public GUITexture backGUI;

	public GUITexture backLine;

	public GUITexture soundGUI;

	public GUITexture soundLine;

	public GameObject play;

	public GameObject stats;

	public GameObject help;

	public GameObject option;

	public GameObject backMenu;

	public GameObject stop;

	public GameObject continue2;

	public GameObject back2;

	public GameObject back;

	public virtual void Start()
	{
		// Each call multiplies the inset already stored, so a texture must pass through reSize
		// only once; listing it twice would scale it twice.
		reSize(bombEye);
		reSize(bombFace);
		reSize(bombFire);
		reSize(bombRope);
		reSize(bombRope2);
		reSize(bombRope3);
		reSize(bombRope4);
		reSize(bombStar1);
		reSize(bombStar2);
		reSize(bombStar3);
		reSize(bombStar4);
		reSize(bombStar5);
		reSize(logoG);
		reSize(nameGUI);
		reSize(expGUI);
		reSize(lvGUI);
		reSize(exLine);
		reSize(button1_1);
		reSize(button1_2);
		reSize(button1_3);
		reSize(button1_4);
		reSize(button1_5);
		reSize(button2_1);
		reSize(button2_2);
		reSize(button2_3);
		reSize(button2_4);
		reSize(button2_5);
		reSize(playB);
		reSize(statsB);
		reSize(optionB);
		reSize(helpB);
		reSize(loadBack);
		reSize(star1);
		reSize(star2);
		reSize(star3);
		reSize(star4);
		reSize(back_btn);
		reSize(stop_btn);
		reSize(menu_btn);
		reSize(continue_btn);
		reSize(arrow);
		reSize(pleaseBack);
		reSize(green1);
		reSize(green2);
		reSize(sort1);
		reSize(sort2);
		reSize(sortBack);
		reSize(back_btn2);
		reSize(buttonX);
		reSize(buttonV);
		reSize(figner);
		reSize(helpP1);
		reSize(backGUI);
		reSize(backLine);
		reSize(soundGUI);
		reSize(soundLine);
		// Menu objects move along local z and pause objects along local x; at 480 x 320 the ratio
		// is exactly 2/3, so none of them move.
		rePositionGUI(play);
		rePositionGUI(stats);
		rePositionGUI(help);
		rePositionGUI(option);
		rePositionGUI(backMenu);
		rePosition(stop);
		rePosition(continue2);
		rePosition(back);
		// back2 is shifted the opposite way to rePosition: on a 16:9 landscape screen (ratio
		// 0.5625) it moves 1.46 units toward -x, while stop, continue2 and back move the same
		// distance toward +x.
		Vector3 localPosition = back2.transform.localPosition;
		localPosition.x += (Screen.height * 1f / (Screen.width * 1f) - 2f / 3f) * 14f;
		back2.transform.localPosition = localPosition;
	}

	public virtual void reSize(GUITexture bombGUI)
	{
		// Width and x scale by Screen.width / 480, and height and y by Screen.height / 320: on a
		// 960 x 640 screen, an inset 50 wide at x 20 becomes 100 wide at x 40.
		// pixelInset returns a copy of the Rect, so each edited field is written back through the
		// property before the next read.
		Rect pixelInset = bombGUI.pixelInset;
		pixelInset.width *= Screen.width / 480f;
		bombGUI.pixelInset = pixelInset;
		pixelInset = bombGUI.pixelInset;
		pixelInset.height *= Screen.height / 320f;
		bombGUI.pixelInset = pixelInset;
		pixelInset = bombGUI.pixelInset;
		pixelInset.x *= Screen.width / 480f;
		bombGUI.pixelInset = pixelInset;
		pixelInset = bombGUI.pixelInset;
		pixelInset.y *= Screen.height / 320f;
		bombGUI.pixelInset = pixelInset;
	}

	public virtual void rePositionGUI(GameObject bombObject)
	{
		// On 1280 x 720 the ratio term is (0.5625 - 0.6667) x 12 = -1.25, so subtracting it raises
		// z by 1.25, while a 4:3 screen (ratio 0.75) lowers z by 1.0.
		Vector3 localPosition = bombObject.transform.localPosition;
		localPosition.z -= (Screen.height * 1f / (Screen.width * 1f) - 2f / 3f) * 12f;
		bombObject.transform.localPosition = localPosition;
	}

	public virtual void rePosition(GameObject bombObject)
	{
		// Uses the same ratio term with a factor of 14, subtracted from x: on a 4:3 screen, (0.75
		// - 0.6667) x 14 = 1.17 units toward -x.
		Vector3 localPosition = bombObject.transform.localPosition;
		localPosition.x -= (Screen.height * 1f / (Screen.width * 1f) - 2f / 3f) * 14f;
		bombObject.transform.localPosition = localPosition;
	}
}
