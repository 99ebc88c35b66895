using System;
using System.IO;
using System.Linq;

/// <summary>
/// Starts the garage as the console host does, from a save of the given key=value lines, and
/// plays commands on it, returning what they printed.
/// </summary>
public static class Scene
{
	public static GUIControllerGarage Start(params string[] save)
	{
		string path = Path.Combine(Path.GetTempPath(), "garage-test.save");
		File.WriteAllLines(path, save);
		return GarageScene.Build(path);
	}

	public static string Play(this GUIControllerGarage garage, params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands) { GarageScene.Play(garage, command); }
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// The nodes whose callout of the given kind is shown.
	/// </summary>
	public static int Shown(GameLevelNode[] nodes, Func<GameLevelNode, UnityEngine.GameObject> callout)
	{
		return nodes.Count(n => callout(n).activeSelf);
	}
}
