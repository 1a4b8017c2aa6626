using Xunit;

public class StartTests
{
	[Fact]
	public void NewPlayerLogsInCreatesAndReachesTheMainScreen()
	{
		using var h = new Harness();
		Assert.Equal("一区", SGStartManager._instance.currentserverl.text);
		h.Start();
		Assert.True(SGManager._instance.sggame.activeSelf);
		Assert.False(SGManager._instance.startgame.activeSelf);
		Assert.Equal("10001", SGManager._instance.id);
		Assert.Equal(3, SGManager._instance.wujiangs.Count);
		Assert.Equal("刘备", SGGameManager._instance.username.text);
		Assert.Equal("500", SGGameManager._instance.ckdia.text);
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}
}
