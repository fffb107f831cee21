// The start (the host stand-in): plays Unity's player and the Android launcher for the scripts, and nothing more.
// It loads 0_Awake, runs the player loop in real time and runs the commands typed on stdin between frames.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		try { new Settings(args).Apply(); }
		catch (Exception e) { Console.Error.WriteLine(e.Message); return 2; }
		Scenes.Register();
		EngineHost.AndroidHandler = Launcher.Handle;
		var typed = new ConcurrentQueue<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) typed.Enqueue(l); }) { IsBackground = true }.Start();
		Console.WriteLine(Commands.Help);
		Application.LoadLevel("0_Awake");
		while (!EngineHost.QuitRequested && !Commands.QuitTyped)
		{
			string line;
			while (!Commands.QuitTyped && !EngineHost.QuitRequested && typed.TryDequeue(out line))
			{
				string o = Commands.Run(line);
				if (o != "") Console.WriteLine(o);
			}
			Commands.Tick();
		}
		Environment.Exit(0);
		return 0;
	}
}
