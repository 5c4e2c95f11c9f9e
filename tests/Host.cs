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
				object item = items.Dequeue();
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
