/*
 * Plays the road part of the game through Run: steering by keys, road edges and touch, the
 * scrolling road, the starting and finishing lines, potholes, road-edge rumble, damage and lives,
 * question signs, levels, winning, losing and pause. Tests mix fixed commands with Run.WaitFor and
 * Run.Until players, which act step by step until a condition holds, and Run.Do actions that check
 * or set the static Player fields and the manager instances between commands. Helpers move
 * potholes and the question sign by hand so that a test can stage one exact meeting. Each test
 * starts with a new prefs file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Driving: the road, its lines, potholes, edges, questions and levels, played from the main menu
public class RoadTests
{
	public RoadTests()
	{
		Run.NewPlayer();
	}

	/// <summary>
	/// This needs both the Playing state and Player.InPlay. InPlay is still false two seconds after
	/// Play, so waiting on this also waits past the starting line.
	/// </summary>
	static bool Playing()
	{
		return Player.Instance.PlayerState == Player.PlayerStates.Playing && Player.InPlay;
	}

	// Leaves one pothole on the road: the question sign and the other potholes go far up it, apart,
	// as a sign that touches a pothole sends it back down
	static void ClearTheRoad()
	{
		// The sign at y 2000 and the other potholes at y 1000 sit far above the car and 1000
		// apart, so during a test none of them touches another or reaches the car.
		GameObject.FindWithTag("Question").transform.position = new Vector3(0, 2000, 0);
		foreach (GameObject p in GameManager.Instance.PotholeList.Skip(1))
		{
			p.transform.position = new Vector3(0, 1000, 0);
		}
	}

	// The car waits under the pothole left on the road
	static GameObject Follow()
	{
		// Only the first pothole is followed, the one that ClearTheRoad leaves in place. While it
		// is above y -0.5, the car is moved to its x and keeps its own y, so the scrolling road
		// brings the two together; once the pothole has passed below, the car is left where it is.
		GameObject pothole = GameManager.Instance.PotholeList[0];
		if (pothole.transform.position.y > -0.5f)
		{
			Player.Instance.transform.position = new Vector3(pothole.transform.position.x, Player.Instance.transform.position.y, 0);
		}
		return pothole;
	}

	// A pothole keeps 10 units from both lines
	static void ClearOfTheLines(GameObject pothole)
	{
		// 9.99 rather than 10 allows for float rounding in the positions.
		Assert.True(Vector3.Distance(pothole.transform.position, Player.Instance.StartingLine.transform.position) >= 9.99f);
		Assert.True(Vector3.Distance(pothole.transform.position, Player.Instance.FinishingLine.transform.position) >= 9.99f);
	}

	static bool On(GameManager.Screens screen)
	{
		return GameManager.Instance.CurrentScreen == screen;
	}

	[Fact]
	public void ArrowKeysSteerTurnScreechAndWrap()
	{
		// Holding right for 0.5 s brings the car to about x 2, tilted to -99 degrees on z. Holding
		// it 1.5 s more carries the car off the right side and wraps it round to the left, between
		// -7.4 and -6.
		string output = Run.Game("click PlayButton", "wait 3", "right 0.5", Run.Do(() =>
		{
			Assert.InRange(Player.Instance.transform.position.x, 1.9f, 2.1f);
			Assert.Equal(-99f, Player.Instance.Model.transform.rotation.eulerAngles.z);
		}), "right 1.5", Run.Do(() => Assert.InRange(Player.Instance.transform.position.x, -7.4f, -6f)));
		Assert.Contains("audio: Tires plays", Run.After(output, "right 0.5"));
	}

	[Fact]
	public void HoldingARoadEdgeSteersAndLightsItsArrow()
	{
		float held = 0;
		// Holding at x 1100 presses the right road edge. The x reached is kept so that the touch
		// run below can be compared with it.
		string output = Run.Game("click PlayButton", "wait 3", "hold 1100 400 0.3", Run.Do(() => held = Player.Instance.transform.position.x));
		Assert.True(held > 0.3f);
		Assert.Contains("RightArrow (7.0, 3.0) turnleftON", Run.After(output, "hold 1100 400 0.3"));

		// A finger, which the phone also turns into the mouse, steers once, no further than the mouse
		output = Run.GameOn(new[] { "--platform", "Android" }, "click PlayButton", "wait 3", "touch 180 400 0.3", Run.Do(() => Assert.InRange(Player.Instance.transform.position.x, -held, -0.3f)));
		Assert.Contains("LeftArrow (-7.0, 3.0) turnrightON", Run.After(output, "touch 180 400 0.3"));
	}

	[Fact]
	public void RoadScrollsAndWraps()
	{
		float[] before = null;
		// The road piece heights are taken after the car is under way, to compare with them 2.5 s
		// later.
		Run.Game("click PlayButton", "wait 3", Run.Do(() => before = BackManager.Instance.BackgroundObjects.Select(b => b.transform.position.y).ToArray()), "wait 2.5", Run.Do(() =>
		{
			// Example: a piece at y 10 ends at 0. A piece at y 0 reaches -10, which counts as
			// passing, so it is expected at 0 + 20 = 20.
			float[] after = BackManager.Instance.BackgroundObjects.Select(b => b.transform.position.y).ToArray();
			// Ten units down at level 1's speed; the piece that passed -10 went back up 30
			Assert.Equal(before.Select(y => y - 10 <= -10 ? y + 20 : y - 10), after, new Near());
		}));
	}

	[Fact]
	public void StartingLineStartsTheLevelClock()
	{
		// At 2 s the car has not reached the starting line, so it is not in play, the score is 0
		// and the level marker is drawn. By 6.5 s the line is passed, the distance has begun to
		// count, and the score already exceeds it.
		string output = Run.Game("click PlayButton", "wait 2", Run.Do(() =>
		{
			Assert.False(Player.InPlay);
			Assert.Equal(0, Player.Score);
		}), "wait 4.5", Run.Do(() =>
		{
			Assert.True(Player.InPlay);
			Assert.InRange(Player.Distance, 1, 20);
			Assert.True(Player.Score > Player.Distance);
		}));
		// The level marker at 340,698 is drawn only before the starting line is crossed.
		Assert.Contains("texture LevelMarker (340, 698", Run.After(output, "wait 2"));
		Assert.DoesNotContain("texture LevelMarker (340, 698", Run.After(output, "wait 4.5"));
	}

	[Fact]
	public void PotholesHurtKeepClearOfTheLinesAndOfQuestionSigns()
	{
		GameObject pothole = null;
		// While waiting for play, every pothole is checked against both lines at each step, so a
		// pothole placed within 10 of either line fails the test.
		string output = Run.Game("click PlayButton", Run.WaitFor(() =>
		{
			// No pothole comes within 10 of either line
			foreach (GameObject p in GameManager.Instance.PotholeList)
			{
				ClearOfTheLines(p);
			}
			return Playing();
		}), Run.Do(() =>
		{
			ClearTheRoad();
			// With multiplier 3 and full health, one hit is easy to read: health falls from 100 to
			// 70 and the multiplier from 3 to 2.
			Player.Multiplier = 3;
			Player.Health = 100;
		}), Run.WaitFor(() =>
		{
			Follow();
			return Player.Health < 100;
		}), Run.Do(() =>
		{
			Assert.Equal(70, Player.Health);
			Assert.Equal(2, Player.Multiplier);
			pothole = Follow();
			// Putting the pothole on the question sign must send it back up the road, above y 15,
			// within two frames, with Resetting Position printed.
			pothole.transform.position = GameObject.FindWithTag("Question").transform.position;
		}), "wait 0.04", Run.Do(() => Assert.True(pothole.transform.position.y > 15)));
		Assert.Contains("audio: Thud plays", output);
		Assert.Contains("Resetting Position", Run.After(output, "wait 0.04"));
	}

	[Fact]
	public void PotholesSpareAnInvincibleCarAndLeaveTheMultiplierAtOne()
	{
		bool ahead = false;
		Run.Game("click PlayButton", Run.WaitFor(Playing), Run.Do(() =>
		{
			ClearTheRoad();
			// While the car is invincible, the followed pothole has to pass right through it,
			// first seen above y 0 and then below -2, with health left at 100.
			Player.Instance.PlayerState = Player.PlayerStates.Invincible;
		}), Run.WaitFor(() =>
		{
			// The car stays under the pothole until it has gone through
			float y = Follow().transform.position.y;
			ahead |= y > 0;
			return ahead && y < -2;
		}), Run.Do(() =>
		{
			Assert.Equal(100, Player.Health);
			Player.Instance.PlayerState = Player.PlayerStates.Playing;
			// With the multiplier already at 1, a hit still takes 30 health but the multiplier
			// stays at 1.
			Player.Multiplier = 1;
		}), Run.WaitFor(() =>
		{
			Follow();
			return Player.Health < 100;
		}), Run.Do(() =>
		{
			Assert.Equal(70, Player.Health);
			Assert.Equal(1, Player.Multiplier);
		}));
	}

	[Fact]
	public void RoadEdgeDrainsHealthWithARumbleWhileOnIt()
	{
		// The rumble shows as a spawned Rumble(Clone) object in the scene.
		Func<bool> rumbling = () => UnityEngine.Scene.Objects.Any(o => o.name == "Rumble(Clone)");
		float health = 0;
		// Steering right for 0.95 s puts the car on the road edge, where half a second costs 25
		// health. After steering left for 0.5 s, back on the road, half a second costs nothing and
		// the rumble object is gone.
		string output = Run.Game("click PlayButton", "wait 3", "right 0.95", Run.Do(() =>
		{
			Assert.True(rumbling());
			health = Player.Health;
		}), "wait 0.5", Run.Do(() => Assert.Equal(health - 25, Player.Health)), "left 0.5", Run.Do(() => health = Player.Health), "wait 0.5", Run.Do(() =>
		{
			Assert.False(rumbling());
			Assert.Equal(health, Player.Health);
		}));
		Assert.Contains("audio: Rumble plays", Run.After(output, "right 0.95"));
	}

	[Fact]
	public void DamageShowsUntilTheCarExplodesAndTheLastLifeLoses()
	{
		// Health set to 60, 40 and 10 brings damage sprites 1, 2 and 3. Health 0 explodes the car
		// and takes a life, 3 down to 2; the car is invincible 2.5 s later and Playing again 2.2 s
		// after that. The last player zeroes health whenever the car is Playing, asking for wait
		// 0.5 either way, until the Lose screen shows.
		string output = Run.Game("click PlayButton", "wait 3",
			Run.Do(() => Player.Health = 60), "wait 0.02",
			Run.Do(() => Player.Health = 40), "wait 0.04",
			Run.Do(() => Player.Health = 10), "wait 0.06",
			Run.Do(() => Player.Health = 0), "wait 0.1", Run.Do(() => Assert.Equal(2, Player.Lives)),
			"wait 2.5", Run.Do(() => Assert.Equal(Player.PlayerStates.Invincible, Player.Instance.PlayerState)),
			"wait 2.2", Run.Do(() => Assert.Equal(Player.PlayerStates.Playing, Player.Instance.PlayerState)),
			() => On(GameManager.Screens.Lose) ? null : Player.Instance.PlayerState == Player.PlayerStates.Playing && (Player.Health = 0) == 0 ? "wait 0.5" : "wait 0.5");
		Assert.Contains("Car (0.0, -0.9) CarDamage1", Run.After(output, "wait 0.02"));
		Assert.Contains("Car (0.0, -0.9) CarDamage2", Run.After(output, "wait 0.04"));
		Assert.Contains("Car (0.0, -0.9) CarDamage3", Run.After(output, "wait 0.06"));
		Assert.Contains("audio: Explosion plays", Run.After(output, "wait 0.1"));
		// No Car line after the explosion shows that the car is gone from the printed scene.
		Assert.DoesNotContain("Car (", Run.After(output, "wait 0.1"));
		Assert.Contains("Screen set to: Lose", output);
		Assert.Contains("label \"Game Over!\"", output.Substring(output.LastIndexOf("--- screen")));
	}

	[Fact]
	public void QuestionSignsAskAndTheAnswerRewardsOrEmptiesHealth()
	{
		QuizItem asked = null;
		int lives = 0;
		// Before the answer, health is set to 90, lives to 2 and the multiplier to 1, so that the
		// reward can be traced. The wrong answer later uses index (Correct + 1) % 3, which among
		// three answers is never the right one; Correct 2 gives index 0. It empties health, and
		// NoBut then costs a life.
		string output = Run.Game("click PlayButton", Run.Until(() => On(GameManager.Screens.Question)), Run.Do(() =>
		{
			asked = QuestionManager.Instance.PresentedQuestion;
			Player.Health = 90;
			Player.Lives = 2;
			Player.Multiplier = 1;
		}), "wait 0.1", Run.Once(() => "click " + asked.Answers[asked.Correct]), Run.Do(() =>
		{
			// 90 + 50 passes 130: a life back, health kept at 100
			Assert.Equal(3, Player.Lives);
			Assert.Equal(100, Player.Health);
			Assert.Equal(2, Player.Multiplier);
		}), "click Question", Run.Until(() => On(GameManager.Screens.Question)), Run.Do(() => lives = Player.Lives),
			Run.Once(() => "click " + QuestionManager.Instance.PresentedQuestion.Answers[(QuestionManager.Instance.PresentedQuestion.Correct + 1) % 3]),
			Run.Do(() => Assert.Equal(0, Player.Health)), "click NoBut", "wait 0.5", Run.Do(() => Assert.Equal(lives - 1, Player.Lives)));
		string question = Run.After(output, "wait 0.1");
		// Level 1 asks Level_1.xml's questions
		Assert.Contains("label \"Road Safety\"", question);
		Assert.Contains("label \"" + asked.Question + "\"", question);
		for (int i = 0; i < 3; i++)
		{
			// Each answer is a button tipped Answer 1 to Answer 3, in list order.
			Assert.Contains("button \"" + asked.Answers[i] + "\" tip \"Answer " + (i + 1) + "\"", question);
		}
		string right = Run.After(output, "click " + asked.Answers[asked.Correct]);
		Assert.Contains("image YesBut", right);
		// A right answer shows YesBut and the item's Information as the button tipped Question,
		// which is clicked next to go back to play.
		Assert.Contains("button \"" + asked.Information + "\" tip \"Question\"", right);
		Assert.Contains("Screen set to: GamePlay", Run.After(output, "click Question"));
		Assert.DoesNotContain("Called Reset Ship!", Run.After(output, "click Question"));
		Assert.Contains("audio: Explosion plays", Run.After(output, "click NoBut"));
	}

	[Fact]
	public void FinishingLinesBankTheScoreAndLeadThroughTheLevelsToWin()
	{
		int total = 0;
		GameObject pothole = null;
		string output = Run.Game("click PlayButton",
			// A life lost as the starting line comes starts the level late, so the next starting line
			// waits close behind the finishing line; a pothole that scrolled off still goes clear of both
			Run.WaitFor(() => Player.Instance.StartingLine.transform.position.y < 4), Run.Do(() => Player.Health = 0),
			Run.Until(() => Player.Instance.FinishingLine.transform.position.y < 26 && On(GameManager.Screens.GamePlay)), Run.Do(() =>
			{
				// The first pothole is put at y -6, just below the car, as the finishing line
				// comes near. By the next frame it has to be sent back above y 15 and still be
				// clear of both lines.
				pothole = GameManager.Instance.PotholeList[0];
				pothole.transform.position = new Vector3(0, -6, 0);
			}), "wait 0.02", Run.Do(() =>
			{
				Assert.True(pothole.transform.position.y > 15);
				ClearOfTheLines(pothole);
			}), Run.Until(() => Player.Level == 2), Run.Do(() =>
		{
			// By level 2 the level score has been banked: ScoreList holds only the master score,
			// and Player.Score is back at 0.
			Assert.Equal(new[] { GameManager.Instance.MasterScore }, GameManager.Instance.ScoreList);
			Assert.Equal(0, Player.Score);
			Assert.Equal(BackManager.Instance.Level2Speed, BackManager.Instance.ScrollSpeed);
		}), Run.Until(() => Player.Level == 3), Run.Do(() => Assert.Equal(BackManager.Instance.Level3Speed, BackManager.Instance.ScrollSpeed)), Run.Until(() => On(GameManager.Screens.Win) || On(GameManager.Screens.Lose)), Run.Do(() =>
		{
			// At the end, the three banked level scores add up to the master score.
			total = GameManager.Instance.ScoreList.Sum();
			Assert.Equal(GameManager.Instance.MasterScore, total);
			Assert.Equal(3, GameManager.Instance.ScoreList.Count);
		}), "wait 0.1", "click Try Again?", Run.Do(() =>
		{
			// Try Again starts over with a master score of 0 and a multiplier of 1.
			Assert.Equal(0, GameManager.Instance.MasterScore);
			Assert.Equal(1, Player.Multiplier);
		}), "click PlayButton", Run.Until(() => GameManager.Instance.CurrentScreen == GameManager.Screens.Question), "wait 0.03", Run.Do(() =>
		{
			Assert.Equal(1, Player.Level);
			Assert.Equal(BackManager.Instance.Level1Speed, BackManager.Instance.ScrollSpeed);
		}));
		// Each level asks its own quiz, and a new game starts again on level 1's
		string[] levels = output.Split("GameManager_LevelUpdateEvent: ");
		// levels[2] and levels[3] hold what was printed after the second and third level update
		// events.
		Assert.Contains("label \"Geography\"", levels[2]);
		Assert.DoesNotContain("label \"Road Safety\"", levels[2]);
		Assert.Contains("label \"Science\"", levels[3]);
		Assert.Contains("label \"Road Safety\"", Run.After(output, "wait 0.03"));
		// Level Up! has to appear after the Finish marker and before the next Get Ready!. A
		// missing label gives IndexOf -1, which falls outside that range.
		int finish = output.IndexOf("===== Finish");
		Assert.InRange(output.IndexOf("label \"Level Up!\"", finish), finish, output.IndexOf("label \"Get Ready!\"", finish));
		// Each level's textures, with a transition on reaching levels 2 and 3
		Assert.DoesNotContain("Level2", output.Substring(0, finish));
		// Level2Transition has to appear before Level2Road, and Level3Transition before
		// Level3Road.
		Assert.True(output.IndexOf(") Level2Transition") < output.IndexOf(") Level2Road"));
		Assert.True(output.IndexOf(") Level2Road") < output.IndexOf(") Level3Transition"));
		Assert.True(output.IndexOf(") Level3Transition") < output.IndexOf(") Level3Road"));
		string win = Run.After(output, "wait 0.1");
		Assert.Contains("label \"Well Done!\"", win);
		// The shown score is the total in whole thousands, by integer division: 12345 shows as 12.
		Assert.Contains("label \"You Scored: " + total / 1000 + "\"", win);
		Assert.Contains("Screen set to: MainMenu", Run.After(output, "click Try Again?"));
	}

	[Fact]
	public void LoseShowsTheScoreAndTryAgainOrQuitFollow()
	{
		// The last life goes
		Func<string> lose = () => On(GameManager.Screens.Lose) ? null : Player.Instance.PlayerState == Player.PlayerStates.Playing && (Player.Lives = 1) == 1 && (Player.Health = 0) == 0 ? "wait 0.1" : "wait 0.1";
		int score = 0, total = 0;
		// The first game is lost on level 1 after the score passes 5000, the second on level 2,
		// and that one ends with Quit Game.
		string output = Run.Game("click PlayButton", Run.Until(() => Player.Score > 5000), lose, Run.Do(() => score = Player.Score), "wait 0.04", "click Try Again?", Run.Do(() =>
		{
			Assert.Equal(0, Player.Score);
			Assert.Equal(GameManager.Screens.MainMenu, GameManager.Instance.CurrentScreen);
		}), "click PlayButton", Run.Until(() => Player.Level == 2), lose, Run.Do(() => total = GameManager.Instance.MasterScore), "wait 0.06", "click Quit Game", "wait 1");
		// The level's score on level 1, the total after it
		Assert.Contains("label \"You Scored: " + score / 1000 + "\"", Run.After(output, "wait 0.04"));
		Assert.Contains("label \"You Scored: " + total / 1000 + "\"", Run.After(output, "wait 0.06"));
		// XmlEditor.language lists the three languages in the same order as the flags.
		Assert.Equal(new[] { "English", "Italian", "Greek" }, XmlEditor.language);
		// Quit Game ends the run with Scene.End's message for scene 1, so wait 1 is never read.
		Assert.EndsWith("Scene 1 is not in this build: the run ends.\n", output);
		Assert.DoesNotContain("> wait 1", output);
	}

	[Fact]
	public void PauseFreezesTheRoadAndTheClocksAndResumeCarriesOn()
	{
		float road = 0, distance = 0;
		// After 8 s the car is well into the level. Paused for 2 s, neither the road piece nor the
		// distance moves; 0.5 s after resuming, the distance has grown by about 2, checked between
		// 1.5 and 2.5.
		Run.Game("click PlayButton", "wait 8", "click PauseButton", Run.Do(() =>
		{
			road = BackManager.Instance.BackgroundObjects[0].transform.position.y;
			distance = Player.Distance;
		}), "wait 2", Run.Do(() =>
		{
			Assert.Equal(road, BackManager.Instance.BackgroundObjects[0].transform.position.y);
			Assert.Equal(distance, Player.Distance);
		}), "click PauseButton", "wait 0.5", Run.Do(() =>
		{
			Assert.InRange(Player.Distance, distance + 1.5f, distance + 2.5f);
			Assert.NotEqual(road, BackManager.Instance.BackgroundObjects[0].transform.position.y);
		}));
	}
}

/// <summary>
/// Treats floats within 0.01 as equal, for comparing scrolled positions.
/// </summary>
class Near : System.Collections.Generic.IEqualityComparer<float>
{
	public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01f; }
	/// <summary>
	/// A fixed hash keeps values that are equal within the tolerance from ever hashing apart, so
	/// every comparison falls to Equals.
	/// </summary>
	public int GetHashCode(float f) { return 0; }
}
