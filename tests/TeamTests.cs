/*
 * Plays the co-op team, arena and territory flows end to end through a Harness, asserting label
 * text and which panels are active after each step. Until runs single frames until a condition
 * holds, and Row finds a hero row in a grid. Steps that wait on matching or polling replies run
 * with session.FrameDelay at 20, and it is set back to 0 for plain clicks and direct handler
 * calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Co-op team, PVP arena and territory, each from the start.</summary>
public class TeamTests
{
	/// <summary>Runs frames until the screen shows what a poll brings.</summary>
	static void Until(Harness h, Func<bool> shown)
	{
		// Stops at most after 200 frames, or as soon as the condition holds, so a condition
		// already true costs no frames.
		for (int i = 0; i < 200 && !shown(); i++) h.Run("wait 1");
		// Rechecks after the loop and passes the whole log as the failure message, so a timeout
		// shows what the game printed.
		Assert.True(shown(), h.log.ToString());
	}

	/// <summary>
	/// Walks the grid's direct children in order, skips rows whose wj is null and returns the first
	/// match; First throws if no row matches, failing the test.
	/// </summary>
	static MyWujiangPref Row(GameObject grid, Func<Wujiang, bool> which) =>
		grid.transform.Cast<Transform>().Select(t => t.GetComponent<MyWujiangPref>()).First(m => m.wj != null && which(m.wj));

	[Fact]
	public void TeamIsMatchedStartedAndTheLeadersPickConfirmed()
	{
		using var h = new Harness();
		h.Start();
		var t = TeamManager._instance;
		h.Run("click SGGameManager.OnClickTeam");
		h.Run("click TeamLeiClick#1.OnClick", "click TeamCengClick#2.OnClick");
		// The expected map label is the text of the first category row's first child label
		// followed by the layer suffix, so it follows whatever the grid was filled with.
		Assert.Equal(t.leigrid.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text + "第三层", t.currentmapL.text);

		h.session.FrameDelay = 20;
		h.Run("click TeamManager.Match");
		Assert.Equal("取消", t.matchorno.text);
		// The second match label starts empty; the first queue update fills it, which is why the
		// wait keys on it being non-empty.
		Until(h, () => t.matchl2.text != string.Empty);
		Assert.Equal("前面还有2人排队", t.matchl2.text);
		Until(h, () => t.teamInter.activeSelf);
		Assert.Equal("青龙祠第三层", t.teaminterMapl.text);
		Assert.Equal(("队长", "诸葛亮", "准备"), (t.teamclicks[0].zb.text, t.teamclicks[1].uname.text, t.teamclicks[1].zb.text));
		Assert.Equal("开始", t.zborstart.text);

		h.session.FrameDelay = 0;
		h.Run("click TeamManager.StartOrZhunbei");
		Assert.True(t.choosewj.activeSelf);
		var zhaoyun = Row(t.choosewjGrid, w => w.name == "赵云");
		// Called directly rather than through a script click, so one frame is run before the
		// selection icon is checked.
		zhaoyun.OnClick();
		h.Run("wait 1");
		Assert.True(zhaoyun.selecticon.gameObject.activeSelf);
		Assert.Equal("1P", t.teamchuzhanlist[0].userpos.text);
		h.Run("click TeamManager.TeamChooseSure");
		Assert.Equal(("刘备", "已确认"), (t.choosewjplayers[0].uname.text, t.choosewjplayers[0].zt.text));
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	[Fact]
	public void AnOpenTeamIsBuiltAndTheTickedFriendInvited()
	{
		using var h = new Harness();
		var sent = new StringWriter();
		// Captures every request the server receives, so the exact outgoing lines can be matched
		// below.
		h.server.Log = sent;
		h.Start().Run("click SGGameManager.OnClickTeam", "click TeamLeiClick#1.OnClick", "click TeamCengClick#2.OnClick",
			"click TeamManager.OpenTeamBuildInTer", "click UIToggle.OnClick", "click TeamManager.TeamBuild");
		// The lowercase-letters-then-digit part is left open by the pattern; the layer 3 and open
		// flag, and the line end, are pinned.
		Assert.Matches(@"testpa=teambuild,[a-z]+\d\|3,open" + Environment.NewLine, sent.ToString());
		Assert.True(TeamManager._instance.teamInter.activeSelf);
		h.Run("click TeamManager.OnClickInvite", "click UIToggle#1.OnClick", "click TeamManager.Invite");
		// Only the ticked friend's id must appear in an invite request line.
		Assert.Contains("testpa=teaminvite,20002" + Environment.NewLine, sent.ToString());
	}

	[Theory]
	[InlineData("vic", "胜利", "赵云", "胜利 1:0")]
	[InlineData("def", "失败", "甘宁", "失败 0:1")]
	public void ArenaShowsRankMatchesDraftsAndFightsTheSeries(string end, string result, string winner, string tally)
	{
		// The series' one fight ends as given: won by 赵云, or lost to the opponent's 甘宁.
		using var h = new Harness(File.ReadLines(Path.Combine(AppContext.BaseDirectory, "replies.txt"))
			.Where(l => l.StartsWith("pvpmatching\t")).Select(l => l.Replace("###vic", "###" + end)).ToArray());
		h.Start();
		var p = PvpTeamManager._instance;
		h.Run("click SGGameManager.OnClickJingji");
		Assert.Equal(("1320", "黄金2", "20胜9负", "勋章x70 宝石x10"), (p.pointl.text, p.duanweil.text, p.shengful.text, p.meirijiangli.text));
		h.Run("click PvpTeamManager.OnClickRank");
		Assert.Equal(3, p.rankGrid.transform.childCount);
		Assert.Equal("吕布 Lv.60", p.rankGrid.transform.GetChild(0).GetComponent<PvpRankPref>().pname.text);
		Assert.Equal("8", p.myrankl.text);
		h.Run("click PvpTeamManager.Back");
		Assert.True(p.main.activeSelf);

		h.session.FrameDelay = 20;
		h.Run("click PvpTeamManager.MatchOrCancel");
		Assert.Equal("取消", p.matchorcancel.text);
		Until(h, () => p.banpickInter.activeSelf);
		Assert.Equal(("孙权 Lv.32", "请选择武将"), (p.team2name.text, p.bptip.text));

		h.session.FrameDelay = 0;
		// Picks by wujiangid rather than by position, so the check below can expect that hero in
		// the player's first slot.
		Row(p.wjpickGrid, w => w.wujiangid == 1).OnClick();
		h.Run("wait 1");
		Assert.Equal("赵云", p.bplist1[0].wjname.text);
		h.Run("click PvpTeamManager.BpSure");
		Assert.Equal("等待对方选将", p.bptip.text);
		Assert.False(p.bpsurebtn.activeSelf);

		// The next poll brings the series: its report row, then the fight itself, then the tally.
		h.session.FrameDelay = 20;
		Until(h, () => p.zhanbaoInter.activeSelf);
		// Fetched once and reused: the same report row first shows the fight in progress, then its
		// result.
		var row = p.zbGrid.transform.GetChild(0).GetComponent<ZhanbaoPref>();
		Assert.Equal(("第1场", "对战中"), (row.zbname.text, row.vicordef.text));
		Until(h, () => p.zbresult.text != string.Empty);
		Assert.Equal((result, winner, tally), (row.vicordef.text, row.zbtime.text, p.zbresult.text));
		// After the series the current arena team reference is cleared.
		Assert.Null(SGManager._instance.currentPvpteam);
		Assert.True(p.zbbackbtn.activeSelf && SGManager._instance.sggame.activeSelf);

		h.Run("click ZhanbaoPref.Huifang");
		Assert.True(SGManager._instance.ishuifang && SGManager._instance.zhandou.activeSelf);
		// A replay runs in the fight screen with ishuifang set; the wait ends when the replay
		// reports it is over.
		Until(h, () => ZhandouManager._instance.ishuifangover);
		h.Run("tap", "click PvpTeamManager.BackMain");
		Assert.True(p.main.activeSelf && SGManager._instance.sggame.activeSelf);
		// Both cases expect the same points, rank and record, so these figures are taken from the
		// reply rather than worked out from the fight's end.
		Assert.Equal(("1345", "7", "21胜9负"), (p.pointl.text, p.rankl.text, p.shengful.text));
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	/// <summary>Leaving the draft stops the poll at once: a poll due on the next frame would bring the draft back.</summary>
	[Fact]
	public void LeftDraftStaysClosed()
	{
		// A single scripted reply that keeps the match in the draft stage, so any later poll would
		// reopen the draft.
		using var h = new Harness("pvpmatching\tpstr=10001_30003_0_0_刘备_孙权_30_32_0_bp_30______________");
		var p = PvpTeamManager._instance;
		h.Start().Run("click SGGameManager.OnClickJingji");
		h.session.FrameDelay = 20;
		h.Run("click PvpTeamManager.MatchOrCancel");
		// Waiting until matchingTimer passes 0.9 puts the quit just before the next poll is due.
		Until(h, () => p.banpickInter.activeSelf && p.matchingTimer > 0.9f);
		p.PvpQuit();
		System.Threading.Thread.Sleep(100); // the quit's reply arrives; the next frame comes a tenth of a second later, when the poll is due
		h.Run("wait 1");
		// Both the main panel shown and the draft hidden are required; either alone would pass
		// with the draft half restored.
		Assert.True(p.main.activeSelf && !p.banpickInter.activeSelf);
	}

	[Fact]
	public void TerritoryShowsStrongholdsReportsRankingAndPopulation()
	{
		using var h = new Harness();
		h.Start();
		var g = SGGameManager._instance;
		h.Run("click SGGameManager.Chuzheng", "click SGGameManager.Gongdazhudi");
		Assert.True(g.gongdazhudi.activeSelf && g.zhudimain.activeSelf && !g.chuzhengMain.activeSelf);
		Assert.Equal(("0/3", "1450", "宝石x11 荣誉x50"), (g.jiponum.text, g.zhudijifen.text, g.zhudijifenjiangli.text));
		// Index 2 of the enemy strongholds, expected to be the one named in the assertion below.
		var zhangliao = g.zhudienemyprefs[2];
		Assert.Equal(("张辽", "攻打"), (zhangliao.uname.text, zhangliao.gongdal.text));
		zhangliao.Gongda();
		h.Run("wait 1");
		Assert.Equal("Lv.32 张辽", g.targetlvandname.text);
		Assert.True(g.zhudiputongjingongbtn.activeSelf);
		h.Run("click SGGameManager.CloseZhudixiangxi", "click SGGameManager.UpdateGongdazhudi");
		// After closing the detail and refreshing, the beaten count rises from 0 to 1 and the same
		// row's button label changes.
		Assert.Equal(("1/3", "已击破"), (g.jiponum.text, zhangliao.gongdal.text));

		h.Run("click SGGameManager.OnClickZhudizhanbao");
		Assert.Equal(new[] { "胜利", "失败" }, g.zhanbaoGrid.transform.Cast<Transform>().Select(r => r.GetComponent<ZhanbaoPref>().vicordef.text));
		// The revenge button shows only on the first, won report row, not on the lost one.
		Assert.Equal(new[] { true, false }, g.zhanbaoGrid.transform.Cast<Transform>().Select(r => r.GetComponent<ZhanbaoPref>().fuchoubtn.activeSelf));
		h.Run("click ZhanbaoPref.Fuchou");
		Assert.True(g.zhudixiangxiInter.activeSelf);
		h.Run("click SGGameManager.CloseZhudixiangxi");
		h.Run("click SGGameManager.OnClickZhudipaihang");
		Assert.Equal(10, g.zhudipaihangGrid.transform.childCount);
		Assert.Equal("吕布 Lv.40", g.zhudipaihangGrid.transform.GetChild(0).GetComponent<ZhudiPaihangPref>().pname.text);
		// The player's own rank label shows the capped text rather than a number.
		Assert.Equal("999+", g.zhudiphmyrankl.text);
		h.Run("click SGGameManager.OpenZhudiMeizhoujiangli");
		Assert.Equal("传奇", g.zhudimeizhougrid.transform.GetChild(0).GetComponent<Zhudimeizhoujianglipref>().duanwei.text);

		h.Run("click SGGameManager.Fanhui", "click SGGameManager.Guoguanzhanjiang");
		// Reached from the territory screen via Fanhui, so the stage panel must fill its progress
		// and stage type labels fresh.
		Assert.Equal(("B", "B+", "骑兵关"), (g.currentjindu.text, g.maxjindu.text, g.guanqiatype.text));
		h.Run("click SGGameManager.AdZhongzhi"); // its reply carries the shipped (level 1) player state
		Assert.Equal(("10", "51/61"), (g.zhongzhinum.text, g.renkounum.text));
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}
}
