/*
 * Checks the game's rules end to end. Each test starts a game through Play, sets values in
 * PlayerPrefs or on GamePlay, drives the game with scripted waits, clicks, taps and mouse moves
 * through Run, then checks on-screen text, component fields and the stored stats arrays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ScoresGetThousandsCommasBelowAMillion()
	{
		GameStart g = Play.Start();
		// The five scores cover each side of the comma rule: 999 has no comma, 1005 through 12345
		// get one, and 1000000 is shown without any.
		Play.SaveStats(new[] { 1000000, 12345, 1050, 1005, 999 }, Enumerable.Repeat("A", 5).ToArray(), Enumerable.Repeat(1, 5).ToArray());
		g.Run("wait 2");
		Assert.Equal("1000000\n12,345\n1,050\n1,005\n999\n", g.Text("scoreNum"));
		foreach (var (score, text) in new[] { (999, "999"), (1005, "1,005"), (1050, "1,050"), (12345, "12,345"), (1000000, "1000000") })
		{
			PlayerPrefs.SetInt("Player Score", score);
			g.Run("wait 1");
			Assert.Equal(text, g.Text("scoreS"));
		}
	}

	[Fact]
	public void TheStatsListSortsANewScoreInAndKeepsAtMost100()
	{
		GameStart g = Play.Start();
		Play.SaveStats(new[] { 300, 200, 100 }, new[] { "a", "b", "c" }, new[] { 3, 2, 1 });
		g.Run("wait 2");
		GamePlay game = g.Game();
		// All three lists get one push each so they stay aligned. After sorting, 250 lands second,
		// and the name "n" and maze 4 move with it.
		game.statsList.Push(250);
		game.statsNameList.Push("n");
		game.statsMazeList.Push(4);
		game.SortStats();
		Assert.Equal(new[] { 300, 250, 200, 100 }, PlayerPrefsX.GetIntArray("Stats List"));
		Assert.Equal(new[] { "a", "n", "b", "c" }, PlayerPrefsX.GetStringArray("Stats Name List"));
		Assert.Equal(new[] { 3, 4, 2, 1 }, PlayerPrefsX.GetIntArray("Stats Maze List"));
		// Four entries plus 97 makes 101, so this SortStats call must cut the list back to 100.
		for (int i = 0; i < 97; i++)
		{
			game.statsList.Push(50);
			game.statsNameList.Push("m");
			game.statsMazeList.Push(1);
		}
		game.SortStats();
		Assert.Equal(100, PlayerPrefsX.GetIntArray("Stats List").Length);
		Assert.Equal(100, PlayerPrefsX.GetStringArray("Stats Name List").Length);
		Assert.EndsWith("99.\n100.\n", g.Text("scoreList"));
		// A full list takes a game's new score in at its place and drops the lowest.
		g.Run("click play; wait 250");
		// 150 ranks below 300, 250 and 200, so it becomes entry No.4. One of the 96 fifties is
		// dropped, leaving 95.
		PlayerPrefs.SetInt("Player Score", 150);
		GamePlay.countRopeLong = 1;
		g.Run("wait 200");
		Assert.Equal("No.4", g.Text("RoundSortTxt"));
		int[] scores = PlayerPrefsX.GetIntArray("Stats List");
		Assert.Equal(new[] { 300, 250, 200, 150, 100 }, scores.Take(5));
		Assert.Equal(new[] { 100, 95 }, new[] { scores.Length, scores.Count(s => s == 50) });
		Assert.Equal("---Name---", PlayerPrefsX.GetStringArray("Stats Name List")[3]);
		Assert.Equal(100, PlayerPrefsX.GetIntArray("Stats Maze List").Length);
	}

	[Fact]
	public void LevelStopsAt99()
	{
		GameStart g = Play.Start();
		PlayerPrefs.SetInt("Player Level", 99);
		// This is one short of 99*99*100 + 99*20 = 982080, so the 8 points from the next game
		// would cross it if level 99 were not the cap.
		PlayerPrefs.SetInt("Player Exp", 99 * 99 * 100 + 99 * 20 - 1);
		g.Run("wait 5; click play; wait 250");
		PlayerPrefs.SetInt("Player Score", 8);
		GamePlay.countRopeLong = 1;
		g.Run("wait 250");
		Assert.Equal(99, PlayerPrefs.GetInt("Player Level"));
		Assert.Equal(0, PlayerPrefs.GetInt("Point Value"));
	}

	[Fact]
	public void PlusNeedsAPointLeftAndStopsEachStatBelow99()
	{
		GameStart g = Play.Start();
		PlayerPrefs.SetInt("Point Value", 3);
		PlayerPrefs.SetInt("Player speed", 98);
		// Speed 98 takes one tap up to 99, and the second tap is refused. Only one of the three
		// points is spent.
		g.Run("wait 5; tap 294 146; tap 294 146");
		Assert.Equal(1, g.Game().tem_speed);
		Assert.Equal("02", g.Text("pointNum"));
		// The two points left go to stamina, and the third tap finds none.
		g.Run("tap 294 179; tap 294 179; tap 294 179");
		Assert.Equal(2, g.Game().tem_stamina);
		Assert.Equal("00", g.Text("pointNum"));
	}

	[Fact]
	public void TheAimTurnsByQuadrantAndThePowerStopsAt80()
	{
		GameStart g = Play.Playing();
		FontTFollow aim = g.Get("fontT").GetComponent<FontTFollow>();
		// Each position lies in a different quadrant around the aim, giving one angle per
		// quadrant.
		foreach (var (x, y, angle) in new[] { (340, 110, 63), (340, 210, 116), (140, 210, 243), (140, 110, 296) })
		{
			g.Run($"move {x} {y}");
			Assert.Equal(angle, aim.mouseDisX);
		}
		g.Run("move 240 110");
		Assert.Equal(296, aim.mouseDisX);
		// A 25-pixel drag gives a power of 20. The far drag that follows is held at 80.
		g.Run("press 100 100; move 125 100");
		Assert.Equal(20, FontTFollow.DistanceM);
		g.Run("move 400 300");
		Assert.Equal(80, FontTFollow.DistanceM);
	}

	[Fact]
	public void TipsGrowMoreCommonAsTheLevelRises()
	{
		GameStart g = Play.Start();
		g.Run("wait 5");
		// At the starting level, five waits spawn no tips.
		Assert.Empty(Play.All("tip(Clone)"));
		GamePlay.gameLevel = 30;
		g.Run("wait 5");
		Assert.True(Play.All("tip(Clone)").Length > Play.All("wall4(Clone)").Length / 2);
	}
}
