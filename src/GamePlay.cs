/*
 * Runs the menu, play session and end screen of a Unity maze game from one component. Start loads
 * saved progress and settings from PlayerPrefs, fills the high-score table and spawns the maze.
 * Update then reads taps through raycasts on named colliders, formats the score, and starts a
 * level whenever doneV equals gameLevel. A fuse counter, countRopeLong, is burned down in
 * FixedUpdate and refilled by collected points; when it reaches zero, gameOverEffect records the
 * score and turns it into experience, which EndCountScore converts into levels and spendable
 * points. OnGUI draws transparent buttons over the stat panel and the volume sliders, all scaled
 * from a 480 by 320 layout.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GamePlay : MonoBehaviour
{
	public GameObject play;
	public GameObject stats;
	public GameObject help;
	public GameObject option;
	public GameObject stop;
	public GameObject back;
	public GameObject numePos;
	public GameObject ball;
	public GameObject maze;
	public GUIText scoreS;
	public GUIText scoreIncrease;
	public GameObject star;
	public GameObject powerball;
	/// <summary>
	/// When this is true and doneV is 1, Update spawns the first level's pickups once and then
	/// clears it. The back buttons set it true again for the next run.
	/// </summary>
	public bool createP;
	public Texture starGUI;
	public Texture starNo;
	public GUITexture[] star0;
	public GameObject bombGUI;
	public GameObject AstartGUI;
	public GameObject bomb2;
	public GUIText namePlayer;
	/// <summary>
	/// Holds the on-screen keyboard text. Update cuts it to 13 characters and saves it to
	/// "nameSave" on every frame while a keyboard is open.
	/// </summary>
	public string inputName = string.Empty;
	public GUITexture loadBack;
	public GameObject bridgeAll;
	public Material wall;
	public Material floor;
	public GameObject mainCamera;
	public GameObject exp;
	public GameObject EndGUI;
	public GUIText EndScore;
	/// <summary>
	/// Set at the start of gameOverEffect and cleared at its end. While it is set, Update does not
	/// start the effect again during the 3-second wait with the fuse still at zero.
	/// </summary>
	public bool gameOver;
	public GameObject startPoint;
	public GameObject bridge2;
	public GameObject fontT;
	public GameObject loading_txt;
	public GameObject stopGUI;
	public GameObject continue2;
	public GameObject back2;
	public GameObject bomb3End;
	public GameObject BombPacticle;
	public GameObject EndDoor;
	public GameObject buttonUse;
	public GameObject point;
	public GameObject helpGUI;
	public GameObject back_btn2;
	public GameObject backMenu;
	public GUITexture figner;
	/// <summary>
	/// helpDisplay clears this while its animation runs and sets it again at the end, so
	/// FixedUpdate restarts the loop only once per cycle while helpGUI is active.
	/// </summary>
	public bool helpStart;
	public GameObject optionGUIT;

	[System.NonSerialized]
	public static int gameLevel = 1;

	[System.NonSerialized]
	public static int height = 6;

	[System.NonSerialized]
	public static int width = 5;

	[System.NonSerialized]
	public static int levelW = 5;

	[System.NonSerialized]
	public static int levelH = 6;

	/// <summary>
	/// Saved as "Player Level". It grows in EndCountScore up to 99 and sets expTarget through level
	/// * level * 100 + level * 20.
	/// </summary>
	[System.NonSerialized]
	public static int playerLevel = 1;

	/// <summary>
	/// Fuse ticks left. Play starts it at 780 + lifespan * 2, countRopeUp lowers it by 1,
	/// countRopeDown and countRopeDown1 raise it, and zero ends the run.
	/// </summary>
	[System.NonSerialized]
	public static int countRopeLong;

	/// <summary>
	/// Moves with the rope: +5 per fuse tick burned and -5 per tick restored. A full burn adds 5 *
	/// 980 = 4900, the value that is set when the fuse runs out.
	/// </summary>
	[System.NonSerialized]
	public static int particleFire;

	/// <summary>
	/// Shows the stat-allocation buttons in OnGUI. It is cleared whenever no points are left to
	/// spend or another panel opens.
	/// </summary>
	public bool showGUI = true;

	/// <summary>
	/// Shows the two volume sliders in OnGUI. Set by the option button and cleared by backMenu.
	/// </summary>
	public bool optionGUI;

	[System.NonSerialized]
	public static int speed;

	public int stamina;

	public int reaction;

	public int lifespan;

	public int lucky;

	public int roundSort;

	/// <summary>
	/// Points allocated to speed but not yet confirmed. The confirm button adds each tem_ value to
	/// its stat and zeroes it, and the reset button zeroes it without applying it.
	/// </summary>
	public int tem_speed;

	public int tem_stamina;

	public int tem_reaction;

	public int tem_lifespan;

	public int tem_lucky;

	public GUIText RoundSortTxt;

	/// <summary>
	/// Experience toward the next level, saved as "Player Exp". EndCountScore fills it from
	/// scoreCount.
	/// </summary>
	public int expValue;

	/// <summary>
	/// The default of 120 matches the level formula at level 1: 1 * 1 * 100 + 1 * 20.
	/// </summary>
	public int expTarget = 120;

	[System.NonSerialized]
	public static int scoreCount;

	public GUIText exNum;

	public GUIText lvNum;

	public GUITexture exLine;

	public GUIText mazeLevel;

	public GUIText scoreSort;

	public GUIText scoreList;

	public GUIText scoreMaze;

	public GUIText scoreNum;

	/// <summary>
	/// Unspent stat points, saved as "Point Value". Each plus button spends one, each minus button
	/// refunds one, and each new player level adds 5.
	/// </summary>
	public int pointValue;

	public GUIText pointNum;

	public GUIText speedShow;

	public GUIText speedAdd;

	public GUITexture playB;

	public GameObject CheckMission;

	public GameObject CheckMEndFix;

	/// <summary>
	/// Non-null only after the name collider was tapped. Update then mirrors its text into the
	/// player name on every frame.
	/// </summary>
	private iPhoneKeyboard keyboard;

	public Texture[] walltexture;

	public Texture[] floortexture;

	public AudioClip buttonAudio;

	/// <summary>
	/// Camera music volume, kept in 0 to 0.5 by its slider and saved as "Player scrollVol" on
	/// backMenu.
	/// </summary>
	private float scrollVol = 0.5f;

	/// <summary>
	/// Global AudioListener volume, saved as "Player scrollVol2". Its slider range is 0 to 1 at 480
	/// pixels wide and 0 to 0.5 otherwise.
	/// </summary>
	private float scrollVol2 = 1f;

	public GUITexture backLine;

	public GUITexture soundLine;

	public GameObject sortGUI;

	public GameObject statsScore;

	public GameObject logoG;

	public GameObject buttonDetect;

	/// <summary>
	/// Five rope images. The first four are stacked 49.5 units apart and the fifth is placed on its
	/// own, and every fuse change moves all five by 0.2 scaled units per tick.
	/// </summary>
	public GUITexture[] bombRope;

	[System.NonSerialized]
	public static int scoreBasic = 5;

	[System.NonSerialized]
	public static int scoreM;

	[System.NonSerialized]
	public static int getpoint;

	[System.NonSerialized]
	public static int getPointT;

	[System.NonSerialized]
	public static int countDisplayScore;

	[System.NonSerialized]
	public static int starNum;

	[System.NonSerialized]
	public static bool playIng;

	[System.NonSerialized]
	public static bool playIngTrue;

	[System.NonSerialized]
	public static bool nextStage;

	[System.NonSerialized]
	public static bool stopChecking;

	[System.NonSerialized]
	public static int doneV;

	[System.NonSerialized]
	public static bool clearAllDone;

	[System.NonSerialized]
	public static bool stopCountUp;

	/// <summary>
	/// Sorted scores as fixed arrays for saving. statsName and statsMaze hold the entry at the same
	/// index.
	/// </summary>
	public int[] stats1;

	public string[] statsName;

	public int[] statsMaze;

	/// <summary>
	/// Growable copies of the three stat arrays. gameOverEffect pushes the new entry here before
	/// SortStats rebuilds the arrays from them.
	/// </summary>
	public Array statsList = new Array();

	public Array statsNameList = new Array();

	public Array statsMazeList = new Array();

	public GameObject gameLevel_txt;

	/// <summary>
	/// Draws invisible buttons over art placed for a 480 by 320 screen, scaling each rectangle by
	/// Screen.width / 480 and Screen.height / 320. For example, at 960 by 640 the confirm button
	/// sits at x 634, y 216.
	/// </summary>
	public virtual void OnGUI()
	{
		if (showGUI == true)
		{
			// Setting the background alpha to 0 makes each button invisible while it still takes
			// clicks.
			UnityEngine.Color buttonColor = GUI.backgroundColor;
			buttonColor.a = 0f;
			GUI.backgroundColor = buttonColor;
			// Confirm button. It adds the pending allocations to the stats, zeroes them, and saves
			// all five stats and the remaining points.
			if (GUI.Button(new Rect(317 * (Screen.width / 480f), 108 * (Screen.height / 320f), 20 * (Screen.width / 480f), 20 * (Screen.height / 320f)), string.Empty))
			{
				speed += tem_speed;
				stamina += tem_stamina;
				reaction += tem_reaction;
				lifespan += tem_lifespan;
				lucky += tem_lucky;
				tem_speed = 0;
				tem_stamina = 0;
				tem_reaction = 0;
				tem_lifespan = 0;
				tem_lucky = 0;
				PlayerPrefs.SetInt("Player speed", speed);
				PlayerPrefs.SetInt("Player stamina", stamina);
				PlayerPrefs.SetInt("Player reaction", reaction);
				PlayerPrefs.SetInt("Player lifespan", lifespan);
				PlayerPrefs.SetInt("Player lucky", lucky);
				PlayerPrefs.SetInt("Point Value", pointValue);
				// With no points left, the allocation controls are hidden and the stat column
				// moves to x 0.52 to fill the gap.
				if (pointValue == 0)
				{
					showGUI = false;
					buttonUse.SetActiveRecursively(false);
					speedAdd.active = false;
					UnityEngine.Vector3 speedShowPos = speedShow.transform.localPosition;
					speedShowPos.x = 0.52f;
					speedShow.transform.localPosition = speedShowPos;
				}
				// Formats each value with two digits, so 7 becomes "07".
				speedShow.text = speed.ToString("00") + "\n" + stamina.ToString("00") + "\n" + reaction.ToString("00") + "\n" + lifespan.ToString("00") + "\n" + lucky.ToString("00");
				// The "+00" format always prints a sign, so 3 becomes "+03".
				speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
			}
			// Reset button. It drops unconfirmed allocations and reloads pointValue from
			// PlayerPrefs, which holds the count saved at the last confirm or level-up.
			if (GUI.Button(new Rect(339 * (Screen.width / 480f), 108 * (Screen.height / 320f), 20 * (Screen.width / 480f), 20 * (Screen.height / 320f)), string.Empty))
			{
				if (tem_speed > 0 || tem_stamina > 0 || tem_reaction > 0 || tem_lifespan > 0 || tem_lucky > 0)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_speed = 0;
					tem_stamina = 0;
					tem_reaction = 0;
					tem_lifespan = 0;
					tem_lucky = 0;
					pointValue = PlayerPrefs.GetInt("Point Value");
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			// The minus buttons at x 231 refund one pending point per tap. Rows at y 137, 170,
			// 202, 234 and 266 are speed, stamina, reaction, lifespan and lucky.
			if (GUI.Button(new Rect(231 * (Screen.width / 480f), 137 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (tem_speed > 0)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_speed--;
					pointValue++;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(231 * (Screen.width / 480f), 170 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (tem_stamina > 0)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_stamina--;
					pointValue++;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(231 * (Screen.width / 480f), 202 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (tem_reaction > 0)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_reaction--;
					pointValue++;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(231 * (Screen.width / 480f), 234 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (tem_lifespan > 0)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_lifespan--;
					pointValue++;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(231 * (Screen.width / 480f), 266 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (tem_lucky > 0)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_lucky--;
					pointValue++;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			// The plus buttons at x 285 spend a point only if one is left and the stat plus its
			// pending amount is still below 99, so a stat can reach 99 at most.
			if (GUI.Button(new Rect(285 * (Screen.width / 480f), 137 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (pointValue > 0 && speed + tem_speed < 99)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_speed++;
					pointValue--;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(285 * (Screen.width / 480f), 170 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (pointValue > 0 && stamina + tem_stamina < 99)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_stamina++;
					pointValue--;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(285 * (Screen.width / 480f), 202 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (pointValue > 0 && reaction + tem_reaction < 99)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_reaction++;
					pointValue--;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(285 * (Screen.width / 480f), 234 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (pointValue > 0 && lifespan + tem_lifespan < 99)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_lifespan++;
					pointValue--;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
			if (GUI.Button(new Rect(285 * (Screen.width / 480f), 266 * (Screen.height / 320f), 18 * (Screen.width / 480f), 18 * (Screen.height / 320f)), string.Empty))
			{
				if (pointValue > 0 && lucky + tem_lucky < 99)
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					tem_lucky++;
					pointValue--;
					speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
					pointNum.text = pointValue.ToString("00");
				}
			}
		}
		if (optionGUI == true)
		{
			UnityEngine.Color sliderColor = GUI.backgroundColor;
			sliderColor.a = 0f;
			GUI.backgroundColor = sliderColor;
			// Music slider. Its value goes straight to the main camera's audio source.
			scrollVol = GUI.HorizontalSlider(new Rect(150 * (Screen.width / 480f), 155 * (Screen.height / 320f), 200 * (Screen.width / 480f), 40 * (Screen.height / 320f)), scrollVol, 0.0f, 0.5f);
			mainCamera.audio.volume = scrollVol;
			// At exactly 480 pixels wide the effects slider covers 0 to 1; otherwise it covers 0
			// to 0.5. The bar width is divided by the same maximum, so a full slider always gives
			// 6 + 192.2 * scale.
			if (Screen.width == 480)
			{
				scrollVol2 = GUI.HorizontalSlider(new Rect(150 * (Screen.width / 480f), 225 * (Screen.height / 320f), 200 * (Screen.width / 480f), 40 * (Screen.height / 320f)), scrollVol2, 0.0f, 1f);
				UnityEngine.Rect soundInset = soundLine.pixelInset;
				soundInset.width = 6 + 192.2f * (Screen.width / 480f) * scrollVol2 / 1f;
				soundLine.pixelInset = soundInset;
			}
			else
			{
				UnityEngine.Rect soundInset = soundLine.pixelInset;
				// This branch sizes the bar from the value of the previous frame, before the
				// slider is read.
				soundInset.width = 6 + 192.2f * (Screen.width / 480f) * scrollVol2 / 0.5f;
				soundLine.pixelInset = soundInset;
				scrollVol2 = GUI.HorizontalSlider(new Rect(150 * (Screen.width / 480f), 225 * (Screen.height / 320f), 200 * (Screen.width / 480f), 40 * (Screen.height / 320f)), scrollVol2, 0.0f, 0.5f);
			}
			AudioListener.volume = scrollVol2;
			UnityEngine.Rect backInset = backLine.pixelInset;
			// Music bar width: scrollVol 0.25 at 480 wide gives 6 + 192.2 * 0.5 = 102.1.
			backInset.width = 6 + 192.2f * (Screen.width / 480f) * scrollVol / 0.5f;
			backLine.pixelInset = backInset;
		}
	}

	/// <summary>
	/// Creates default PlayerPrefs keys, then loads the high scores, name, level, experience,
	/// points, stats and volumes into fields and labels before spawning the maze.
	/// </summary>
	public virtual void Start()
	{
		// -1 is the never-sleep timeout, so the screen stays on during play.
		Screen.sleepTimeout = -1;
		// Each session starts with a saved score of 0, because Update reads the score back from
		// this key every frame.
		PlayerPrefs.SetInt("Player Score", 0);
		for (int i = 0; i < 5; i++)
		{
			star0[i].texture = starNo;
		}
		if (!PlayerPrefs.HasKey("nameSave"))
		{
			PlayerPrefs.SetString("nameSave", "---Name---");
		}
		if (!PlayerPrefs.HasKey("Player Level"))
		{
			PlayerPrefs.SetInt("Player Level", 1);
		}
		if (!PlayerPrefs.HasKey("Player Exp"))
		{
			PlayerPrefs.SetInt("Player Exp", 0);
		}
		if (!PlayerPrefs.HasKey("Point Value"))
		{
			PlayerPrefs.SetInt("Point Value", 0);
		}
		if (!PlayerPrefs.HasKey("Player scrollVol"))
		{
			PlayerPrefs.SetFloat("Player scrollVol", 0.5f);
		}
		if (!PlayerPrefs.HasKey("Player scrollVol2"))
		{
			// The default effects volume is half of its slider range: 0.5 of 1 at 480 wide, or
			// 0.25 of 0.5 otherwise.
			if (Screen.width == 480)
			{
				PlayerPrefs.SetFloat("Player scrollVol2", 0.5f);
			}
			else
			{
				PlayerPrefs.SetFloat("Player scrollVol2", 0.25f);
			}
		}
		scrollVol = PlayerPrefs.GetFloat("Player scrollVol");
		scrollVol2 = PlayerPrefs.GetFloat("Player scrollVol2");
		stats1 = PlayerPrefsX.GetIntArray("Stats List");
		statsName = PlayerPrefsX.GetStringArray("Stats Name List");
		statsMaze = PlayerPrefsX.GetIntArray("Stats Maze List");
		// Copies the saved arrays into the growable lists that SortStats and gameOverEffect work
		// on. The three arrays are read by the same index.
		for (int i = 0; i < stats1.Length; i++)
		{
			statsList[i] = stats1[i];
			statsNameList[i] = statsName[i];
			statsMazeList[i] = statsMaze[i];
		}
		SortStats();
		namePlayer.text = PlayerPrefs.GetString("nameSave");
		playerLevel = PlayerPrefs.GetInt("Player Level");
		expValue = PlayerPrefs.GetInt("Player Exp");
		pointValue = PlayerPrefs.GetInt("Point Value");
		speed = PlayerPrefs.GetInt("Player speed");
		stamina = PlayerPrefs.GetInt("Player stamina");
		reaction = PlayerPrefs.GetInt("Player reaction");
		lifespan = PlayerPrefs.GetInt("Player lifespan");
		lucky = PlayerPrefs.GetInt("Player lucky");
		mainCamera.audio.volume = scrollVol;
		AudioListener.volume = scrollVol2;
		// A player with no unspent points sees the stats without the allocation controls.
		if (pointValue == 0)
		{
			showGUI = false;
			buttonUse.SetActiveRecursively(false);
			speedAdd.active = false;
			point.active = false;
			pointNum.active = false;
			UnityEngine.Vector3 speedShowPos = speedShow.transform.localPosition;
			speedShowPos.x = 0.52f;
			speedShow.transform.localPosition = speedShowPos;
		}
		lvNum.text = playerLevel.ToString("00");
		pointNum.text = pointValue.ToString("00");
		speedShow.text = speed.ToString("00") + "\n" + stamina.ToString("00") + "\n" + reaction.ToString("00") + "\n" + lifespan.ToString("00") + "\n" + lucky.ToString("00");
		speedAdd.text = "(" + tem_speed.ToString("+00") + ")" + "\n" + "(" + tem_stamina.ToString("+00") + ")" + "\n" + "(" + tem_reaction.ToString("+00") + ")" + "\n" + "(" + tem_lifespan.ToString("+00") + ")" + "\n" + "(" + tem_lucky.ToString("+00") + ")";
		// Level 1 needs 120 experience and level 2 needs 2 * 2 * 100 + 40 = 440.
		expTarget = playerLevel * playerLevel * 100 + playerLevel * 20;
		exNum.text = expValue + "/" + expTarget;
		UnityEngine.Rect expInset = exLine.guiTexture.pixelInset;
		// The bar is 154 units wide when full: 60 of 120 experience gives 77.
		expInset.width = 154f * (expValue * 1f / expTarget * 1f);
		exLine.guiTexture.pixelInset = expInset;
		UnityEngine.Vector3 bombGUIPos = bombGUI.transform.localPosition;
		bombGUIPos.x = 10f;
		bombGUI.transform.localPosition = bombGUIPos;
		stop.SetActiveRecursively(false);
		doneV = 0;
		wall.mainTexture = walltexture[0];
		floor.mainTexture = floortexture[0];
		// The first maze is spawned once at the origin, using the default textures set just above.
		UnityEngine.Object.Instantiate(maze, new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity);
	}

	/// <summary>
	/// Runs the time-based parts on fixed steps: the fuse burns one tick every second frame, the
	/// score popup counts down, experience is counted in, the help animation loops, and the stamina
	/// refill is applied.
	/// </summary>
	public virtual void FixedUpdate()
	{
		// The burn needs a fuse left, an active run, and startGame2 to have cleared stopCountUp.
		if (UnityEngine.Time.frameCount % 2 == 0 && countRopeLong > 0 && playIngTrue == true && !stopCountUp)
		{
			countRopeUp();
		}
		if (countDisplayScore > 0)
		{
			if (UnityEngine.Time.frameCount % 2 == 0)
			{
				countDisplayScore--;
			}
		}
		if (UnityEngine.Time.frameCount % 1 == 0)
		{
			if (scoreCount > 0)
			{
				// A new EndCountScore starts on each step while scoreCount is positive, and each
				// one moves 1 or 10 points into experience right away.
				StartCoroutine_Auto(EndCountScore());
			}
			if (CameraMove.LookP == 0)
			{
				stop.SetActiveRecursively(false);
			}
		}
		if (helpStart == true && helpGUI.active == true)
		{
			StartCoroutine_Auto(helpDisplay());
		}
		// With stamina 20, one tick comes back every 85 frames. Higher stamina shortens that
		// interval.
		if (UnityEngine.Time.frameCount % (105 - stamina) == 0 && countRopeLong > 0 && playIngTrue == true)
		{
			StartCoroutine_Auto(countRopeDown1());
		}
	}

	/// <summary>
	/// Handles per-frame input and state: scrolling the score list, watching for the fuse running
	/// out, formatting the score, draining collected points, saving the name, updating stars and
	/// starting levels. It then maps each tap to a menu or pause action by the name of the hit
	/// collider.
	/// </summary>
	public virtual void Update()
	{
		if (UnityEngine.Time.frameCount % 1 == 0)
		{
			if (statsScore.active == true)
			{
				foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
				{
					// The list scrolls only when it has more than 7 entries, at half of the touch
					// delta times 0.01.
					if (touch.phase == UnityEngine.TouchPhase.Moved && stats1.Length > 7)
					{
						UnityEngine.Vector3 scrollPos = statsScore.transform.localPosition;
						scrollPos.y = statsScore.transform.localPosition.y + touch.deltaPosition.y * 0.01f * 0.5f;
						statsScore.transform.localPosition = scrollPos;
					}
					if (statsScore.transform.localPosition.y < 0)
					{
						UnityEngine.Vector3 scrollPos = statsScore.transform.localPosition;
						scrollPos.y = 0f;
						statsScore.transform.localPosition = scrollPos;
					}
					// The upper clamp is (entries - 7) * 0.0814, so 10 entries can scroll up to
					// 0.2442.
					if (stats1.Length > 7 && statsScore.transform.localPosition.y + touch.deltaPosition.y * 0.01f > (stats1.Length - 7) * 0.0814f)
					{
						UnityEngine.Vector3 scrollPos = statsScore.transform.localPosition;
						scrollPos.y = (stats1.Length - 7) * 0.0814f;
						statsScore.transform.localPosition = scrollPos;
					}
				}
			}
			if (starNum == 5)
			{
				EndDoor.active = false;
				UnityEngine.Vector3 missionPos = CheckMission.transform.localPosition;
				missionPos.y = 14f;
				CheckMission.transform.localPosition = missionPos;
			}
			// An empty fuse during an active run plays the game-over sequence. The gameOver flag
			// stops it from starting twice during its wait.
			if (countRopeLong == 0)
			{
				if (playIng == true && playIngTrue == true && !gameOver)
				{
					UnityEngine.iPhoneUtils.Vibrate();
					bombGUI.SetActiveRecursively(false);
					stop.SetActiveRecursively(false);
					mainCamera.audio.Stop();
					StartCoroutine_Auto(gameOverEffect());
				}
				// These are where the first four ropes end after a full burn of 980 ticks at 0.2
				// each, counted from countRope's starting offsets: 87.5 + 196 = 283.5.
				for (int i = 0; i < 4; i++)
				{
					UnityEngine.Rect ropeInset = bombRope[i].pixelInset;
					ropeInset.y = (283.5f - 49.5f * i) * (Screen.height / 320f);
					bombRope[i].pixelInset = ropeInset;
				}
				UnityEngine.Rect lastRopeInset = bombRope[4].pixelInset;
				lastRopeInset.y = 121.16f * (Screen.height / 320f);
				bombRope[4].pixelInset = lastRopeInset;
				particleFire = 4900;
			}
			// countRopeDown runs up to its first yield straight away, so the collected points in
			// getpoint become fuse ticks before GetPoint lowers getpoint below.
			StartCoroutine_Auto(countRopeDown());
			// The score is read back from PlayerPrefs every frame, and GetPoint writes the
			// increase there.
			scoreM = PlayerPrefs.GetInt("Player Score");
			if (scoreM < 1000)
			{
				scoreS.text = scoreM.ToString();
			}
			// Adds a thousands comma and pads the remainder to three digits: 12005 becomes
			// "12,005" and 12050 becomes "12,050". Scores of a million or more are shown without
			// commas.
			if (scoreM >= 1000)
			{
				if (scoreM < 1000000)
				{
					if (scoreM % 1000 < 10)
					{
						scoreS.text = (scoreM / 1000).ToString() + "," + "0" + "0" + (scoreM % 1000).ToString();
					}
					if (scoreM % 1000 >= 10 && scoreM % 1000 < 100)
					{
						scoreS.text = (scoreM / 1000).ToString() + "," + "0" + (scoreM % 1000).ToString();
					}
					if (scoreM % 1000 >= 100)
					{
						scoreS.text = (scoreM / 1000).ToString() + "," + (scoreM % 1000).ToString();
					}
				}
			}
			if (scoreM >= 1000000)
			{
				scoreS.text = scoreM.ToString();
			}
			if (getpoint > 0)
			{
				GetPoint();
				// With getPointT 3 this shows 5 + 5 * 2 * 3 * 0.7 = 26.
				scoreIncrease.text = "+" + (scoreBasic + scoreBasic * (getPointT - 1) * getPointT * 0.7f);
			}
			if (keyboard != null)
			{
				// Names are limited to 13 characters, and the result is saved on every frame.
				if (keyboard.text.Length > 13)
				{
					keyboard.text = keyboard.text.Substring(0, 13);
				}
				inputName = keyboard.text;
				namePlayer.text = inputName;
				PlayerPrefs.SetString("nameSave", inputName);
			}
			if (scoreIncrease.text != " " && countDisplayScore == 0)
			{
				scoreIncrease.text = " ";
				getPointT = 0;
			}
			// Only the star for the current count is filled here. Earlier stars stay filled from
			// their own frames until starNum drops back to 0.
			if (starNum > 0)
			{
				star0[starNum - 1].texture = starGUI;
			}
			if (starNum == 0)
			{
				star0[1].texture = starNo;
				star0[2].texture = starNo;
				star0[3].texture = starNo;
				star0[4].texture = starNo;
				star0[0].texture = starNo;
			}
			// Spawns the first level's pickups once; later levels spawn them in the level-start
			// branch below.
			if (doneV == 1 && createP == true)
			{
				CreatePoint();
				createP = false;
			}
			if (gameLevel == doneV)
			{
				if (nextStage == true)
				{
					playIng = false;
					nextStage = false;
					clearAllDone = false;
					starNum = 0;
				}
			}
			// Starts a level that is built but not running. startGame2 sets playIng, so this runs
			// once per level.
			if (doneV == gameLevel && !playIng && playIngTrue == true)
			{
				ball.transform.localPosition = new UnityEngine.Vector3(0f, 9.4f, -10f);
				stopChecking = false;
				// Places the bridge group at the far end of the maze, (height - 12) tiles along z.
				bridgeAll.transform.localPosition = new UnityEngine.Vector3(0f, 0f, (height - 12) * testT.tileSize);

				if (doneV > 1)
				{
					// Random.Range with whole numbers excludes its maximum, so levels after the
					// first pick wall textures 1 to 7 and floor textures 0 to 4, leaving wall
					// texture 0 for level 1.
					wall.mainTexture = walltexture[UnityEngine.Random.Range(1, 8)];
					floor.mainTexture = floortexture[UnityEngine.Random.Range(0, 5)];
					CreatePoint();
				}
				EndDoor.active = true;
				UnityEngine.Vector3 missionPos = CheckMission.transform.localPosition;
				missionPos.y = 6f;
				CheckMission.transform.localPosition = missionPos;
				StartCoroutine_Auto(startGame2());
			}
		}
		// Casts a ray from the main camera at the tap and acts on the name of the collider it
		// hits.
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if (UnityEngine.Physics.Raycast(ray, out hit))
			{
				if (hit.collider.name == "play")
				{
					// Ignored while a run is already in progress.
					if (!playIngTrue)
					{
						loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
						UnityEngine.GameObject.Find("admobCall").GetComponent("AdmobPluginCall").SendMessage("ShowP");
						force.startDir = UnityEngine.Input.acceleration.x * 100;
						// lifespan 10 gives a fuse of 800 ticks.
						countRopeLong = 780 + lifespan * 2;
						playIngTrue = true;
						showGUI = false;
						UnityEngine.Vector3 bombGUIPos = bombGUI.transform.localPosition;
						bombGUIPos.x = 0f;
						bombGUI.transform.localPosition = bombGUIPos;
						bombGUI.SetActiveRecursively(true);
						// The camera view switches and the pause button appears at once only if
						// the level is already built.
						if (doneV == gameLevel)
						{
							CameraMove.LookP = 2;
							stop.SetActiveRecursively(true);
						}
						AstartGUI.SetActiveRecursively(false);
						bomb2.SetActiveRecursively(false);
						mainCamera.audio.mute = true;
						StartCoroutine_Auto(startGame());
						ball.transform.localPosition = new UnityEngine.Vector3(0f, 9.4f, -10f);
						// If a level is already running, the music is restarted at once; otherwise
						// audioON does it after startGame2.
						if (playIng == true)
						{
							mainCamera.audio.mute = false;
							mainCamera.audio.Stop();
							mainCamera.audio.Play();
						}
					}
				}
				if (hit.collider.name == "namePos")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					keyboard = iPhoneKeyboard.Open(inputName, UnityEngine.iPhoneKeyboardType.Default);
				}
				// back2 is the pause menu's exit. It ends the run first and then shares the full
				// reset below with the end-screen back button.
				if (hit.collider.name == "back2")
				{
					playIngTrue = false;
					playIng = false;
				}
				// Returns to the menu from a run or the end screen: it clears the score and stars,
				// restores time, UI, camera and textures, sets gameLevel to 1 and doneV to 0, and
				// sets createP and nextStage so the first level is rebuilt.
				if (hit.collider.name == "back" || hit.collider.name == "back2")
				{
					UnityEngine.Vector3 bridgePos = bridgeAll.transform.localPosition;
					bridgePos.z = 0f;
					bridgeAll.transform.localPosition = bridgePos;
					showGUI = true;
					PlayerPrefs.SetInt("Player Score", 0);
					starNum = 0;
					UnityEngine.Time.timeScale = 1f;
					bomb3End.SetActiveRecursively(false);
					continue2.active = false;
					back2.active = false;
					stopGUI.SetActiveRecursively(false);
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					AstartGUI.SetActiveRecursively(true);
					bomb2.SetActiveRecursively(true);
					EndGUI.SetActiveRecursively(false);
					UnityEngine.Color fadeColor = loadBack.color;
					fadeColor.a = 0f;
					loadBack.color = fadeColor;
					UnityEngine.Vector3 loadBackPos = loadBack.transform.localPosition;
					loadBackPos.z = 10f;
					loadBack.transform.localPosition = loadBackPos;
					UnityEngine.Vector3 expPos = exp.transform.localPosition;
					expPos.x = 0f;
					exp.transform.localPosition = expPos;
					UnityEngine.Vector3 namePos = namePlayer.transform.localPosition;
					namePos.x = 0.26f;
					namePlayer.transform.localPosition = namePos;
					namePos = namePlayer.transform.localPosition;
					namePos.y = 0.69f;
					namePlayer.transform.localPosition = namePos;
					CameraMove.LookP = 0;
					mainCamera.transform.localPosition = new UnityEngine.Vector3(-86.549f, 22.116f, 7.43f);
					mainCamera.transform.eulerAngles = new UnityEngine.Vector3(-2.732f, 270f, 0f);
					gameLevel = 1;
					doneV = 0;
					createP = true;
					ball.SetActiveRecursively(true);
					buttonDetect.SetActiveRecursively(true);
					clearAllDone = true;
					nextStage = true;
					wall.mainTexture = walltexture[0];
					floor.mainTexture = floortexture[0];
					back.SetActiveRecursively(false);
					startPoint.SetActiveRecursively(true);
					bridge2.transform.localPosition = new UnityEngine.Vector3(1.58f, 0.4f, -107.74f);
					fontT.SetActiveRecursively(true);
					ball.rigidbody.drag = 0.8f;
					mainCamera.audio.Play();
					// The allocation panel is hidden when there is nothing to spend or confirm;
					// otherwise the stat column moves to 0.555 to make room.
					if (pointValue == 0 && tem_speed == 0 && tem_stamina == 0 && tem_reaction == 0 && tem_lifespan == 0 && tem_lucky == 0)
					{
						showGUI = false;
						buttonUse.SetActiveRecursively(false);
						speedAdd.active = false;
						point.active = false;
						pointNum.active = false;
						UnityEngine.Vector3 speedShowPos = speedShow.transform.localPosition;
						speedShowPos.x = 0.52f;
						speedShow.transform.localPosition = speedShowPos;
					}
					else
					{
						UnityEngine.Vector3 speedShowPos = speedShow.transform.localPosition;
						speedShowPos.x = 0.555f;
						speedShow.transform.localPosition = speedShowPos;
					}
				}
				// Pauses by setting timeScale to 0, which also holds WaitForSeconds coroutines,
				// and shows the pause menu.
				if (hit.collider.name == "stop")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					UnityEngine.GameObject.Find("admobCall").GetComponent("AdmobPluginCall").SendMessage("HideP");
					mainCamera.audio.Stop();
					stopGUI.SetActiveRecursively(true);
					UnityEngine.Time.timeScale = 0f;
					fontT.SetActiveRecursively(false);
					UnityEngine.Color fadeColor = loadBack.color;
					fadeColor.a = 0.15f;
					loadBack.color = fadeColor;
					continue2.active = true;
					back2.active = true;
					bombGUI.SetActiveRecursively(false);
					stop.SetActiveRecursively(false);
				}
				// Undoes every change made by pause.
				if (hit.collider.name == "continue2")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					UnityEngine.GameObject.Find("admobCall").GetComponent("AdmobPluginCall").SendMessage("ShowP");
					mainCamera.audio.Play();
					stopGUI.SetActiveRecursively(false);
					UnityEngine.Time.timeScale = 1f;
					fontT.SetActiveRecursively(true);
					UnityEngine.Color fadeColor = loadBack.color;
					fadeColor.a = 0f;
					loadBack.color = fadeColor;
					continue2.active = false;
					back2.active = false;
					bombGUI.SetActiveRecursively(true);
					stop.SetActiveRecursively(true);
				}
				if (hit.collider.name == "stats")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					showGUI = false;
					stop.SetActiveRecursively(false);
					sortGUI.SetActiveRecursively(true);
					statsScore.SetActiveRecursively(true);
					AstartGUI.SetActiveRecursively(false);
					bomb2.SetActiveRecursively(false);
					buttonDetect.SetActiveRecursively(false);
					logoG.active = true;
				}
				if (hit.collider.name == "help")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					showGUI = false;
					AstartGUI.SetActiveRecursively(false);
					bomb2.SetActiveRecursively(false);
					buttonDetect.SetActiveRecursively(false);
					logoG.active = true;
					helpGUI.SetActiveRecursively(true);
					back_btn2.active = true;
					backMenu.active = true;
					helpStart = true;
				}
				if (hit.collider.name == "option")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					showGUI = false;
					optionGUI = true;
					AstartGUI.SetActiveRecursively(false);
					bomb2.SetActiveRecursively(false);
					buttonDetect.SetActiveRecursively(false);
					logoG.active = true;
					back_btn2.active = true;
					backMenu.active = true;
					optionGUIT.SetActiveRecursively(true);
				}
				// Saves both volumes and closes the stats, help and options panels, showing the
				// allocation panel only if points or pending allocations remain.
				if (hit.collider.name == "backMenu")
				{
					loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
					PlayerPrefs.SetFloat("Player scrollVol", scrollVol);
					PlayerPrefs.SetFloat("Player scrollVol2", scrollVol2);
					showGUI = true;
					optionGUI = false;
					optionGUIT.SetActiveRecursively(false);
					sortGUI.SetActiveRecursively(false);
					helpGUI.SetActiveRecursively(false);
					statsScore.SetActiveRecursively(false);
					AstartGUI.SetActiveRecursively(true);
					bomb2.SetActiveRecursively(true);
					buttonDetect.SetActiveRecursively(true);
					if (pointValue == 0 && tem_speed == 0 && tem_stamina == 0 && tem_reaction == 0 && tem_lifespan == 0 && tem_lucky == 0)
					{
						showGUI = false;
						buttonUse.SetActiveRecursively(false);
						speedAdd.active = false;
						point.active = false;
						pointNum.active = false;
						UnityEngine.Vector3 speedShowPos = speedShow.transform.localPosition;
						speedShowPos.x = 0.52f;
						speedShow.transform.localPosition = speedShowPos;
					}
					else
					{
						UnityEngine.Vector3 speedShowPos = speedShow.transform.localPosition;
						speedShowPos.x = 0.555f;
						speedShow.transform.localPosition = speedShowPos;
					}
				}
			}
		}
		if (UnityEngine.Input.GetKey("escape"))
		{
			UnityEngine.Application.Quit();
		}
	}

	/// <summary>
	/// Spawns the pickups for the current level at random points across the maze floor, plus the
	/// five stars that starNum counts toward.
	/// </summary>
	public virtual void CreatePoint()
	{
		// The loop bound is a float: gameLevel 2, playerLevel 5 and lucky 10 give 20 + 20 + 3 + 4
		// = 47 pickups.
		for (int i = 0; i < 20 + gameLevel * 10 + gameLevel * playerLevel * 0.3f + lucky * 0.2f * gameLevel; i++)
		{
			UnityEngine.Object.Instantiate(powerball, new UnityEngine.Vector3(UnityEngine.Random.Range(0f, (width - 0.5f) * testT.tileSize), 4.45f, UnityEngine.Random.Range(0f, (height - 0.5f) * testT.tileSize)), UnityEngine.Quaternion.identity);
		}
		for (int i = 0; i < 5; i++)
		{
			UnityEngine.Object.Instantiate(star, new UnityEngine.Vector3(UnityEngine.Random.Range(0f, (width - 0.5f) * testT.tileSize), 4.45f, UnityEngine.Random.Range(0f, (height - 0.5f) * testT.tileSize)), UnityEngine.Quaternion.identity);
		}
	}

	/// <summary>
	/// Moves pending points into the saved score in bigger steps when many are waiting: 1 below 20,
	/// 10 from 20 to 199, and 100 from 200 up. Each step adds exactly what it removes, so 250
	/// pending points add 250 to the score.
	/// </summary>
	public virtual void GetPoint()
	{
		if (UnityEngine.Time.frameCount % 1 == 0)
		{
			if (getpoint < 20)
			{
				getpoint--;
				PlayerPrefs.SetInt("Player Score", scoreM + 1);
			}
			if (getpoint > 19)
			{
				if (getpoint < 200)
				{
					getpoint -= 10;
					PlayerPrefs.SetInt("Player Score", scoreM + 10);
				}
			}
			if (getpoint > 199)
			{
				getpoint -= 100;
				PlayerPrefs.SetInt("Player Score", scoreM + 100);
			}
		}
	}

	/// <summary>
	/// Fades the loadBack overlay in by 0.05 alpha every 0.05 seconds, 20 times, about one second
	/// in all. The loading label is shown if the level is not built yet.
	/// </summary>
	public virtual IEnumerator startGame()
	{
		for (int i = 0; i < 20; i++)
		{
			UnityEngine.Color fadeColor = loadBack.color;
			fadeColor.a = loadBack.color.a + 0.05f;
			loadBack.color = fadeColor;
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
		if (doneV != gameLevel)
		{
			UnityEngine.Vector3 loadingPos = loading_txt.transform.localPosition;
			loadingPos.y = 0.45f;
			loading_txt.transform.localPosition = loadingPos;
		}
	}

	/// <summary>
	/// Begins a level: it resets the rope images and fuse, sets playIng, fades the overlay out over
	/// about a second, and only then lets the fuse burn. After 3 more seconds it sets stopChecking
	/// and clears the loading text.
	/// </summary>
	public virtual IEnumerator startGame2()
	{
		// countRope must run before the fuse is refilled, because it sets the rope images to match
		// a full fuse.
		countRope();
		countRopeLong = 780 + lifespan * 2;
		playIng = true;
		StartCoroutine_Auto(audioON());
		CameraMove.LookP = 2;
		FontTFollow.ballStatic = 0;
		if (doneV > 1)
		{
			StartCoroutine_Auto(showGameLevel());
		}
		for (int i = 0; i < 20; i++)
		{
			UnityEngine.Color fadeColor = loadBack.color;
			fadeColor.a = loadBack.color.a - 0.05f;
			loadBack.color = fadeColor;
			yield return new UnityEngine.WaitForSeconds(0.05f);
			// Moves the loading label off screen at y 5 on every fade step.
			UnityEngine.Vector3 loadingPos = loading_txt.transform.localPosition;
			loadingPos.y = 5f;
			loading_txt.transform.localPosition = loadingPos;
		}
		stopCountUp = false;
		stop.SetActiveRecursively(true);
		yield return new UnityEngine.WaitForSeconds(3f);
		stopChecking = true;
		loading_txt.guiText.text = " ";
	}

	/// <summary>
	/// Restarts the music one second after a level begins.
	/// </summary>
	public virtual IEnumerator audioON()
	{
		yield return new UnityEngine.WaitForSeconds(1f);
		mainCamera.audio.mute = false;
		mainCamera.audio.Stop();
		mainCamera.audio.Play();
	}

	/// <summary>
	/// Places the ropes at their base offsets (87.5 - 49.5 * i, the last at -74.5) and raises them
	/// for 200 - lifespan * 2 steps. With the 780 + lifespan * 2 burn ticks, a full burn is always
	/// 980 steps, whatever lifespan is.
	/// </summary>
	public virtual void countRope()
	{
		for (int i = 0; i < 4; i++)
		{
			UnityEngine.Rect ropeInset = bombRope[i].pixelInset;
			ropeInset.y = (87.5f - 49.5f * i) * (Screen.height / 320f);
			bombRope[i].pixelInset = ropeInset;
		}
		UnityEngine.Rect lastRopeInset = bombRope[4].pixelInset;
		lastRopeInset.y = -74.5f * (Screen.height / 320f);
		bombRope[4].pixelInset = lastRopeInset;
		particleFire = 0;
		for (int step = 0; step < 200 - lifespan * 2; step++)
		{
			for (int i = 0; i < 5; i++)
			{
				UnityEngine.Rect ropeInset = bombRope[i].pixelInset;
				ropeInset.y = bombRope[i].pixelInset.y + (0.2f * (Screen.height / 320f));
				bombRope[i].pixelInset = ropeInset;
				particleFire++;
			}
		}
	}

	/// <summary>
	/// One burn tick: all five ropes rise 0.2 scaled units, particleFire gains 5, and the fuse
	/// loses a tick.
	/// </summary>
	public virtual void countRopeUp()
	{
		if (countRopeLong > 0)
		{
			for (int i = 0; i < 5; i++)
			{
				UnityEngine.Rect ropeInset = bombRope[i].pixelInset;
				ropeInset.y = bombRope[i].pixelInset.y + (0.2f * (Screen.height / 320f));
				bombRope[i].pixelInset = ropeInset;
				particleFire++;
			}
			countRopeLong--;
		}
	}

	/// <summary>
	/// Turns pending points into fuse: each point lowers every rope by 0.2, takes 5 from
	/// particleFire and adds one tick. The below-maximum check is made only before the points are
	/// added.
	/// </summary>
	public virtual IEnumerator countRopeDown()
	{
		if (countRopeLong < 780 + lifespan * 2)
		{
			for (int i = 0; i < 5; i++)
			{
				UnityEngine.Rect ropeInset = bombRope[i].pixelInset;
				ropeInset.y = bombRope[i].pixelInset.y - getpoint * 0.2f * (Screen.height / 320f);
				bombRope[i].pixelInset = ropeInset;
				particleFire -= getpoint * 1;
			}
			countRopeLong += getpoint * 1;
			yield return new UnityEngine.WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// The stamina refill: the same change as one collected point, applied only while the fuse is
	/// below its maximum.
	/// </summary>
	public virtual IEnumerator countRopeDown1()
	{
		if (countRopeLong < 780 + lifespan * 2)
		{
			for (int i = 0; i < 5; i++)
			{
				UnityEngine.Rect ropeInset = bombRope[i].pixelInset;
				ropeInset.y = bombRope[i].pixelInset.y - 0.2f * (Screen.height / 320f);
				bombRope[i].pixelInset = ropeInset;
				particleFire--;
			}
			countRopeLong++;
			yield return new UnityEngine.WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Explodes the ball, waits 3 seconds, then shows the end screen, ends the run, starts
	/// experience counting at scoreM / 8 (1000 points give 125), and adds the result to the
	/// high-score table.
	/// </summary>
	public virtual IEnumerator gameOverEffect()
	{
		gameOver = true;
		BombEffect();
		yield return new UnityEngine.WaitForSeconds(3f);
		UnityEngine.GameObject.Find("admobCall").GetComponent("AdmobPluginCall").SendMessage("HideP");
		bomb3End.SetActiveRecursively(true);
		UnityEngine.Vector3 loadBackPos = loadBack.transform.localPosition;
		loadBackPos.z = -1f;
		loadBack.transform.localPosition = loadBackPos;
		exp.SetActiveRecursively(true);
		UnityEngine.Vector3 expPos = exp.transform.localPosition;
		expPos.x = 0.27f;
		exp.transform.localPosition = expPos;
		namePlayer.active = true;
		UnityEngine.Vector3 namePos = namePlayer.transform.localPosition;
		namePos.x = 0.5f;
		namePlayer.transform.localPosition = namePos;
		namePos = namePlayer.transform.localPosition;
		namePos.y = 0.89f;
		namePlayer.transform.localPosition = namePos;
		EndGUI.SetActiveRecursively(true);
		EndScore.text = scoreS.text;
		playIngTrue = false;
		playIng = false;
		gameOver = false;
		back.SetActiveRecursively(true);
		scoreCount = scoreM / 8;
		mazeLevel.text = gameLevel.ToString();
		statsList.Push(scoreM);
		statsNameList.Push(namePlayer.text);
		statsMazeList.Push(gameLevel);
		SortStats();
	}

	/// <summary>
	/// Spawns the explosion at the ball's x and z at height 8, then hides the ball and its label.
	/// </summary>
	public virtual void BombEffect()
	{
		UnityEngine.Object.Instantiate(BombPacticle, new UnityEngine.Vector3(ball.transform.localPosition.x, 8, ball.transform.localPosition.z), UnityEngine.Quaternion.identity);
		ball.SetActiveRecursively(false);
		fontT.SetActiveRecursively(false);
	}

	/// <summary>
	/// Moves part of scoreCount into experience on each call and handles a level-up when the bar is
	/// full. The 10-point step is used only while it stays at least 10 below the target, so
	/// expValue lands exactly on expTarget.
	/// </summary>
	public virtual IEnumerator EndCountScore()
	{
		if (scoreCount > 0)
		{
			if (scoreCount > 10 && expValue < expTarget - 10)
			{
				expValue += 10;
				scoreCount -= 10;
			}
			else
			{
				expValue++;
				scoreCount--;
			}
			// A level-up clears experience, raises the level and adds 5 points unless the level is
			// 99, then recomputes the target, plays a high-pitched click and waits half a second
			// before showing the new level.
			if (expValue == expTarget)
			{
				expValue = 0;
				if (playerLevel != 99)
				{
					playerLevel++;
					pointValue += 5;
				}
				pointNum.text = pointValue.ToString("00");
				expTarget = playerLevel * playerLevel * 100 + playerLevel * 20;
				loadBack.GetComponent<AudioSource>().pitch = 1.8f;
				loadBack.GetComponent<AudioSource>().PlayOneShot(buttonAudio);
				yield return new UnityEngine.WaitForSeconds(0.5f);
				loadBack.GetComponent<AudioSource>().pitch = 1.3f;
				if (playerLevel < 10)
				{
					lvNum.text = "0" + playerLevel;
				}
				else
				{
					lvNum.text = playerLevel.ToString();
				}
				if (playerLevel > 99)
				{
					playerLevel = 99;
				}
			}
			exNum.text = expValue + "/" + expTarget;
			UnityEngine.Rect expInset = exLine.guiTexture.pixelInset;
			expInset.width = 154f * (expValue * 1f / expTarget * 1f);
			exLine.guiTexture.pixelInset = expInset;
		}
		// Progress is saved only once all of scoreCount has been counted in.
		if (scoreCount == 0)
		{
			PlayerPrefs.SetInt("Player Exp", expValue);
			PlayerPrefs.SetInt("Player Level", playerLevel);
			PlayerPrefs.SetInt("Point Value", pointValue);
		}
	}

	/// <summary>
	/// Rebuilds the arrays from the lists and makes one backward pass that swaps neighbours when
	/// the later score is larger. This places a newly appended score correctly in a list already
	/// sorted high to low, and then keeps only the top 100.
	/// </summary>
	public virtual void SortStats()
	{
		stats1 = new int[statsList.length];
		statsName = new string[statsList.length];
		statsMaze = new int[statsList.length];
		scoreSort.text = string.Empty;
		scoreList.text = string.Empty;
		scoreMaze.text = string.Empty;
		scoreNum.text = string.Empty;
		for (int i = 0; i < statsList.length; i++)
		{
			stats1[i] = RuntimeServices.UnboxInt32(statsList[i]);
			object storedName = statsNameList[i];
			if (!(storedName is string))
			{
				storedName = RuntimeServices.Coerce(storedName, typeof(string));
			}
			statsName[i] = (string)storedName;
			statsMaze[i] = RuntimeServices.UnboxInt32(statsMazeList[i]);
		}
		// Example: [900, 500, 200] with 700 appended swaps past 200 and 500 and stops below 900,
		// giving [900, 700, 500, 200].
		for (int i = 1; i < stats1.Length; i++)
		{
			int index = stats1.Length - i;
			if (stats1[index] > stats1[index - 1])
			{
				int tempScore = stats1[index];
				string tempName = statsName[index];
				int tempMaze = statsMaze[index];
				stats1[index] = stats1[index - 1];
				statsName[index] = statsName[index - 1];
				statsMaze[index] = statsMaze[index - 1];
				stats1[index - 1] = tempScore;
				statsName[index - 1] = tempName;
				statsMaze[index - 1] = tempMaze;
			}
		}
		for (int i = 0; i < stats1.Length; i++)
		{
			statsList[i] = stats1[i];
			statsNameList[i] = statsName[i];
			statsMazeList[i] = statsMaze[i];
		}
		// Popping from the end keeps the top 100, and the arrays are trimmed to the same length.
		while (statsList.length > 100)
		{
			statsList.Pop();
			statsNameList.Pop();
			statsMazeList.Pop();
		}
		System.Array.Resize(ref stats1, statsList.length);
		System.Array.Resize(ref statsName, statsList.length);
		System.Array.Resize(ref statsMaze, statsList.length);
		for (int i = 0; i < stats1.Length; i++)
		{
			scoreSort.text = scoreSort.text + statsNameList[i] + "\n";
			scoreList.text = scoreList.text + (i + 1) + "." + "\n";
			scoreMaze.text = scoreMaze.text + statsMazeList[i] + "\n";
			// Uses the same thousands-comma formatting as the live score.
			if (stats1[i] >= 1000)
			{
				if (stats1[i] < 1000000)
				{
					if (stats1[i] % 1000 < 10)
					{
						scoreNum.text = scoreNum.text + (stats1[i] / 1000).ToString() + "," + "0" + "0" + (stats1[i] % 1000).ToString() + "\n";
					}
					if (stats1[i] % 1000 >= 10 && stats1[i] % 1000 < 100)
					{
						scoreNum.text = scoreNum.text + (stats1[i] / 1000).ToString() + "," + "0" + (stats1[i] % 1000).ToString() + "\n";
					}
					if (stats1[i] % 1000 >= 100)
					{
						scoreNum.text = scoreNum.text + (stats1[i] / 1000).ToString() + "," + (stats1[i] % 1000).ToString() + "\n";
					}
				}
				else
				{
					scoreNum.text = scoreNum.text + stats1[i] + "\n";
				}
			}
			else
			{
				scoreNum.text = scoreNum.text + stats1[i] + "\n";
			}
		}
		// The loop does not stop at the first match, so when scores are equal the last matching
		// rank is shown: [900, 500, 500] with a score of 500 shows "No.3".
		for (int i = 0; i < stats1.Length; i++)
		{
			if (stats1[i] == scoreM)
			{
				roundSort = i + 1;
				RoundSortTxt.text = "No." + roundSort.ToString();
			}
		}
		PlayerPrefsX.SetIntArray("Stats List", stats1);
		PlayerPrefsX.SetStringArray("Stats Name List", statsName);
		PlayerPrefsX.SetIntArray("Stats Maze List", statsMaze);
	}

	/// <summary>
	/// Plays one loop of the help animation: the finger shrinks to 58, slides 40 units right and up
	/// in ten steps, grows to 64, holds for a second and returns to its start.
	/// </summary>
	public virtual IEnumerator helpDisplay()
	{
		helpStart = false;
		UnityEngine.Rect fingerInset = figner.guiTexture.pixelInset;
		fingerInset.width = 58f;
		figner.guiTexture.pixelInset = fingerInset;
		fingerInset = figner.guiTexture.pixelInset;
		fingerInset.height = 58f;
		figner.guiTexture.pixelInset = fingerInset;
		for (int i = 0; i < 10; i++)
		{
			fingerInset = figner.guiTexture.pixelInset;
			fingerInset.x = figner.guiTexture.pixelInset.x + 4;
			figner.guiTexture.pixelInset = fingerInset;
			fingerInset = figner.guiTexture.pixelInset;
			fingerInset.y = figner.guiTexture.pixelInset.y + 4;
			figner.guiTexture.pixelInset = fingerInset;
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
		fingerInset = figner.guiTexture.pixelInset;
		fingerInset.width = 64f;
		figner.guiTexture.pixelInset = fingerInset;
		fingerInset = figner.guiTexture.pixelInset;
		fingerInset.height = 64f;
		figner.guiTexture.pixelInset = fingerInset;
		yield return new UnityEngine.WaitForSeconds(1f);
		fingerInset = figner.guiTexture.pixelInset;
		fingerInset.x = -10.8f;
		figner.guiTexture.pixelInset = fingerInset;
		fingerInset = figner.guiTexture.pixelInset;
		fingerInset.y = -94.3f;
		figner.guiTexture.pixelInset = fingerInset;
		helpStart = true;
	}
	/// <summary>
	/// Shows the level number for 5 seconds at the start of levels after the first.
	/// </summary>
	public virtual IEnumerator showGameLevel(){
		gameLevel_txt.guiText.text = "Maze Lv." + gameLevel;
		yield return new UnityEngine.WaitForSeconds(5f);
		gameLevel_txt.guiText.text = " ";
	}
}
