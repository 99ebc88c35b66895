// Starts the garage scene and plays the commands typed on standard input, one a line, until the
// input ends, the garage quits or a mission level is loaded; then saves the progress to the file
// given by --save PATH or GARAGE_SAVE (garage.save by default), where the next run resumes.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int option = Array.IndexOf(args, "--save");
		string savePath = option >= 0 && option + 1 < args.Length ? args[option + 1] : Environment.GetEnvironmentVariable("GARAGE_SAVE") ?? "garage.save";
		GUIControllerGarage garage = GarageScene.Build(savePath);
		string line;
		while (!GarageScene.Ended && (line = Console.ReadLine()) != null)
		{
			Console.Out.WriteLine("> " + line);
			GarageScene.Play(garage, line);
		}
		PlayerPrefs.Save();
	}
}
