using UnityEngine;
using Xunit;

/// <summary>One short test a job of shared/JOBS.md, played through the example's scene.</summary>
public class JobTests
{
	[Fact]
	public void StartUpLoadsTheStockAndShowsItOnTheMacAnswer()
	{
		using (Game game = new Game())
		{
			Assert.Contains("AndroidMgr.initShare()", game.Output);
			Assert.Equal(300, Game.Data.getBadmintonCount());
			Assert.Equal("00300", Game.Label("BadmintonCount"));
			Assert.Equal("00", Game.Label("PerfectCount"));
			Assert.True(Game.Data.getMacAddress() != "macaddress");
			Assert.NotNull(Resources.Load("Cloud/cloud-10"));
		}
	}

	[Fact]
	public void SingleRoundEndsOnTheScoreScreen()
	{
		using (Game game = new Game())
		{
			game.Name();
			game.Tutorial();
			game.Play(Game.Perfect);
			game.Wait(12);
			Assert.Equal("Score15", Game.Get<UISprite>("But").spriteName);
			Assert.Equal(408, Game.Data.getCurrentScore());
			Assert.Equal("0409", Game.Label("Score"));
		}
	}
}
