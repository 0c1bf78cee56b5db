// Test support: each test starts the game afresh on its own temporary data folder, one test at a time.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataDir;

		protected GameTest()
		{
			DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataDir);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			GameHost.Game.Restart();
		}

		public void Dispose()
		{
			Directory.Delete(DataDir, true);
		}
	}
}
