// The start: dotnet run --project host -- SCENE [click NAME | press NAME | release NAME | key KEYCODE | wait SECONDS]...
using System;
using System.IO;

namespace GameHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: SCENE [click NAME | press NAME | release NAME | key KEYCODE | wait SECONDS]...");
				return 2;
			}
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
			{
				Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Directory.GetCurrentDirectory(), "game-data"));
			}
			try
			{
				foreach (string line in Game.Run(args))
				{
					Console.WriteLine(line);
				}
			}
			catch (InvalidOperationException e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			return 0;
		}
	}
}
