// Issue: build, the start and the boot to the main menu.
using System.IO;
using GameHost;
using Xunit;

namespace GameTests
{
	public class BootTests : GameTest
	{
		[Fact]
		public void BootReachesMainAndShowsTheSavedCashAndName()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Assert.Equal("main", UnityEngine.Application.loadedLevelName);
				Assert.Equal("3,000", Game.Label("BtnCash"));
				Assert.Equal("PLAYER", Game.Label("BtnPlayerInfo"));
				SaveData.Instance.Cash = 123456;
				SaveData.Instance.PlayerName = "ACE";
				SaveData.Instance.Save();
			});
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Assert.Equal("123,456", Game.Label("BtnCash"));
				Assert.Equal("ACE", Game.Label("BtnPlayerInfo"));
				Assert.Equal("0 / 395", Game.Label("RootStarScore"));
			});
		}
	}
}
