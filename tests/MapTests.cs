/*
 * Checks the story map's turn and movement rules on a hand-built 3x3 map, and walks the
 * recruiting, story-map, campaign and guide flows end to end. Map builds the map record from N's
 * node records and the Liubei party member. Open installs that record as the current map and sets
 * up the map screen, so the rule tests call MapInfo and tile methods directly without going
 * through Start. The flow tests start from the shipped replies and end with
 * NothingThrownAfterInit, which scans the session log from init onward for exception lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Story map (turn and move rules of MapInfo and its tiles), campaigns, recruiting and the guide.</summary>
public class MapTests
{
	/// <summary>A party member in the battle record form: 200 soldiers at most, 150 left.</summary>
	const string Liubei = "1,刘备,1,1,200,150,200,50,30,10,5,150,100,10,剑,0,0,,0,,,,,";

	/// <summary>A node record: name#type#x#y#desc#explored#status#durability#durability left#dialogue#item#enemies.</summary>
	static string N(string type, int x, int y, int naijiu = 0, string enemy = "") =>
		$"{type}#{type}#{x}#{y}##0##{naijiu}#{naijiu}###{enemy}";

	/// <summary>A 3x3 map of chapter zhangjie with round turns left, the party on the camp at 0,0:
	/// row 0 camp, plain, mountain; row 1 plain, plain, river; row 2 plain, a held city, a raided village.</summary>
	static string Map(int zhangjie = 1, int round = 10, int village = 2) =>
		$"{zhangjie}_3_3_{round}_10_击败黄巾_全军溃败_zhuxian_0_0_100_0_刘备:出发_:胜利_0_0_20={Liubei}=" + string.Join("$",
			N("营寨", 0, 0), N("平原", 1, 0), N("山地", 2, 0), N("平原", 0, 1), N("平原", 1, 1), N("江河", 2, 1),
			N("平原", 0, 2), N("城池", 1, 2, 0, "7_张宝:来_张宝:败_张宝,张宝1,50"), N("村庄", 2, 2, village, "8_盗:抢_盗:逃_盗,盗1,50"));

	/// <summary>No exception once the player is in, but those of the placeholder tile (target, currentnp of the map
	/// screen) and unit (nwj of the battle screen), which a scene leaves empty and the stand-in fills with a tile
	/// without a node and a unit without a general.</summary>
	static void NothingThrownAfterInit(Harness h) => Assert.Empty(h.log.ToString().Split("init,")[1].Split('\n')
		.Where(l => l.StartsWith("Exception") && !new[] { "mapnodenewpref.Update", "ZhandouWujiangManager." }.Any(l.Contains)));

	/// <summary>
	/// Sets the record as the current map before the map screen's nodes are set up, and returns
	/// that same instance so asserts see the changes the screen makes to it.
	/// </summary>
	static MapInfo Open(string record)
	{
		SGManager._instance.currentMap = new MapInfo(record);
		ZhandouMapManager._instance.MapNodeInit();
		return SGManager._instance.currentMap;
	}

	[Theory]
	[InlineData(5, 1, 4)]
	[InlineData(1, 3, 0)]
	public void A_turn_spent_counts_down_and_stops_at_zero(int round, int spent, int left)
	{
		// A harness with only the shipped replies. The scene is loaded, but no player has logged
		// in.
		using var h = new Harness();
		var map = Open(Map(round: round));
		// The countdown floors at zero. From 5, spending 1 leaves 4; from 1, spending 3 leaves 0,
		// not -2.
		map.RoundUp(spent);
		Assert.Equal(left, map.round);
	}

	[Fact]
	public void Each_turn_bandits_wear_down_a_village_until_it_falls_and_they_leave()
	{
		using var h = new Harness();
		var map = Open(Map(village: 2));
		var village = map.nodes[2, 2];
		// The village at 2,2 starts with durability 2 and one bandit group. Each turn takes one
		// point.
		map.RoundUp(1);
		Assert.Equal((1, "村庄", 1), (village.naijiunow, village.type, village.enemylist.Count));
		map.RoundUp(1);
		// At 0, the tile becomes an abandoned village, its enemies are cleared and a message is
		// logged.
		Assert.Equal((0, "废弃村庄", 0), (village.naijiunow, village.type, village.enemylist.Count));
		Assert.Equal("村庄被攻破强盗消灭了全村", ZhandouMapManager._instance.msgs.Last());
		map.RoundUp(1);
		// A fallen village stays at 0 on later turns.
		Assert.Equal(0, village.naijiunow);
	}

	[Fact]
	public void Resting_spends_a_turn_and_brings_every_soldier_back()
	{
		using var h = new Harness();
		var map = Open(Map(round: 10));
		Assert.False(map.IsMaxHp());
		// Rest returns its messages, costs one turn and refills Liubei from 150 to the 200
		// maximum.
		Assert.Equal(new[] { "刘备的全部士兵恢复了战斗力" }, map.Rest());
		Assert.Equal((9, 200), (map.round, map.zhujues[0].hpnow));
		Assert.True(map.IsMaxHp());
	}

	/// <summary>A tile click moves the party there, spending a turn, unless the tile is its own.</summary>
	[Theory]
	[InlineData(1, 0, true)]
	[InlineData(0, 0, false)]
	public void A_step_onto_open_ground_spends_a_turn(int x, int y, bool moves)
	{
		using var h = new Harness();
		var map = Open(Map(round: 10));
		var zm = ZhandouMapManager._instance;
		// OnClick reports whether the party moved. Clicking the party's own tile at 0,0 neither
		// moves nor spends a turn.
		Assert.Equal(moves, zm.GetNode(x, y).OnClick());
		Assert.Equal(moves ? new Vector2(x, y) : Vector2.zero, map.zhujue);
		Assert.Equal(moves ? 9 : 10, map.round);
		Assert.Equal(moves, map.nodes[x, y].istansuo);
		// The turn label is written only by the move, so it stays empty when nothing happens.
		Assert.Equal(moves ? "9/10" : string.Empty, zm.round.text);
	}

	[Fact]
	public void Water_and_mountains_cannot_be_crossed()
	{
		using var h = new Harness();
		var map = Open(Map());
		// Places the party at 1,1. The river is at 2,1 and the mountain at 2,0.
		map.zhujue = new Vector2(1, 1);
		Assert.False(ZhandouMapManager._instance.GetNode(2, 1).OnClick());
		Assert.False(ZhandouMapManager._instance.GetNode(2, 0).OnClick());
		Assert.Equal("这里无法行走", ZhandouMapManager._instance.msgs.Last());
		// Refused steps leave both the position and the 10 turns unchanged.
		Assert.Equal((new Vector2(1, 1), 10), (map.zhujue, map.round));
	}

	[Fact]
	public void In_the_first_chapter_the_party_leaves_the_camp_only_rested()
	{
		using var h = new Harness();
		// Chapter 0 is treated as the first chapter. The party starts at 150 of 200 soldiers, so
		// the first step is refused until Rest refills them.
		var map = Open(Map(zhangjie: 0));
		var zm = ZhandouMapManager._instance;
		Assert.False(zm.GetNode(1, 0).OnClick());
		Assert.Equal(Vector2.zero, map.zhujue);
		map.Rest();
		Assert.True(zm.GetNode(1, 0).OnClick());
		Assert.Equal(new Vector2(1, 0), map.zhujue);
	}

	[Fact]
	public void Recruiting_draws_one_then_ten_with_bought_seals_and_shows_wishes_and_faction_pools()
	{
		using var h = new Harness();
		var g = SGGameManager._instance;
		var zm = ZhaomuManager._instance;
		// Goes from the start screen to the recruiting screen, whose first two pools are named 神将
		// and 名将.
		h.Start().Run("click SGGameManager.Zhaomu");
		Assert.Equal(("神将", "名将"), (zm.mainxianshikachinames[0].text, zm.mainxianshikachinames[1].text));
		h.Run("click ZhaomuManager.Btn2kachiClick");
		Assert.Equal(("名将", "名将荟萃，赵云概率UP"), (zm.jiangyinName.text, zm.jiangyinTip1.text));
		h.Run("click SGGameManager.Fanhui", "click ZhaomuManager.OnClickJiangyinZhaomu");
		Assert.Equal(("将印招募", "10"), (zm.jiangyinName.text, g.jiangyin.text));
		// One seal draw yields one general and adds its record with id z1 to the player's
		// generals.
		h.Run("click SGGameManager.UseJiangyin", "wait 3");
		Assert.Equal(("关羽", "碎片x20"), (g.zhaomulist.Single().wujiangname.text, g.zhaomulist[0].sp.text));
		Assert.Contains(SGManager._instance.wujiangs, w => w.id == "z1");
		// Waits in 10-frame steps, for at most 3 seconds of wall time, until every card's show
		// animation has ended, so the tap closes a finished result.
		var shown = System.Diagnostics.Stopwatch.StartNew();
		while (!g.IsAllZhaomuUpOver() && shown.ElapsedMilliseconds < 3000) h.Run("wait 10");
		h.Run("tap");
		// The single draw used one seal, leaving 9 of the shown 10.
		Assert.Equal(("9", true), (g.jiangyin.text, zm.jiangyinInter.activeInHierarchy));
		h.Run("click SGGameManager.UseJiangyin10");
		// Ten draws with 9 seals asks to buy the shortfall for 88 gems; confirming draws all ten.
		Assert.Equal("您的将印不足支持这次招募，是否使用[ff0000]88[-]宝石购买不足的将印？", zm.buyjiangyinTip.text);
		h.Run("click ZhaomuManager.Buyjiangyinzhaohuan", "wait 3");
		Assert.Equal(10, g.zhaomulist.Count);
		Assert.Equal("典韦", g.zhaomulist[0].wujiangname.text);
		Assert.False(zm.buyjiangyinInter.activeSelf);
		h.Run("click SGGameManager.Fanhui", "click SGGameManager.Fanhui", "click ZhaomuManager.GetXuyuanzhaomu");
		Assert.Equal(("诸葛亮", "徐庶"), (zm.xuyuan1.text, zm.xuyuan2.text));
		h.Run("click ZhaomuManager.ChangeXuyuan1", "click SGGameManager.Fanhui", "click ZhaomuManager.OnClickWei");
		Assert.Equal("赵云", zm.xuyuan1.text);
		Assert.Equal(("魏", "将印*魏", "0/90"), (zm.zhenyingName.text, zm.zhenyingjuanname.text, zm.zhenyingbaodinum.text));
		// Every flow test ends with this check. Split("init,")[1] is the log text between the
		// first "init," and any later one.
		NothingThrownAfterInit(h);
	}

	[Fact]
	public void Story_map_opens_from_a_chapter_and_the_party_rests_moves_digs_comments_and_retreats()
	{
		using var h = new Harness();
		var g = SGGameManager._instance;
		var zm = ZhandouMapManager._instance;
		// Goes from the main screen through the campaign and main-story screens to the 黄巾 part,
		// which shows 0 of 3 stars with the first chapter open.
		h.Start().Run("click SGGameManager.Chuzheng", "click SGGameManager.Zhuxian", "click SGGameManager.Huangjin");
		Assert.Equal(("0/3", "金币x1000"), (g.starnum.text, g.zhuxianjiangli.text));
		Assert.True(g.zhangjies1[0].activeSelf && !g.zhangjies1[1].activeSelf);
		h.Run("click ZhangjieClick.OnClick");
		var desc = ZhuxianGuanqiaDescManager._instance;
		Assert.Equal(("黄巾篇", "第一章", "英雄首立功", "金币x100", "0/1"), (desc.pianL.text, desc.zhangjieIndex.text, desc.zhangjiename.text, desc.chanchus[0].text, desc.baozangnum.text));
		h.Run("click ZhuxianGuanqiaDescManager.Chuzheng", "click ChuzhanzhunbeiManager.Chuzheng");
		Assert.True(SGManager._instance.zhandoumap.activeSelf);
		// The story map opens on a 15-turn chapter, with the party at 0,0 and the opening
		// dialogue.
		Assert.Equal(("15/15", "0,0", "刘备", "黄巾贼来犯"), (zm.round.text, zm.zuobiao.text, zm.diaName.text, zm.dialabel.text));
		h.Run("click ZhandouMapManager.Tiaoguo", "click ZhandouMapManager.Rest");
		Assert.Equal((14, "刘备的全部士兵恢复了战斗力"), (SGManager._instance.currentMap.round, zm.msgs.Last()));
		// After the rest at 14 turns, the tap steps to 1,0, leaving 13 of 15.
		h.Run("tap 10 -10");
		Assert.Equal(("13/15", "1,0", "你的军队进入了平原"), (zm.round.text, zm.zuobiao.text, zm.msgs.Last()));
		h.session.FrameDelay = 16;
		// Sixteen-millisecond frames with 15 waits let the scouting message arrive; it also clears
		// the fog on the far tile 2,2.
		h.Run("wait 15");
		Assert.Equal("四周静悄悄的，不见黄巾踪影", zm.msgs.Last());
		Assert.True(zm.GetNode(2, 2).node.istansuo && !zm.GetNode(2, 2).miwu.activeSelf);
		h.Run("click ZhandouMapManager.OnClickDaoju", "click MapDaojuClick.OnClick", "click ZhandouMapManager.UseDaoju");
		// Digging with the first item leaves the count at 3 of 80 and finds 500 gold. Dropping the
		// second item brings it to 2.
		Assert.Equal(("3/80", "挖到了宝藏：金币x500"), (zm.daojunum.text, zm.msgs.Last()));
		h.Run("click MapDaojuClick#2.OnClick", "click ZhandouMapManager.DropDaoju", "click ZhandouMapManager.DaojuBack");
		Assert.Equal(("2/80", "破咒符"), (zm.daojunum.text, zm.currentdaoju.name));
		var f = FriendsManager._instance;
		h.Run("click FriendsManager.GetMapliuyan", "type FriendsManager.mapliuyanInput 记得在营寨休息再出发啊", "click FriendsManager.SendMapliuyan", "click MapliuyanPref.Agree");
		// After the player's own post and one agree, the board holds three messages and the first
		// shows 4 agrees.
		Assert.Equal((3, "4"), (f.mapliuyanGrid.transform.childCount, f.mapliuyanGrid.transform.GetChild(0).GetComponent<MapliuyanPref>().agreenum.text));
		h.Run("click FriendsManager.MapliuyanFanhui", "click ZhandouMapManager.OnClickChetui", "click ZhandouMapManager.Chetui");
		// Retreating ends the story map with a defeat result.
		Assert.Equal(("失败", true, false), (ZhandouResultManager._instance.vicordef.text, SGManager._instance.zhandouresult.activeSelf, SGManager._instance.zhandoumap.activeSelf));
		h.Run("click ZhandouResultManager.Fanhui", "click SGGameManager.OnClickOpenZhuojiangShow", "click ZhuojiangShowJianglingPref.OnClick");
		Assert.True(SGManager._instance.sggame.activeSelf && g.huangjinInter.activeInHierarchy);
		Assert.Equal((3, "程远志"), (g.zhuojiangshowgrid.transform.childCount, g.youxianzhuojiang.text));
		h.Run("click SGGameManager.CloseZhuojiangShow", "click SGGameManager.OpenDaoju");
		// Finds the item row by its name, since the order of the item list is not fixed by this
		// test.
		MapDaojuClick Row(string name) => g.daojugrid.transform.Cast<Transform>().Select(t => t.GetComponent<MapDaojuClick>()).First(r => r.daoju.name == name);
		Row("双倍经验").OnClick();
		h.Run("click SGGameManager.UseDaoju", "click SGGameManager.OpenDaoju");
		Assert.Equal(1, SGManager._instance.GetDaojuNumByName("双倍经验"));
		Row("大宛马").OnClick();
		h.Run("click SGGameManager.SaleDaoju");
		Assert.Equal(0, SGManager._instance.GetDaojuNumByName("大宛马"));
		// The sale tip may be on screen or queued, so the shown text is prepended to the queue
		// before the check.
		Assert.Contains("出售大宛马，获得金币x1000", GameSTipManager._intance.tips.Prepend(GameSTipManager._intance.tiplabel.text));
		NothingThrownAfterInit(h);
	}

	[Fact]
	public void Campaign_chapter_stage_fight_and_the_event_after_it()
	{
		// The test gives its own campaign-event reply: the dialogue, then two choices in the form
		// key,label, separated by '_'.
		using var h = new Harness("checkzhanyishijian\tactionstatus=1\tpstr=路遇饥民，流寇在侧_give,分粮救济_back,返回");
		var g = SGGameManager._instance;
		h.Start();
		h.Run("click SGGameManager.Zhanyi");
		var second = g.zhanyigrid.transform.GetChild(1).GetComponent<ZhanyizhangjiePref>();
		Assert.Equal((true, 2, "第2章", "讨伐董卓"), (g.zhanyimain.activeInHierarchy, g.zhanyigrid.transform.childCount, second.indexl.text, second.zyname.text));
		h.Run("click ZhanyizhangjiePref.OnClick");
		Assert.Equal(("第1章", "黄巾之乱", "简单", "颍川"), (g.zhanyizhangjieindex.text, g.zhanyizhangjiename.text, g.zynandul.text, g.zhanyiguanqianames[0].text));
		Assert.True(g.zhanyiguanqianamesg[0].activeSelf && !g.zhanyiguanqianamesg[1].activeSelf);
		h.Run("click zhanyiguanqiaClick.OnClick");
		// The first stage allows five units and shows 5 as its requirement.
		Assert.Equal((true, 5, "5"), (SGManager._instance.chuzhan.activeSelf, SGManager._instance.chuzhanmaxnum, ChuzhanzhunbeiManager._instance.needjl.text));
		h.Run("click ChuzhanzhunbeiManager.Chuzheng");
		Assert.True(SGManager._instance.zhandou.activeSelf);
		Assert.Equal("波才", ZhandouManager._instance.wujiangs[1].zdwj.name);
		// Leaving the fight result opens the event with its two choices, still inside the campaign
		// screen.
		h.Run("click ZhandouResultManager.Fanhui");
		var sj = ZhanyishijianManager._instance;
		Assert.Equal(("路遇饥民，流寇在侧", 2, true), (sj.dia.text, sj.choosegrid.transform.childCount, g.zhanyiinter.activeInHierarchy));
		h.Run("click zhanyishijianchoose.OnClick");
		Assert.Equal("村民感激不尽，指点流寇藏身之处", sj.dia.text);
		h.Run("click zhanyishijianchoose.OnClick", "click ChuzhanzhunbeiManager.Chuzheng");
		// The event's second fight runs as the zhanyishijianfight type against a different enemy.
		Assert.Equal(("zhanyishijianfight", "黄巾力士"), (SGManager._instance.zhandoutype, ZhandouManager._instance.wujiangs[1].zdwj.name));
		NothingThrownAfterInit(h);
	}

	[Fact]
	public void Guide_leads_to_the_first_story_part_and_climbs_back_from_a_battle_result_to_the_main_screen()
	{
		using var h = new Harness();
		var g = SGGameManager._instance;
		var y = YindaoManager._instance;
		// Starts the 出征引导 guide and follows its buttons down to the 黄巾 part. This leaves step
		// index 3, the guide panel closed and six guide items.
		h.Start().Run("click SGManager.OpenYindao", "click YindaoManager.InitAyindao 出征引导", "click YindaoManager.OnClickChuzhengBtn",
			"click YindaoManager.OnClickZhuxianBtn", "click YindaoManager.OnClickHuangjinBtn");
		Assert.Equal((true, false, 3, 6), (g.huangjinInter.activeInHierarchy, SGManager._instance.yindao.activeSelf, y.stepindex, SGManager._instance.GetDaojuNumByName("引导")));
		// A second guide is started and climbs back from a battle result to the main screen. The
		// step index stays 3, and the generals button is shown.
		h.Run("click YindaoManager.InitAyindao 装备将魂引导", "tap", "click YindaoManager.OnClickZhandouResultBackBtn", "click YindaoManager.OnClickChuzhengBackBtn");
		Assert.Equal((3, true, false, true), (y.stepindex, g.main.activeSelf, g.chuzheng.activeSelf, y.wujiangbtn.activeSelf));
		NothingThrownAfterInit(h);
	}
}
