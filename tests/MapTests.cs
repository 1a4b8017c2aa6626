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
		using var h = new Harness();
		var map = Open(Map(round: round));
		map.RoundUp(spent);
		Assert.Equal(left, map.round);
	}

	[Fact]
	public void Each_turn_bandits_wear_down_a_village_until_it_falls_and_they_leave()
	{
		using var h = new Harness();
		var map = Open(Map(village: 2));
		var village = map.nodes[2, 2];
		map.RoundUp(1);
		Assert.Equal((1, "村庄", 1), (village.naijiunow, village.type, village.enemylist.Count));
		map.RoundUp(1);
		Assert.Equal((0, "废弃村庄", 0), (village.naijiunow, village.type, village.enemylist.Count));
		Assert.Equal("村庄被攻破强盗消灭了全村", ZhandouMapManager._instance.msgs.Last());
		map.RoundUp(1);
		Assert.Equal(0, village.naijiunow);
	}

	[Fact]
	public void Resting_spends_a_turn_and_brings_every_soldier_back()
	{
		using var h = new Harness();
		var map = Open(Map(round: 10));
		Assert.False(map.IsMaxHp());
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
		Assert.Equal(moves, zm.GetNode(x, y).OnClick());
		Assert.Equal(moves ? new Vector2(x, y) : Vector2.zero, map.zhujue);
		Assert.Equal(moves ? 9 : 10, map.round);
		Assert.Equal(moves, map.nodes[x, y].istansuo);
		Assert.Equal(moves ? "9/10" : string.Empty, zm.round.text);
	}

	[Fact]
	public void Water_and_mountains_cannot_be_crossed()
	{
		using var h = new Harness();
		var map = Open(Map());
		map.zhujue = new Vector2(1, 1);
		Assert.False(ZhandouMapManager._instance.GetNode(2, 1).OnClick());
		Assert.False(ZhandouMapManager._instance.GetNode(2, 0).OnClick());
		Assert.Equal("这里无法行走", ZhandouMapManager._instance.msgs.Last());
		Assert.Equal((new Vector2(1, 1), 10), (map.zhujue, map.round));
	}

	[Fact]
	public void In_the_first_chapter_the_party_leaves_the_camp_only_rested()
	{
		using var h = new Harness();
		var map = Open(Map(zhangjie: 0));
		var zm = ZhandouMapManager._instance;
		Assert.False(zm.GetNode(1, 0).OnClick());
		Assert.Equal(Vector2.zero, map.zhujue);
		map.Rest();
		Assert.True(zm.GetNode(1, 0).OnClick());
		Assert.Equal(new Vector2(1, 0), map.zhujue);
	}
}
