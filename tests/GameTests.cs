/*
 * Drives the game through GameStart command scripts and checks the results. Each test starts from
 * Play.Start or Play.Playing, which reset every static field, use a fresh temporary PlayerPrefs
 * file and seed 1, and create the maze and the counts these tests expect. Commands such as wait,
 * click, press, move, release, tap, tilt, swipe, type and key are joined by semicolons in one Run
 * call. The tests then read GUI texts, static fields of GamePlay, CameraMove and FontTFollow,
 * PlayerPrefs, and the captured console output. Prefs written between Start and the first wait are
 * the values the game reads at startup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
	[Fact]
	public void StartUpShowsTheSavedProfileVolumesScoresAndAFirstMaze()
	{
		GameStart g = Play.Start();
		PlayerPrefs.SetString("nameSave", "Ann");
		PlayerPrefs.SetInt("Player Level", 2);
		PlayerPrefs.SetInt("Player Exp", 110);
		PlayerPrefs.SetInt("Point Value", 3);
		PlayerPrefs.SetInt("Player lucky", 5);
		PlayerPrefs.SetFloat("Player scrollVol", 0.3f);
		PlayerPrefs.SetFloat("Player scrollVol2", 0.4f);
		// The stats are kept as three parallel arrays of scores, names and maze numbers. The
		// expected lists are sorted best first with names following their scores, so Cy's 1200
		// comes before Bo's 300 and is shown as "1,200".
		Play.SaveStats(new[] { 300, 1200 }, new[] { "Bo", "Cy" }, new[] { 1, 3 });
		g.Run("wait 5");
		Assert.Equal("Ann", g.Text("namePlayer"));
		Assert.Equal("02", g.Text("lvNum"));
		Assert.Equal("110/440", g.Text("exNum"));
		// The experience bar is 154 pixels at full, scaled by 110/440, so 38.5 pixels to three
		// decimals.
		Assert.Equal(154f * 110 / 440, g.Get("exLine").guiTexture.pixelInset.width, 3);
		Assert.Equal("03", g.Text("pointNum"));
		// The five stats show one per line with two digits, and "Player lucky" is the fifth line.
		Assert.Equal("00\n00\n00\n00\n05", g.Text("speedShow"));
		Assert.Equal(0.3f, g.Get("mainCamera").audio.volume);
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal("Cy\nBo\n", g.Text("scoreSort"));
		Assert.Equal("1,200\n300\n", g.Text("scoreNum"));
		// All counts only active clones, so these numbers hold for the first maze of seed 1.
		Assert.Equal(42, Play.All("wall4(Clone)").Length);
		Assert.Equal(32, Play.All("powerball(Clone)").Length);
		Assert.Equal(5, Play.All("star(Clone)").Length);
	}

	[Fact]
	public void PlayLightsTheFuseAndStartsTheLevel()
	{
		GameStart g = Play.Start();
		PlayerPrefs.SetInt("Player lifespan", 10);
		g.Run("wait 5; click play");
		// A lifespan of 10 gives a fuse of 800, and the range allows for one step that has already
		// burned.
		Assert.InRange(GamePlay.countRopeLong, 799, 800);
		Assert.True(GamePlay.playIng);
		Assert.Equal(2, CameraMove.LookP);
		g.Run("wait 250");
		// After 250 frames the camera has settled within half a unit of the point (-1, 6, -4) in
		// the bomb's own space.
		Vector3 view = g.Get("bomb").transform.TransformPoint(new Vector3(-1, 6, -4));
		Assert.True((g.Get("mainCamera").transform.position - view).magnitude < 0.5f);
		Assert.True(g.Get("stop").active);
		Assert.True(g.Get("mainCamera").audio.isPlaying);
		Assert.False(g.Get("mainCamera").audio.mute);
		Assert.Equal(0, g.Get("loadBack").guiTexture.color.a, 3);
		Assert.True(GamePlay.stopChecking);
		// Help is refused during play, which the message in the output and the inactive helpGUI
		// show.
		g.Run("click help");
		Assert.Contains("help is not on screen", Play.Output.ToString());
		Assert.False(g.Get("helpGUI").active);
	}

	[Fact]
	public void PressDragAndReleaseAimAndLaunchTheBallAndTiltRollsIt()
	{
		GameStart g = Play.Start();
		PlayerPrefs.SetInt("Player speed", 20);
		// The drag goes from (311,120) to (211,20), 100 pixels in each axis, while the aiming
		// arrow fontT is shown.
		g.Run("wait 5; click play; wait 250; press 311 120; move 211 20");
		GameObject fontT = g.Get("fontT");
		Assert.Equal(0.6f, fontT.renderer.material.color.a, 3);
		Assert.Equal(180f, fontT.transform.eulerAngles.y, 1);
		Assert.Equal(80, FontTFollow.DistanceM);
		Assert.Equal(10.5f, fontT.transform.localScale.z, 3);
		g.Run("release 211 20; wait 1");
		Vector3 velocity = g.Get("bomb").rigidbody.velocity;
		// The launch speed on z is 4070 × 0.02 × 0.984 ≈ 80.1, compared to whole units.
		Assert.Equal(4070 * 0.02f * 0.984f, velocity.z, 0);
		Assert.Equal(0, velocity.x, 0);
		Assert.Equal(0, FontTFollow.ballStatic);
		// A tilt of -0.5 on the second axis makes the ball gain more than 5 units of sideways
		// speed in 10 frames.
		g.Run("tilt 0 -0.5; wait 10");
		Assert.True(g.Get("bomb").rigidbody.velocity.x > 5);
	}

	[Fact]
	public void PowerballsScoreCountUpShowTheGainPopAndGiveFuseBack()
	{
		GameStart g = Play.Playing();
		GameObject bomb = g.Get("bomb");
		// The bomb is moved to open ground at (100, 5.4, 100), so items made at its position are
		// picked up in the next frames with nothing in the way.
		bomb.transform.position = new Vector3(100, 5.4f, 100);
		int fuse = GamePlay.countRopeLong;
		Object.Instantiate(g.Game().powerball, bomb.transform.position, Quaternion.identity);
		g.Run("wait 2");
		Assert.Equal("+5", g.Text("scoreIncrease"));
		Assert.Single(Play.All("starstar(Clone)"));
		Object.Instantiate(g.Game().powerball, bomb.transform.position, Quaternion.identity);
		g.Run("wait 2");
		// The gain text adds up over pickups: +5 from the first powerball, then +12 for both.
		Assert.Equal("+12", g.Text("scoreIncrease"));
		g.Run("wait 30");
		Assert.Equal("12", g.Text("scoreS"));
		Assert.True(GamePlay.countRopeLong > fuse);
		g.Run("wait 100");
		// Once the gain clears it shows a single space, not an empty string, and the starstar
		// effect is gone.
		Assert.Equal(" ", g.Text("scoreIncrease"));
		Assert.Empty(Play.All("starstar(Clone)"));
	}

	[Fact]
	public void FiveStarsLightTheIconsAndOpenTheEndDoor()
	{
		GameStart g = Play.Playing();
		GamePlay game = g.Game();
		GameObject bomb = g.Get("bomb");
		bomb.transform.position = new Vector3(100, 5.4f, 100);
		// Each star raises starNum by one and gives the i-th icon the starGUI texture. The end
		// door stays up until the fifth.
		for (int i = 1; i <= 5; i++)
		{
			Assert.True(g.Get("EndDoor").active);
			Object.Instantiate(game.star, bomb.transform.position, Quaternion.identity);
			g.Run("wait 2");
			Assert.Equal(i, GamePlay.starNum);
			Assert.Same(game.starGUI, game.star0[i - 1].texture);
		}
		Assert.False(g.Get("EndDoor").active);
		Assert.Equal(14, g.Get("CheckMission").transform.localPosition.y);
	}

	[Fact]
	public void TheFuseBurnsDownToAGameOverThatListsTheScoreAndCountsExp()
	{
		GameStart g = Play.Start();
		// A stamina of 5 makes the fuse lose 97 to 99 steps every 200 frames.
		PlayerPrefs.SetInt("Player stamina", 5);
		Play.SaveStats(new[] { 2000, 500 }, new[] { "Bo", "Cy" }, new[] { 2, 1 });
		g.Run("wait 5; click play; wait 250");
		int fuse = GamePlay.countRopeLong;
		g.Run("wait 200");
		Assert.InRange(fuse - GamePlay.countRopeLong, 97, 99);
		// The score is put straight into prefs before the fuse runs out, and the game-over screen
		// reads it from there.
		PlayerPrefs.SetInt("Player Score", 1000);
		g.Run("wait 1600");
		Assert.Contains("vibrate", Play.Output.ToString());
		Assert.False(g.Get("bomb").active);
		Assert.Single(Play.All("BombPacticle(Clone)"));
		Assert.True(g.Get("EndGUI").active);
		Assert.Equal("1,000", g.Text("EndScore"));
		Assert.Equal("No.2", g.Text("RoundSortTxt"));
		// 1000 is inserted between 2000 and 500 under the default name "---Name---", which is why
		// the rank shows No.2.
		Assert.Equal(new[] { 2000, 1000, 500 }, PlayerPrefsX.GetIntArray("Stats List"));
		Assert.Equal(new[] { "Bo", "---Name---", "Cy" }, PlayerPrefsX.GetStringArray("Stats Name List"));
		// 1000 / 8 = 125 counted up, 10 a step while more than 10 are left: level 2 at 120, 5 points
		Assert.Equal(2, PlayerPrefs.GetInt("Player Level"));
		Assert.Equal(5, PlayerPrefs.GetInt("Player Exp"));
		Assert.Equal(5, PlayerPrefs.GetInt("Point Value"));
		Assert.Equal("5/440", g.Text("exNum"));
		Assert.Equal("02", g.Text("lvNum"));
	}

	[Fact]
	public void PointsMoveIntoStatsAndAreConfirmedOrCancelled()
	{
		GameStart g = Play.Start();
		PlayerPrefs.SetInt("Point Value", 2);
		// Two taps at (294,146) move both points into the first stat, and (240,146) takes one
		// back.
		g.Run("wait 5; tap 294 146; tap 294 146");
		Assert.Equal("00", g.Text("pointNum"));
		Assert.StartsWith("(+02)\n(+00)", g.Text("speedAdd"));
		g.Run("tap 240 146");
		Assert.Equal("01", g.Text("pointNum"));
		Assert.StartsWith("(+01)", g.Text("speedAdd"));
		// The tap at (349,118) cancels the pending points and restores the count to 2.
		g.Run("tap 349 118");
		Assert.Equal("02", g.Text("pointNum"));
		Assert.StartsWith("(+00)", g.Text("speedAdd"));
		// One point goes into the second stat at (294,179), and (327,118) confirms it. That writes
		// "Player stamina" and leaves one point.
		g.Run("tap 294 179; tap 327 118");
		Assert.Equal(1, PlayerPrefs.GetInt("Player stamina"));
		Assert.Equal(1, PlayerPrefs.GetInt("Point Value"));
		Assert.Equal("00\n01\n00\n00\n00", g.Text("speedShow"));
	}

	[Fact]
	public void TheStatsScreenListsTheBestFirstAndScrolls()
	{
		GameStart g = Play.Start();
		// Nine scores run from 900 down to 100, named P1 to P9, all on maze 1.
		Play.SaveStats(Enumerable.Range(1, 9).Select(i => 1000 - i * 100).ToArray(), Enumerable.Range(1, 9).Select(i => "P" + i).ToArray(), Enumerable.Repeat(1, 9).ToArray());
		g.Run("wait 5; click stats");
		Assert.True(g.Get("sortGUI").active);
		Assert.False(g.Get("buttonDetect").active);
		Assert.StartsWith("1.\n2.\n", g.Text("scoreList"));
		Assert.StartsWith("P1\nP2\n", g.Text("scoreSort"));
		Assert.StartsWith("900\n800\n", g.Text("scoreNum"));
		Transform list = g.Get("statsScore").transform;
		// Swiping up by 100 moves the list to twice 0.0814 local units, and swiping back returns
		// it to 0.
		g.Run("swipe -100");
		Assert.Equal(2 * 0.0814f, list.localPosition.y, 4);
		g.Run("swipe 100");
		Assert.Equal(0, list.localPosition.y);
		g.Run("click backMenu");
		Assert.False(g.Get("statsScore").active);
		Assert.True(g.Get("buttonDetect").active);
	}

	[Fact]
	public void TheHelpScreensFingerAnimationRepeats()
	{
		GameStart g = Play.Start();
		g.Run("wait 5; click help; wait 5");
		Assert.True(g.Get("helpGUI").active);
		// The finger starts with an inset width of 58.
		GUITexture finger = g.Get("figner").guiTexture;
		Assert.Equal(58, finger.pixelInset.width);
		bool reset = false, again = false;
		// Over 120 frames the inset x must reach -10.8 and the width must then be 58 again, which
		// shows the animation restarted.
		for (int i = 0; i < 120; i++)
		{
			g.Run("wait 1");
			if (Math.Abs(finger.pixelInset.x + 10.8f) < 0.01f) reset = true;
			else if (reset && finger.pixelInset.width == 58) again = true;
		}
		Assert.True(again);
		g.Run("click backMenu");
		Assert.False(g.Get("helpGUI").active);
	}

	[Fact]
	public void OptionSlidersSetTheVolumesAndBackMenuSavesThem()
	{
		GameStart g = Play.Start();
		g.Run("wait 5; click option");
		Assert.True(g.Get("optionGUIT").active);
		// Each slider is set by a press and release at its height: music at 170 gives 0.125 and
		// sound at 240 gives 0.25.
		g.Run("press 200 170; release 200 170; press 200 240; release 200 240");
		Assert.Equal(0.125f, g.Get("mainCamera").audio.volume, 3);
		Assert.Equal(0.25f, AudioListener.volume, 3);
		// Both bars are expected to be 6 + 192.2 × 0.25 = 54.05 pixels wide.
		Assert.Equal(6 + 192.2f * 0.25f, g.Get("backLine").guiTexture.pixelInset.width, 2);
		Assert.Equal(6 + 192.2f * 0.25f, g.Get("soundLine").guiTexture.pixelInset.width, 2);
		g.Run("click backMenu");
		// The volumes reach PlayerPrefs only when backMenu is clicked.
		Assert.Equal(0.125f, PlayerPrefs.GetFloat("Player scrollVol"), 3);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Player scrollVol2"), 3);
		Assert.False(g.Get("optionGUIT").active);
	}

	[Fact]
	public void TheTypedNameIsCutTo13ShownAndSaved()
	{
		GameStart g = Play.Start();
		// Seventeen letters are typed and only the first 13 are kept.
		g.Run("wait 5; click namePos; type ABCDEFGHIJKLMNOPQ");
		Assert.Equal("ABCDEFGHIJKLM", g.Text("namePlayer"));
		Assert.Equal("ABCDEFGHIJKLM", PlayerPrefs.GetString("nameSave"));
	}

	[Fact]
	public void PauseStopsTimeAndMusicAndContinueResumes()
	{
		GameStart g = Play.Playing();
		// The ball is launched, rolls for 10 frames, and then the game is paused.
		g.Run("press 311 120; move 211 20; release 211 20; wait 10; click stop");
		Vector3 velocity = g.Get("bomb").rigidbody.velocity;
		Assert.Equal(0, Time.timeScale);
		Assert.False(g.Get("mainCamera").audio.isPlaying);
		Assert.True(g.Get("stopGUI").active && g.Get("continue2").active && g.Get("back2").active);
		Assert.False(g.Get("fontT").active);
		int fuse = GamePlay.countRopeLong;
		g.Run("wait 50");
		// With timeScale at 0 the fuse does not burn during the 50 frames.
		Assert.Equal(fuse, GamePlay.countRopeLong);
		g.Run("click continue2");
		Assert.Equal(1, Time.timeScale);
		Assert.True(g.Get("mainCamera").audio.isPlaying);
		Assert.False(g.Get("stopGUI").active);
		Assert.True(g.Get("fontT").active && g.Get("stop").active);
		g.Run("wait 20");
		// Slowed by its drag alone, with no new launch from the tap on continue2.
		Assert.True((g.Get("bomb").rigidbody.velocity - velocity * (float)Math.Pow(1 - 0.8 * 0.02, 21)).magnitude < 0.01f);
	}

	/// <summary>
	/// Wall positions are sorted by x and then z, so two mazes can be compared as plain arrays
	/// whatever order their walls were created in.
	/// </summary>
	static Vector3[] Walls() => Play.All("wall4(Clone)").Select(w => w.transform.position).OrderBy(p => p.x).ThenBy(p => p.z).ToArray();

	[Fact]
	public void BackAndBack2ReturnToTheMenuAtLevelOneWithAFreshMaze()
	{
		GameStart g = Play.Playing();
		Vector3[] walls = Walls();
		// A fuse of 1 burns out at once, so the 200 frames end on the game-over screen, where back
		// is clicked.
		GamePlay.countRopeLong = 1;
		g.Run("wait 200; click back; wait 5");
		Assert.Equal(1, GamePlay.gameLevel);
		Assert.Equal(1, GamePlay.doneV);
		Assert.Equal(42, Walls().Length);
		Assert.NotEqual(walls, Walls());
		Assert.Equal(0, CameraMove.LookP);
		Assert.False(g.Get("EndGUI").active);
		Assert.True(g.Get("buttonDetect").active && g.Get("bomb").active);
		// The second way back is to pause with stop and choose back2.
		g.Run("click play; wait 250; click stop; click back2; wait 5");
		Assert.False(GamePlay.playIngTrue);
		Assert.Equal(1, Time.timeScale);
		Assert.False(g.Get("stopGUI").active);
		Assert.True(g.Get("AstartGUI").active);
	}

	[Fact]
	public void TheGoalFinishesTheLevelAndStartsTheNextWithANewMaze()
	{
		GameStart g = Play.Playing();
		GamePlay game = g.Game();
		int powerballs = Play.All("powerball(Clone)").Length;
		Vector3[] walls = Walls();
		// Two launches along the same drag reach the goal, and that sets CameraMove.checkEnd.
		g.Run("press 311 120; move 211 20; release 211 20; wait 200; press 311 120; move 211 20; release 211 20; wait 100");
		Assert.True(CameraMove.checkEnd);
		g.Run("wait 200");
		Assert.Equal(2, GamePlay.gameLevel);
		Assert.Equal(2, GamePlay.doneV);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelH"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelW"));
		Assert.Equal("Maze Lv.2", g.Text("gameLevel_txt"));
		Assert.NotSame(game.walltexture[0], game.wall.mainTexture);
		Assert.NotEqual(walls, Walls());
		Assert.True(Play.All("powerball(Clone)").Length > powerballs);
		Assert.Equal(5, Play.All("star(Clone)").Length);
	}

	[Fact]
	public void TheMazeIsPerfectOpenedAtBothEndsAndReplacedByTheNext()
	{
		GameStart g = Play.Playing();
		// Walks the maze from room (0,0) through every missing wall. The search must reach all w ×
		// h rooms with exactly w × h − 1 openings, counting each shared opening once through right
		// and front. A connected graph with one edge fewer than its rooms has no loops, so the
		// maze is perfect.
		testT maze = Play.All("maze(Clone)")[0].GetComponent<testT>();
		int w = GamePlay.width, h = GamePlay.height, open = 0;
		var seen = new HashSet<(int, int)> { (0, 0) };
		var todo = new Stack<(int, int)>(seen);
		while (todo.Count > 0)
		{
			(int x, int z) = todo.Pop();
			Room r = maze.rooms[x, z];
			foreach (var (nx, nz, wall) in new[] { (x - 1, z, r.left), (x + 1, z, r.right), (x, z - 1, r.rear), (x, z + 1, r.front) })
			{
				if (wall == null && seen.Add((nx, nz))) todo.Push((nx, nz));
			}
			if (r.right == null) open++;
			if (r.front == null) open++;
		}
		Assert.Equal(w * h, seen.Count);
		Assert.Equal(w * h - 1, open);
		var positions = Engine.objects.Where(o => o.name == "wall4(Clone)").Select(o => o.transform.position).ToList();
		// A full grid has w(h+1) wall spots one way and (w+1)h the other. Taking away the openings
		// gives the number of distinct wall positions, and no two walls may share a spot.
		Assert.Equal(w * (h + 1) + (w + 1) * h - open, positions.Distinct().Count());
		Assert.Equal(positions.Count, positions.Distinct().Count());
		// the sweepers open the entrance and the exit
		Assert.False(maze.rooms[0, 0].rear.gameObject.active);
		Assert.False(maze.rooms[0, h - 1].front.gameObject.active);
		// The room's front wall may be removed, so its right wall is used instead.
		GameObject oldWall = maze.rooms[2, 2].front?.gameObject ?? maze.rooms[2, 2].right.gameObject;
		GameObject oldItem = Play.All("powerball(Clone)")[0];
		// Raising gameLevel directly is enough to replace the maze within 3 frames, destroying the
		// old walls and items.
		GamePlay.gameLevel++;
		g.Run("wait 3");
		Assert.DoesNotContain(oldWall, Engine.objects);
		Assert.DoesNotContain(oldItem, Engine.objects);
		Assert.Equal(2, GamePlay.doneV);
	}

	[Fact]
	public void ItemsShakeOutOfWallsInTheFirstSeconds()
	{
		GameStart g = Play.Start();
		g.Run("wait 5");
		// The powerball is placed 4.45 above a wall and must have moved within 30 frames.
		Vector3 place = Play.All("wall4(Clone)")[3].transform.position + new Vector3(0, 4.45f, 0);
		GameObject item = (GameObject)Object.Instantiate(g.Game().powerball, place, Quaternion.identity);
		g.Run("wait 30");
		Assert.NotEqual(place, item.transform.position);
	}

	[Fact]
	public void HazardsWallSoundMissionWarningWaterAndTips()
	{
		GameStart g = Play.Playing();
		GameObject bomb = g.Get("bomb");
		bomb.transform.position = Play.All("wall4(Clone)")[5].transform.position + new Vector3(0, 5.4f, 0);
		bomb.rigidbody.velocity = new Vector3(0, 0, 10);
		g.Run("wait 1");
		// Rolling along a wall at speed 10 sets the bomb's volume to 10 × 0.984 / 25 ≈ 0.394.
		Assert.Equal(10 * 0.984f / 25, bomb.audio.volume, 3);
		bomb.rigidbody.velocity = Vector3.zero;
		// Reaching CheckMission before all stars are found shows the warning, and any tap hides
		// it.
		bomb.transform.position = g.Get("CheckMission").transform.position;
		g.Run("wait 1");
		Assert.True(g.Get("warning").active);
		g.Run("tap 100 100");
		Assert.False(g.Get("warning").active);
		bomb.transform.position = g.Get("water").transform.position + new Vector3(0, 1, 0);
		g.Run("wait 10");
		Transform splash = Play.All("waterF(Clone)")[0].transform;
		g.Run("wait 20");
		// After 20 frames the splash has grown to between 1 and 5 times its size.
		Assert.InRange(splash.localScale.x, 1, 1 + 0.4f * 10);
		// Touching a tip empties the fuse, sets the drag to 20 and ends in a vibrate.
		Object.Instantiate(g.Get("tip"), new Vector3(100, 0, 100), Quaternion.identity);
		bomb.transform.position = new Vector3(100, 5.4f, 100);
		bomb.rigidbody.velocity = new Vector3(0, 0, 10);
		g.Run("wait 1");
		Assert.Equal(0, GamePlay.countRopeLong);
		Assert.Equal(20, bomb.rigidbody.drag);
		g.Run("wait 5");
		Assert.Contains("vibrate", Play.Output.ToString());
	}

	[Fact]
	public void FollowersTrackTheBallTheCameraAndTheFuse()
	{
		GameStart g = Play.Playing();
		Transform bomb = g.Get("bomb").transform, camera = g.Get("mainCamera").transform;
		Assert.True((g.Get("ball").transform.position - bomb.position).magnitude < 0.1f);
		Assert.True((g.Get("fontT").transform.position - bomb.position - new Vector3(0, -0.5f, 0)).magnitude < 0.01f);
		// The fire icon is placed in camera space with its height raised by particleFire × 0.0014.
		Vector3 fire = camera.TransformPoint(new Vector3(-7.8f, -2.4f + GamePlay.particleFire * 0.0014f, 10));
		Assert.True((g.Get("bombFire").transform.position - fire).magnitude < 0.01f);
		Assert.NotEqual(0.5f, g.Get("bombFire").guiTexture.color.a);
		// While checkEnd is set the camera stays where it is even when the bomb moves 20 units.
		CameraMove.checkEnd = true;
		Vector3 held = camera.position;
		bomb.position += new Vector3(0, 0, 20);
		g.Run("wait 20");
		Assert.Equal(held, camera.position);
		GamePlay.countRopeLong = 1;
		g.Run("wait 200");
		Transform ballE = g.Get("ballE").transform;
		float spin = ballE.eulerAngles.z;
		g.Run("wait 10");
		// After game over ballE turns one degree per frame, and the mod 360 handles the wrap past
		// a full turn.
		Assert.Equal((spin + 10) % 360, ballE.eulerAngles.z, 1);
	}

	[Fact]
	public void TheLayoutIsFittedToTheScreen()
	{
		// At 1280 × 720 the experience bar is 154 × 0.5 × 1280/480 ≈ 205.3 pixels wide.
		GameStart g = Play.Start(1280, 720);
		PlayerPrefs.SetInt("Player Exp", 60);
		float play = g.Get("play").transform.localPosition.z, stop = g.Get("stop").transform.localPosition.x, back2 = g.Get("back2").transform.localPosition.x;
		g.Run("wait 5");
		Assert.Equal(154f * 0.5f * 1280 / 480, g.Get("exLine").guiTexture.pixelInset.width, 2);
		// The ratio is 2/3 − 0.5625 ≈ 0.104, so play moves 1.25 on z, stop moves about 1.46 on x,
		// and back2 moves the same distance the other way.
		float ratio = 2f / 3 - 720f / 1280;
		Assert.Equal(play + ratio * 12, g.Get("play").transform.localPosition.z, 3);
		Assert.Equal(stop + ratio * 14, g.Get("stop").transform.localPosition.x, 3);
		Assert.Equal(back2 - ratio * 14, g.Get("back2").transform.localPosition.x, 3);
		g.Run("click stats");
		Assert.True(g.Get("sortGUI").active);
	}

	[Fact]
	public void EscapeQuitsAndTheRunSavesThePrefs()
	{
		Play.Reset();
		string prefs = Path.GetTempFileName();
		// Commands come from standard input here. Escape quits before show runs, so no score text
		// is printed, and the prefs file is still written with tab-separated entries.
		Console.SetIn(new StringReader("wait 5\nkey escape\nshow\n"));
		GameStart.Main(new[] { "--prefs", prefs, "--seed", "1" });
		Assert.DoesNotContain("scoreS", Play.Output.ToString());
		Assert.Contains("nameSave\t---Name---", File.ReadAllText(prefs));
	}

	[Fact]
	public void PlayerPrefsXSavesArraysAndGivesDefaultsWhenAbsent()
	{
		Play.Start();
		// An absent key gives an empty array, or the given default repeated to the given length.
		// An empty array is refused and saves nothing.
		Assert.Empty(PlayerPrefsX.GetIntArray("a"));
		Assert.Equal(new[] { 7, 7 }, PlayerPrefsX.GetIntArray("a", 7, 2));
		Assert.False(PlayerPrefsX.SetIntArray("a", new int[0]));
		Assert.True(PlayerPrefsX.SetIntArray("a", new[] { 1, -2, 3 }));
		Assert.Equal(new[] { 1, -2, 3 }, PlayerPrefsX.GetIntArray("a", 7, 2));
		// Two defaults of 0.5 and one absent read are joined with an extra 0, so a single 0.5
		// followed by 0 means the plain read gave nothing.
		Assert.Equal(new[] { 0.5f, 0f }, PlayerPrefsX.GetFloatArray("f", 0.5f, 1).Concat(PlayerPrefsX.GetFloatArray("f")).Append(0f));
		PlayerPrefsX.SetFloatArray("f", new[] { 0.25f, 2f });
		Assert.Equal(new[] { 0.25f, 2f }, PlayerPrefsX.GetFloatArray("f"));
		Assert.Equal(new[] { "-", "-" }, PlayerPrefsX.GetStringArray("s", "-", 2));
		PlayerPrefsX.SetStringArray("s", new[] { "a b", "c" });
		Assert.Equal(new[] { "a b", "c" }, PlayerPrefsX.GetStringArray("s"));
		// A custom separator is stored as it is in the plain string, and the same separator splits
		// it back.
		PlayerPrefsX.SetStringArray("t", new[] { "x", "y" }, ',');
		Assert.Equal("x,y", PlayerPrefs.GetString("t"));
		Assert.Equal(new[] { "x", "y" }, PlayerPrefsX.GetStringArray("t", ',', "-", 1));
	}

	[Fact]
	public void AdsShowOnPlayAndContinueAndHideOnPauseAndGameOver()
	{
		GameStart g = Play.Playing();
		g.Run("click stop; click continue2");
		GamePlay.countRopeLong = 1;
		g.Run("wait 200");
		// Only ad lines are kept, in order: shown on play, hidden on pause, shown on continue and
		// hidden at game over.
		string[] ads = Play.Output.ToString().Split('\n').Where(l => l.StartsWith("ad:")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "ad: ShowP", "ad: HideP", "ad: ShowP", "ad: HideP" }, ads);
	}
}
