using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the program as the README does, with typed input, in a load of its own so that its
// statics start anew; the saved settings go to a folder of the run's own.
public class Run
{
	public string output, prefs, dir = Directory.CreateTempSubdirectory ().FullName;

	public Run (string input, string savedPrefs = "", Action<Assembly, string> setup = null, params string[] args)
	{
		File.WriteAllText (Path.Combine (dir, "playerprefs.txt"), savedPrefs.Replace (' ', '\n'));
		Assembly game = new AssemblyLoadContext (null).LoadFromAssemblyPath (Path.Combine (AppContext.BaseDirectory, "Game.dll"));
		setup?.Invoke (game, dir);
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		string cwd = Directory.GetCurrentDirectory ();
		StringWriter written = new StringWriter ();
		Console.SetIn (new StringReader (input));
		Console.SetOut (written);
		Directory.SetCurrentDirectory (dir);
		try {
			game.EntryPoint.Invoke (null, new object[] { args });
		} finally {
			Console.SetIn (stdin);
			Console.SetOut (stdout);
			Directory.SetCurrentDirectory (cwd);
		}
		output = written.ToString ();
		prefs = File.ReadAllText (Path.Combine (dir, "playerprefs.txt"));
		Assert.DoesNotContain ("Exception", output);
	}

	// what the n-th "show" printed (from 0), with the lines printed after it up to the next
	public string Show (int n)
	{
		return Regex.Split (output, "^scene ", RegexOptions.Multiline) [n + 1];
	}

	// the line that the n-th "show" printed for an object
	public string Line (int n, string name)
	{
		return Regex.Match (Show (n), "^" + Regex.Escape (name) + " .*$", RegexOptions.Multiline).Value;
	}

	// the four digits of the timer
	public string Timer (int n)
	{
		return string.Concat (new[] { "second_01", "second_02", "centisecond_01", "centisecond_02" }.Select (d => Line (n, "Sprite_time_" + d).Split ('_').Last ()));
	}

	public static int Count (string text, string what) { return text.Split (what).Length - 1; }
}
