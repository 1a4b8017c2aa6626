/*
 * Drives the main screen through the session harness. Each test builds an init reply from the
 * shipped one with a few fields swapped, starts the harness, clicks through panels, and checks
 * labels, grid rows and the player's resources. Init replaces whole key=value fields; Shipped
 * reads one field back; Ziyuan and Holding build edited resource and item fields from the shipped
 * values. Handlers called directly on a row component bypass Run, so the tests follow those calls
 * with Settle before asserting. Tipped accepts a tip that is on screen or still queued, because a
 * later tip waits while an earlier one shows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainScreenTests
{
	/// <summary>The shipped init reply with the given key=value fields put in place of its own.</summary>
	static string Init(params string[] fields)
	{
		// Takes the first shipped line that starts with the init action and splits it at tabs.
		// Element 0 is the action name and the rest are key=value fields, so each call re-reads
		// the file and starts from the unedited reply.
		var init = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "replies.txt")).First(l => l.StartsWith("init\t")).Split('\t').ToList();
		foreach (var f in fields)
		{
			// Drops every field with the same key before appending, so the given value wins and
			// the key stays single. For example, Init("pstr4=x") removes the shipped pstr4 entry
			// and adds pstr4=x at the end. A key the shipped reply lacks is simply added.
			init.RemoveAll(x => x.StartsWith(f.Split('=')[0] + "="));
			init.Add(f);
		}
		// Rejoined with tabs, which is the reply-line form that Harness hands to the server.
		return string.Join("\t", init);
	}

	/// <summary>The shipped init's field (without its key).</summary>
	static string Shipped(string key) => Init().Split('\t').First(x => x.StartsWith(key + "=")).Substring(key.Length + 1);

	/// <summary>The shipped player resources with field i (0 hunshi, 1 baoshi, 32 level) set to v.</summary>
	static string Ziyuan(int i, string v)
	{
		// The resource values are separated by underscores. An index past the shipped count
		// throws, so only existing positions can be set.
		var s = Shipped("userziyuan").Split('_');
		s[i] = v;
		return "userziyuan=" + string.Join("_", s);
	}

	/// <summary>The shipped items and one more, held num times.</summary>
	static string Holding(string item, int num = 1) => "userdaoju=" + Shipped("userdaoju") + "|nomap," + item + "," + num + "," + item + ",0,0,0,0";

	/// <summary>
	/// Every main-screen test enters through here, passing its replies on to Harness in front of
	/// the shipped ones.
	/// </summary>
	static Harness Start(params string[] replies)
	{
		var h = new Harness(replies);
		h.Start();
		// A failed start, login, create or init stops the test here instead of surfacing as a
		// confusing label mismatch later.
		Assert.True(SGManager._instance.sggame.activeSelf && SGGameManager._instance.main.activeInHierarchy);
		return h;
	}

	/// <summary>
	/// Rows are taken by transform order, so index 0 is the first child the screen created.
	/// </summary>
	static T Row<T>(GameObject grid, int i) where T : Component => grid.transform.GetChild(i).GetComponent<T>();

	/// <summary>
	/// A single wait command, used after a handler is called directly rather than through Run, so
	/// its effects are in place before the asserts.
	/// </summary>
	static Harness Settle(Harness h) => h.Run("wait 1");

	/// <summary>Whether the tip shows or waits its turn.</summary>
	static bool Tipped(string s) => AllSTipManager._intance.tiplabel.text == s || AllSTipManager._intance.tips.Contains(s);

	[Fact]
	public void MainScreenSignInTopUpRewardsAndTalk()
	{
		// The init reply carries a one-NPC main screen with a three-step dialogue and two quest
		// steps, two top-up achievements, and a top-up event in pstr4.
		using var h = Start(Init(
			"userzhujiemian=1|1,洛阳,0|1,老者,主公请留步,请讲_dia_2,告辞_close.2,老者,黄巾作乱 请主公出兵,遵命_over_1.3,老者,主公保重,好_close|1,初入洛阳,与老者交谈,1_1.2,出兵平乱,攻下第一关,14_1|1,老者,1,1|1",
			"userachieve=" + Shipped("userachieve") + "|10001,首充礼,充值6元,2,宝石x60,6,6|10006,累计充值,累计充值1666魂石,1,宝石x1000,6,1666",
			"pstr4=充值回馈_充值得宝石_1_4102444800_0_chongzhi"));
		var g = SGGameManager._instance;
		// Gold, gems and supplies come from the shipped resources; the supplies show as current
		// over maximum.
		Assert.Equal(("20000", "500", "120/130"), (g.gold.text, g.diamond.text, g.liangcao.text));
		Assert.True(g.mailnewTip.activeSelf);

		h.Run("click SGGameManager.OnClickQiandao");
		var q = QiandaoManager._instance;
		// One day signed and seven reward rows. The first, already-taken row is dimmed to alpha
		// 0.5 while the second stays at 1.
		Assert.Equal((true, "已签到1天", 7), (g.qiandao.activeSelf, q.qiandaotianshu.text, q.qiandaogrid.transform.childCount));
		Assert.Equal(("金币", 0.5f, 1f), (Row<ZhandouResultItem>(q.qiandaogrid, 0).itemname.text,
			Row<UISprite>(q.qiandaogrid, 0).alpha, Row<UISprite>(q.qiandaogrid, 1).alpha));
		h.Run("click QiandaoManager.QiandaoBack", "click SGGameManager.Huodong");

		// Opens the only event, the top-up event from pstr4, whose progress reads 6 of the larger
		// 1666 target.
		Row<HuodongPref>(g.huodongGrid, 0).OnClick();
		Assert.Equal(("充值回馈", "6/1666"), (g.huodongname.text, g.currentchongzhi.text));
		var reward = Row<ChongzhihuikuiPref>(g.chongzhihuikuiGrid, 0);
		Assert.Equal("领取", reward.hkjindu.text);
		// Claiming the 6-yuan reward, which is listed as gems x60, raises gems from the shipped
		// 500 to 560.
		reward.OnClickGet();
		Settle(h);
		Assert.Equal(("已领取", 560), (Row<ChongzhihuikuiPref>(g.chongzhihuikuiGrid, 0).hkjindu.text, SGManager._instance.userziyuan.baoshi));
		h.Run("click SGGameManager.HuodongBack");

		var npc = Row<SGChangjingBtnPref>(SGZhujiemianManager._instance.btngrid, 0);
		// The exclamation mark shows while the NPC still has talk for the current quest.
		Assert.True(npc.tanhao.gameObject.activeSelf);
		npc.OnClick();
		var d = SGDiaAndChooseManager._instance;
		Assert.Equal(("老者", "主公请留步", 2), (d.dianame.text, d.diacontent.text, d.choosegrid.transform.childCount));
		// Takes the first choice twice. After that, the dialogue shows its third line and the main
		// quest description shows the second step's goal, and the mark moves from the NPC to the
		// campaign button.
		h.Run("click SGDiaAndChooseManager.OnClickChoose 0", "click SGDiaAndChooseManager.OnClickChoose 0");
		Assert.Equal(("主公保重", "攻下第一关", true), (d.diacontent.text, SGManager._instance.zhuxiandesc.text, SGManager._instance.chuzhengTanhao.activeSelf));
		Assert.False(Row<SGChangjingBtnPref>(SGZhujiemianManager._instance.btngrid, 0).tanhao.gameObject.activeSelf);
		// The third line's only choice closes the dialogue panel and leaves a gold tip.
		h.Run("click SGDiaAndChooseManager.OnClickChoose 0");
		Assert.False(d.diainter.activeSelf);
		Assert.True(Tipped("获得金币x100"));
	}

	[Fact]
	public void GuideStepFiveNarratesWhenLeavingTheGenerals()
	{
		using var h = Start(Init(Holding("引导", 5), Ziyuan(32, "1")));
		// A non-zero frame delay with a 40-frame wait, so that time-driven narration has frames in
		// which to appear.
		h.session.FrameDelay = 20;
		h.Run("click MyWujiangsManager.MyWujiangsBack", "wait 40");
		var line = SGManager._instance.pangbaitable.transform.GetChild(0).GetComponent<UILabel>();
		Assert.Equal("现在你已经熟悉如何指挥了，就此踏上一统天下的道路吧。", line.text);
		// A one-line narration label is expected to be 36 high.
		Assert.Equal(36, line.height);
	}

	[Fact]
	public void FriendRequestIsAgreedAndTheFriendGetsAMessage()
	{
		using var h = Start();
		var f = FriendsManager._instance;
		// The listening click and three waits let a system message arrive and show in the system
		// label.
		h.Run("click FriendsManager.Listening", "wait 3");
		Assert.Equal("张辽:天下大势 合久必分", AllSTipManager._intance.syslabel.text);
		h.Run("click FriendsManager.OpenFriend");
		Assert.Equal("好友(0/60)", f.friendListType.text);
		h.Run("click FriendsManager.InitAddInter");
		Assert.Equal("赵云 Lv.25", Row<TuijianOrSearchFirenPref>(f.tuijianorsearchGrid, 0).fname.text);
		var request = Row<FriendRequest>(f.requestGrid, 0);
		Assert.Equal("你好 我是关羽", request.content.text);
		// Agreeing removes the request row, and the friend count goes from 0/60 to 1/60 after
		// Init.
		request.Yes();
		Settle(h);
		Assert.Equal(0, f.requestGrid.transform.childCount);

		h.Run("click FriendsManager.Init");
		Assert.Equal("好友(1/60)", f.friendListType.text);
		Row<FriendlistPref>(f.friendlistGrid, 0).OnClick();
		Assert.Equal("关羽 Lv.30", f.chatFriendName.text);
		h.Run("type FriendsManager.sendInput 二弟好", "click FriendsManager.SendmessageToFriend");
		// Only active chat rows count. Assert.Single then requires that exactly the sent line is
		// shown.
		var shown = Enumerable.Range(0, f.chatlistGrid.transform.childCount).Select(i => Row<FriendChatMsg>(f.chatlistGrid, i))
			.Where(m => m.gameObject.activeSelf).ToList();
		Assert.Equal("二弟好", Assert.Single(shown).content.text);
	}

	[Fact]
	public void MailAttachmentIsTaken()
	{
		using var h = Start();
		var g = SGGameManager._instance;
		h.Run("click SGGameManager.Mail");
		var mail = Row<MailPref>(g.mailGrid, 0);
		Assert.Equal(("欢迎", "7分"), (mail.mailname.text, mail.shengyutime.text));
		mail.OnClick();
		Assert.Equal("欢迎主公", g.maildesc.text);
		h.Run("click SGGameManager.MailGet");
		// Taking the attachment empties the list and adds 100 gold: 20000 + 100 = 20100.
		Assert.Equal((0, true, 20100), (g.mailGrid.transform.childCount, Tipped("获得金币x100"), SGManager._instance.userziyuan.gold));
		h.Run("click SGGameManager.Chuzheng");
		// The gold label is checked after moving to the campaign screen, where it reads the
		// updated total.
		Assert.Equal("20100", g.gold.text);
	}

	[Fact]
	public void FinishedTaskAndAchievementAreClaimed()
	{
		// Changes the daily-login task's field after 一次 from 0 to 2, and gives a single
		// achievement record with 2 in the same position. The test then expects 领取 on both rows.
		using var h = Start(Init("usertask=" + Shipped("usertask").Replace("一次,0,", "一次,2,"), "userachieve=1,初出茅庐,达到2级,2,宝石x10,2,2"));
		var g = SGGameManager._instance;
		Assert.True(g.tasknewTip.activeSelf);
		h.Run("click SGGameManager.OnClickTask");
		Assert.True(g.task.activeSelf);
		Assert.Equal(("每日登录", "领取"), (Row<TaskPrefManager>(g.taskGrid, 0).taskName.text, Row<TaskPrefManager>(g.taskGrid, 0).taskJindu.text));
		Row<TaskPrefManager>(g.taskGrid, 0).OnClickGet();
		Settle(h);
		Assert.Equal("已领取", Row<TaskPrefManager>(g.taskGrid, 0).taskJindu.text);
		// The task reward is 100 gold on the shipped 20000.
		Assert.Equal(20100, SGManager._instance.userziyuan.gold);
		Assert.True(g.achiveinternewtip.activeSelf);
		// Switches the same grid to achievements, so row 0 is now the one achievement record.
		h.Run("click SGGameManager.UpdateShowAchieve");
		Row<TaskPrefManager>(g.taskGrid, 0).OnClickGet();
		Settle(h);
		Assert.Equal(("成就", "已领取"), (g.taskType.text, Row<TaskPrefManager>(g.taskGrid, 0).taskJindu.text));
		// With both rewards taken, the task badge goes off.
		Assert.False(g.tasknewTip.activeSelf);
		h.Run("click SGGameManager.TaskBack");
		Assert.True(g.main.activeSelf && !g.task.activeSelf);
	}

	/// <summary>A forge row selects for the forge whose list holds it: here the main screen's, which opens at level 60.</summary>
	[Fact]
	public void MainScreenForgeRowSelectsForTheMainForge()
	{
		// Level 60 is where the main forge opens, according to the summary above.
		using var h = Start(Init(Ziyuan(32, "60")));
		var g = SGGameManager._instance;
		h.Run("click SGGameManager.OpenDuanzao");
		Row<ShangluoduanzaoPref>(g.duanzaogrid, 2).OnClick();
		h.Run("click SGGameManager.Duanzao");
		// Only the main screen's choice is set. TaofaManager's stays empty, and the equipment
		// window shows the item for the selected row.
		Assert.Equal(("高级武器", "", "精铁剑lv.0"), (g.chooseduanzao, TaofaManager._instance.chooseduanzao, EquipDescManager._instance.nameandlv.text));
	}

	[Fact]
	public void RankingBoardPlacesThePlayerByPower()
	{
		using var h = Start(Init(Ziyuan(32, "10")));
		var g = SGGameManager._instance;
		h.Run("click SGGameManager.Paihang");
		Assert.True(g.paihang.activeSelf);
		// At level 10, the power board shows rank 3 and power 8850 for the player, with ten rows.
		// Rows 2 and 3 carry ranks 3 and 4.
		Assert.Equal(("五人战力", "3", "8850", 10), (g.phtype.text, g.myrankl.text, g.mypowerl.text, g.paihangGrid.transform.childCount));
		Assert.Equal(("3", "刘备 Lv.1"), (Row<Paihangbangpref>(g.paihangGrid, 2).rank.text, Row<Paihangbangpref>(g.paihangGrid, 2).pname.text));
		Assert.Equal(("4", "玩家3 Lv.59"), (Row<Paihangbangpref>(g.paihangGrid, 3).rank.text, Row<Paihangbangpref>(g.paihangGrid, 3).pname.text));
		h.Run("click SGGameManager.OnClickZhurongrank");
		// The second board reports the player outside the listed ranks as 100+ and lists 50 rows.
		Assert.Equal(("火神进度", "100+", 50), (g.phtype.text, g.myrankl.text, g.paihangGrid.transform.childCount));
	}

	[Fact]
	public void RankingNeedsLevelTenAndAllowsTenQueriesInTheFirstMinute()
	{
		using var h = Start(Init(Ziyuan(32, "1")));
		var g = SGGameManager._instance;
		h.Run("click SGGameManager.Paihang");
		// Below level 10, the board is refused before it opens.
		Assert.True(Tipped("10级以下不能查询排行榜"));
		Assert.False(g.paihang.activeSelf);
		SGManager._instance.userziyuan.lv = 10; // as a level-up reply leaves it
		// Ten opens after the refused one all succeed, so the refusal does not use up one of the
		// ten allowed queries.
		for (int i = 0; i < 10; i++)
		{
			h.Run("click SGGameManager.Paihang");
			Assert.True(g.paihang.activeSelf);
			h.Run("click SGGameManager.PaihangBack");
		}
		// The eleventh query within the first minute is refused as too frequent.
		h.Run("click SGGameManager.Paihang");
		Assert.True(Tipped("排行榜查询过于频繁"));
		Assert.False(g.paihang.activeSelf);
	}

	[Fact]
	public void ShopSellsForGemsAndAPaidItemStaysUnpaid()
	{
		using var h = Start();
		var g = SGGameManager._instance;
		h.Run("click SGGameManager.Shop");
		var item = Row<SGShopItem>(g.shopGrid, 0);
		// The first shop item sells 粮草x120 for 40 gems.
		Assert.Equal(("粮草x120", "宝石", "40"), (item.itemname.text, item.needzy.text, item.zynum.text));
		item.OnClick();
		Assert.Equal("40", SGShopItemWindow._instance.window1Zynum.text);
		h.Run("click SGShopItemWindow.Buy");
		Assert.False(g.shopWindow.activeSelf);
		// After buying, the item's price reads 60 and gems go from 500 to 460. Supplies go from
		// 120 to 240.
		Assert.Equal(("60", "460"), (Row<SGShopItem>(g.shopGrid, 0).zynum.text, g.zynum1.text));
		Assert.Equal(240, SGManager._instance.userziyuan.junliang);
		h.Run("click SGGameManager.UpdateShowTask"); // offers (id 200 and up) are not tasks
		Assert.Equal(new[] { "每日登录", "骑职委派" }, g.taskGrid.transform.Cast<Transform>().Select(t => t.GetComponent<TaskPrefManager>().taskName.text));

		h.Run("click SGGameManager.OnClickChongzhi");
		Row<SGShopItem>(g.shopGrid, 0).OnClick();
		h.Run("click SGShopItemWindow.Buy", "wait 10");
		// The top-up purchase ends in a not-paid log line, while hunshi stays at 100 and the check
		// panel is shown.
		Assert.Contains("purchase of welridor.sanguoxing.hunshix6 not paid", h.log.ToString());
		Assert.Equal((true, 100, "100"), (FriendsManager._instance.checkInter.activeSelf, SGManager._instance.userziyuan.hunshi, g.zynum1.text));
	}

	[Fact]
	public void HerosJourneyShowsTheTierAndClaimsItsReward()
	{
		// Two tier-one journey records. The status of the first is filled in by string.Format: 2
		// in the init reply and 3 in the claim reply.
		var tier1 = "|10010,初入江湖,登录游戏,{0},宝石x20,1,1|10011,小试牛刀,招募1名武将,1,金币x1000,0,1";
		using var h = Start(Init(Holding("英雄启程"), Ziyuan(32, "1"),
			"userachieve=" + Shipped("userachieve") + string.Format(tier1, 2)),
			"achieveget\tpstr=获得宝石x20\tuserachieve=" + Shipped("userachieve") + string.Format(tier1, 3));
		var g = SGGameManager._instance;
		Assert.True(g.yingxiongqichengnewTip.activeSelf);
		h.Run("click SGGameManager.Huodong");
		Assert.Equal("英雄启程", Row<HuodongPref>(g.huodongGrid, 0).hdname.text);
		Row<HuodongPref>(g.huodongGrid, 0).OnClick();
		Settle(h);
		var y = YingxiongqichengManager._instance;
		Assert.True(g.yingxiongqicheng.activeSelf);
		// One of two tasks is done, which is shown as 1/2.
		Assert.Equal(("剩余时间:7天", "1/2", "金币x1000", "宝石x50"), (y.shengyutime.text, y.jindu.text, y.chengzhangbaozang.text, y.yingxiongbaozang.text));
		h.Run("click YingxiongBtn#1.OnClick");
		// The second tier button refuses below level 15.
		Assert.True(Tipped("达到15级解锁"));
		Row<TaskYingxiongPref>(y.taskgrid, 0).OnClickGet();
		Settle(h);
		// The claimed row reads 已领取 and is dimmed to alpha 0.5, and the event badge goes off.
		Assert.Equal(("已领取", 0.5f), (Row<TaskYingxiongPref>(y.taskgrid, 0).taskJindu.text, Row<UISprite>(y.taskgrid, 0).alpha));
		Assert.False(g.yingxiongqichengnewTip.activeSelf);
		h.Run("click YingxiongqichengManager.BuyYingxiongbaozang");
		Assert.False(g.yingxiongqicheng.activeSelf);
	}

	[Theory]
	[InlineData(10010, "1", true)]
	[InlineData(10020, "1", false)]
	[InlineData(10020, "15", true)]
	public void HerosJourneyBadgeWaitsForTheTierLevel(int id, string lv, bool badge)
	{
		// A single record with status 2 is used for the badge check. Id 10010 badges at level 1,
		// while id 10020 needs level 15, as the three data rows show.
		using var h = Start(Init(Holding("英雄启程"),
			"userachieve=" + id + ",任务,描述,2,宝石x20,1,1", Ziyuan(32, lv)));
		Assert.Equal(badge, SGGameManager._instance.yingxiongqichengnewTip.activeSelf);
	}

	[Theory]
	[InlineData(59, "59分")]
	[InlineData(90, "1小时")]
	[InlineData(1500, "1天")]
	public void MailShowsItsLargestWholeTimeUnit(int minutes, string shown)
	{
		// The minutes-left value is the last '+'-separated part of the single mail. For example,
		// 90 minutes is one whole hour and 1500 minutes is one whole day, since 1500 / 1440 rounds
		// down to 1.
		using var h = Start(Init("usermail=0|1+欢迎+欢迎主公++" + minutes));
		h.Run("click SGGameManager.Mail");
		Assert.Equal(shown, Row<MailPref>(SGGameManager._instance.mailGrid, 0).shengyutime.text);
	}

	[Fact]
	public void AdministratorChecksAUserAndCountsThePlayers()
	{
		// Holding the 管理员 item is what makes the admin button appear on the main screen.
		using var h = Start(Init(Holding("管理员")));
		Assert.True(SGGameManager._instance.guanlibtn.activeSelf);
		h.Run("click SGGameManager.Guanli", "type GuanliManager.serveridinput 1", "click GuanliManager.GetServer");
		var m = GuanliManager._instance;
		Assert.Equal((true, "一区"), (SGManager._instance.guanli.activeSelf, m.currenservername.text));
		// The user lookup fills userid and the name, and muting for 60 changes the status text to
		// one that starts with 禁言.
		h.Run("type GuanliManager.useridinput 10002", "click GuanliManager.GetUser", "type GuanliManager.jinyantimeinput 60", "click GuanliManager.Jinyan");
		Assert.Equal(("10002", "张三"), (m.userid, m.currentusername.text));
		Assert.StartsWith("禁言", m.currentstatus.text);
		h.Run("click GuanliManager.Getsguser", "type GuanliManager.cyear 2025", "type GuanliManager.cmonth 1", "type GuanliManager.cday 1",
			"type GuanliManager.zyear 2025", "type GuanliManager.zmonth 12", "type GuanliManager.zday 31", "click GuanliManager.UpdateSGUSER");
		Assert.True(m.sguserinter.activeSelf);
		// Each statistics label holds three counts separated by double spaces, for the date range
		// typed above.
		Assert.Equal(("1  1  2", "1  0  1", "68  0  68", "1  0  1"), (m.playernum.text, m.morelv20num.text, m.chongzhi.text, m.ciliunum.text));
	}
}
