using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game of src/Main.cs through the text host, with a script of commands and checks between them
public static class Run
{
	// Commands are strings; an Action runs between two commands, where a test looks at or sets the game
	public static string Game(params object[] script)
	{
		return GameOn(new string[0], script);
	}

	public static string GameOn(string[] args, params object[] script)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		Console.SetIn(new Script(script));
		try
		{
			global::Game.Main(args);
		}
		finally
		{
			Console.SetOut(console);
			// A failed check stops the run midway: end it, so the next test loads a new scene
			if (!UnityEngine.Scene.ended)
			{
				UnityEngine.Application.Quit();
			}
		}
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	// What was printed from this command up to the next one
	public static string After(string output, string command)
	{
		int start = output.IndexOf("> " + command + "\n");
		Assert.True(start >= 0, "no command " + command);
		int end = output.IndexOf("\n> ", start + 2);
		return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
	}

	// Checks or sets the game between two commands
	public static Action Do(Action action)
	{
		return action;
	}

	// Plays as a player would until done: answers right (or wrong), goes on from the feedback, steers
	// round the potholes ahead
	public static Func<string> Until(Func<bool> done)
	{
		return () =>
		{
			if (UnityEngine.Scene.ended || done())
			{
				return null;
			}
			Assert.NotEqual(GameManager.Screens.Lose, GameManager.Instance.CurrentScreen);
			if (GameManager.Instance.CurrentScreen == GameManager.Screens.Question)
			{
				QuizItem q = QuestionManager.Instance.PresentedQuestion;
				return "click " + q.Answers[q.Correct];
			}
			if (GameManager.Instance.CurrentScreen == GameManager.Screens.Feedback)
			{
				return "click Question";
			}
			UnityEngine.Vector3 car = Player.Instance.transform.position;
			foreach (UnityEngine.GameObject pothole in GameManager.Instance.PotholeList)
			{
				UnityEngine.Vector3 p = pothole.transform.position;
				if (p.y > car.y - 0.5f && p.y < car.y + 4 && Math.Abs(p.x - car.x) < 1.3f)
				{
					bool left = p.x > car.x ? car.x > -2.4f : car.x > 2.4f;
					return left ? "left 0.1" : "right 0.1";
				}
			}
			// and goes for the question sign ahead
			UnityEngine.Vector3 sign = UnityEngine.GameObject.FindWithTag("Question").transform.position;
			if (sign.y > car.y && sign.y < car.y + 12 && Math.Abs(sign.x - car.x) > 0.4f)
			{
				return sign.x < car.x ? "left 0.1" : "right 0.1";
			}
			return "wait 0.08";
		};
	}

	// A command worked out when its turn comes
	public static Func<string> Once(Func<string> command)
	{
		bool done = false;
		return () =>
		{
			if (done)
			{
				return null;
			}
			done = true;
			return command();
		};
	}

	// Lets the game run until done, a frame at a time
	public static Func<string> WaitFor(Func<bool> done)
	{
		return () =>
		{
			if (UnityEngine.Scene.ended || done())
			{
				return null;
			}
			Assert.NotEqual(GameManager.Screens.Lose, GameManager.Instance.CurrentScreen);
			return "wait 0.02";
		};
	}

	// A new prefs file, so a run starts as a new player's first
	public static void NewPlayer()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
	}

	class Script : TextReader
	{
		Queue<object> items;

		public Script(object[] script)
		{
			items = new Queue<object>(script);
		}

		public override string ReadLine()
		{
			while (items.Count > 0)
			{
				object item = items.Peek();
				if (item is Func<string> player)
				{
					string command = player();
					if (command != null)
					{
						return command;
					}
					items.Dequeue();
					continue;
				}
				items.Dequeue();
				if (item is Action check)
				{
					check();
				}
				else
				{
					return (string)item;
				}
			}
			return null;
		}
	}
}
