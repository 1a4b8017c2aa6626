/*
 * Drives a Harness through the start screens with scripted clicks and typed input, then reads UI
 * state back through the managers' static _instance fields. Each test builds its own Harness in a
 * using declaration, so it is disposed when the test ends.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void NewPlayerLogsInCreatesAndReachesTheMainScreen()
	{
		using var h = new Harness();
		// Checked before Start, so this is the server label the start screen shows before the
		// player chooses one.
		Assert.Equal("一区", SGStartManager._instance.currentserverl.text);
		h.Start();
		Assert.True(SGManager._instance.sggame.activeSelf);
		Assert.False(SGManager._instance.startgame.activeSelf);
		Assert.Equal("10001", SGManager._instance.id);
		Assert.Equal(8, SGManager._instance.wujiangs.Count);
		Assert.Equal("刘备", SGGameManager._instance.username.text);
		Assert.Equal("500", SGGameManager._instance.ckdia.text);
		// Only the text between the first and any second init, marker is checked; with no marker
		// at all, index 1 throws and the test fails.
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	[Fact]
	public void A_nickname_with_a_symbol_is_not_sent()
	{
		using var h = new Harness();
		h.Run("click SGStartManager.OnClickStartGame", "click SGStartManager.OnClickLogin",
			"type SGStartManager.createinput 刘备!", "click SGStartManager.CreateSure");
		Assert.Equal("昵称只能是汉字字母和数字组成", AllSTipManager._intance.tiplabel.text);
		Assert.False(SGManager._instance.sggame.activeSelf);
	}

	[Fact]
	public void PlayerPicksAServerAndLogsInWithAnAccount()
	{
		using var h = new Harness();
		h.Run("click SGStartManager.GetServiceList", "click ServerListPref#1.OnClick");
		Assert.Equal("二区", SGStartManager._instance.currentserverl.text);
		h.Run("click SGStartManager.OnClickStartGame", "click SGStartManager.ChangeId",
			"type SGStartManager.loginidinput 1380000", "type SGStartManager.loginpswinput 123456",
			"click SGStartManager.ChangeIdLogin");
		// A seven-digit account is refused and the game screen stays closed; the retry with eleven
		// digits gets through and is stored under sanguoid.
		Assert.Equal("帐号长度需要是11位", AllSTipManager._intance.tiplabel.text);
		Assert.False(SGManager._instance.sggame.activeSelf);
		h.Run("type SGStartManager.loginidinput 13800000000", "click SGStartManager.ChangeIdLogin");
		Assert.True(SGManager._instance.sggame.activeSelf);
		Assert.Equal("13800000000", UnityEngine.PlayerPrefs.GetString("sanguoid"));
	}
}
