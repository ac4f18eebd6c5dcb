using System;
using UnityEngine;

namespace Example
{
	/// <summary>dotnet run --project example [-- SCENE]: builds scene SCENE (0 when not given) and runs
	/// the commands read from standard input until it ends.</summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
			for (string line; (line = Console.ReadLine()) != null;) Commands.Run(line, Console.Out);
		}
	}
}
