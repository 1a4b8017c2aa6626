/*
 * Plays a fight from the first talk through deploying a general to the result screen, sleeping
 * between frames so the battle's timed animations advance, and checks appointments, dispatches,
 * defence setup and duel cards on the way. The remaining tests build ZhandouWujiang units straight
 * from their comma-separated text and check buffs, the soldier limit, attribute updates, a
 * write-and-read round trip, sides and table-based enemies without a fight.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>Deploying and fighting, duels and appointments, and the battle unit's rules.</summary>
public class BattleTests
{
	// Frames run with real time between them, as the battle's animations count it.
	static void Until(Harness h, Func<bool> done)
	{
		// At most 400 rounds of 15 ms, at least six seconds of sleep; Until itself never fails, so
		// a condition that never holds shows up in the assertions that follow.
		for (int i = 0; i < 400 && !done(); i++)
		{
			Thread.Sleep(15);
			h.Run("wait 1");
		}
	}

	// From the start: the elder's talk offers a fight, 刘备 is deployed, and the opening actions play out
	// until it is his turn.
	static ZhandouManager ToPlayersTurn(Harness h)
	{
		// The first scene button with an npc starts the talk, and choice 0 of that talk opens the
		// deploy screen.
		SGManager._instance.currentchangjingbtns.First(b => b.npc != null).OnClick();
		h.Run("click SGDiaAndChooseManager.OnClickChoose 0");
		Assert.True(SGManager._instance.chuzhan.activeSelf);
		ChuzhanzhunbeiManager._instance.GetPrefByWujiangId("w0").OnClick();
		Assert.Equal("刘备", ChuzhanzhunbeiManager._instance.chuzhanlist[0].GetComponent<ChuzhanShow>().wjname.text);
		h.Run("click ChuzhanzhunbeiManager.Chuzheng");
		var zm = ZhandouManager._instance;
		// Waits until a unit is set as the one to act and it is acting, which the test takes as
		// the player's turn.
		Until(h, () => zm.nwj != null && zm.nwj.isActioning);
		return zm;
	}

	[Fact]
	public void A_deployed_general_fights_and_the_result_shows()
	{
		using var h = new Harness();
		var zm = ToPlayersTurn(h.Start());
		Assert.Equal(("刘备", "突击", "2", 480), (zm.wujiangnamelabel.text, zm.skill1.text, zm.cp.text, zm.GetZDWJMByPoscode(1).zdwj.hpnow));
		h.Run("click ZhandouSkillClick#2.OnPress true"); // 鼓舞 still cools down: its description shows, 突击 stays chosen
		Assert.Equal(("鼓舞", "突击"), (zm.nowskilldescname.text, zm.nowskill.skillname));
		// Targeting the enemy at poscode 6 with 突击 chosen ends the fight: the result screen shows
		// a win and that enemy is dead.
		zm.GetZDWJMByPoscode(6).OnClickPerson();
		Until(h, () => SGManager._instance.zhandouresult.activeSelf);
		var r = ZhandouResultManager._instance;
		Assert.Equal(("胜利", "A", "dead"), (r.vicordef.text, r.pingjia.text, zm.GetZDWJMByPoscode(6).zdwj.status));
		Assert.Equal(new[] { "金币3000", "粮草20" }, r.itemgrid.transform.Cast<UnityEngine.Transform>()
			.Select(t => t.GetComponent<ZhandouResultItem>()).Select(i => i.itemname.text + i.num.text));
		h.Run("click ZhandouResultManager.Fanhui");
		Assert.True(SGManager._instance.sggame.activeSelf && !SGManager._instance.zhandou.activeSelf);

		h.Run("click SGGameManager.Shoubeishezhi");
		Assert.Equal("赵云", ChuzhanzhunbeiManager._instance.chuzhanlist[0].GetComponent<ChuzhanShow>().wjname.text);
		var sent = new System.IO.StringWriter();
		h.server.Log = sent;
		h.Run("click ChuzhanzhunbeiManager.Shoubei");
		Assert.True(SGManager._instance.sggame.activeSelf && !SGManager._instance.chuzhan.activeSelf);
		// Each slot is written even when empty, so the two defenders stand between empty entries.
		Assert.Contains("testpa=shoubei,,w1,w2,,," + Environment.NewLine, sent.ToString()); // one entry for each of the five slots
	}

	[Fact]
	public void A_win_that_drops_no_items_shows_only_the_gold()
	{
		// Removing the "粮草,20,daoju" entry between its bars leaves an empty entry, and the result
		// grid is expected to skip it and list only the gold.
		string noitems = System.IO.File.ReadLines(System.IO.Path.Combine(AppContext.BaseDirectory, "replies.txt"))
			.First(l => l.StartsWith("sendexcute\t")).Replace("|粮草,20,daoju|", "||");
		using var h = new Harness(noitems);
		var zm = ToPlayersTurn(h.Start());
		zm.GetZDWJMByPoscode(6).OnClickPerson();
		Until(h, () => SGManager._instance.zhandouresult.activeSelf);
		Assert.Equal(new[] { "金币3000" }, ZhandouResultManager._instance.itemgrid.transform.Cast<UnityEngine.Transform>()
			.Select(t => t.GetComponent<ZhandouResultItem>()).Select(i => i.itemname.text + i.num.text));
	}

	[Fact]
	public void A_class_button_offers_that_class_when_the_fight_prescribes_no_generals()
	{
		using var h = new Harness();
		h.Start();
		SGManager._instance.currentchangjingbtns.First(b => b.npc != null).OnClick();
		// The Qi button filters the general list, and only the rows still active count.
		h.Run("click SGDiaAndChooseManager.OnClickChoose 0", "click ChuzhanzhunbeiManager.Qi");
		Assert.Equal(new[] { "刘备", "赵云", "马超" }, ChuzhanzhunbeiManager._instance.grid.transform.Cast<UnityEngine.Transform>()
			.Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<MyWujiangPref>().wj.name).Order());
	}

	[Fact]
	public void Appointments_give_fragments_dispatches_pay_and_a_battle_shows_the_duel_cards()
	{
		using var h = new Harness();
		h.Start().Run("click SGGameManager.Dianjiang", "tap");
		var g = SGGameManager._instance;
		Until(h, () => g.dianjiangstatus == "dianjiangover3");
		Assert.Equal(new[] { "碎片x2", "碎片x6" }, g.dianjiangGrid.transform.Cast<UnityEngine.Transform>()
			.Select(t => t.GetComponent<DianjiangSuipianPref>().spnum.text));
		h.Run("tap");
		Assert.True(g.sgmain.activeSelf && !g.dianjiangInter.activeSelf);

		h.Run("click SGGameManager.Weipai");
		var row = g.weipaiGrid.transform.GetChild(0).GetComponent<WeipaiPref>();
		Assert.Equal(("宝石x80", "200", "骑"), (row.bonus.text, row.needlc.text, row.pro));
		// Completing the only dispatch pays its 宝石x80 and removes its row, leaving the grid empty.
		h.Run("click WeipaiPref.WeiPai");
		Assert.Equal(("委派已完成，获得宝石x80", 0), (AllSTipManager._intance.tiplabel.text, g.weipaiGrid.transform.childCount));

		// The fight is played on the same Harness, after the appointment and dispatch, so the duel
		// cards and the yucheng entry come from that state.
		var zm = ToPlayersTurn(h);
		Assert.True(zm.selfdantiaocardBtn.activeSelf && zm.enemydantiaocardBtn.activeSelf);
		Assert.Equal(1, zm.selfyuchenggrid.transform.childCount);
		h.Run("click ZhandouManager.OpenSelfDantiaoCards");
		var cards = zm.dantiaocardsgrid.transform.Cast<UnityEngine.Transform>().Select(t => t.GetComponent<DantiaoCardPref>()).ToList();
		Assert.Equal(new[] { "单挑时先手攻击", "单挑时减免伤害" }, cards.Select(c => c.desc.text));
		Assert.Equal(("3/5", 32), (cards[0].tasknum.text, cards[0].desc.height));
	}

	// id,name,poscode,teamcode,hp,hpnow,hpmaxnow,str,def,spd,crt,crtd,hit,resist,pro,cp,atbar,status,isboss,
	// jianghun,skill1,skill2,skill3,skillsp,buffs
	static ZhandouWujiang Unit(string buffs = "", int teamcode = 1) => new ZhandouWujiang(
		"w1,关羽,1," + teamcode + ",1000,700,800,200,100,120,30,150,40,20,枪,2,0,normal,0,,突击+dantidmg+wuli+冲锋+0,,,," + buffs);

	[Theory]
	[InlineData("", "str", 200)]
	[InlineData("str+20+2+a|destr+10+2+b", "str", 220)]
	[InlineData("str+20+2+a|str+20+2+a", "str", 280)]
	[InlineData("zhanyi+5+2+a|yzyy+15+2+b", "str", 245)]
	[InlineData("destr+150+2+a", "str", 0)]
	[InlineData("def+50+2+a|shenwei+10+2+b", "def", 160)]
	[InlineData("spd+30+2+a|despd+10+2+b", "spd", 140)]
	[InlineData("crt+90+2+a", "crt", 100)]
	[InlineData("decrt+50+2+a", "crt", 0)]
	[InlineData("yongguan+20+2+a|decrtd+5+2+b", "crtd", 165)]
	[InlineData("hit+10+2+a|dehit+30+2+b", "hit", 50)]
	[InlineData("resist+5+2+a|deresist+40+2+b", "resist", 0)]
	public void Buffs_change_the_stats(string buffs, string stat, int expected)
	{
		// Base stats from Unit: str 200, def 100, spd 120, crt 30, crtd 150, hit 40, resist 20; so
		// str+20 and destr+10 are expected to give 220, two str+20 stacks 280, and destr+150 no
		// less than 0.
		var u = Unit(buffs);
		int got = stat switch
		{
			"str" => u.GetStr(), "def" => u.GetDef(), "spd" => u.GetSpd(), "crt" => u.GetCrt(),
			"crtd" => u.GetCrd(), "hit" => u.GetHit(), _ => u.GetResist(),
		};
		Assert.Equal(expected, got);
	}

	[Fact]
	public void Soldiers_stay_within_zero_and_the_upper_limit()
	{
		var u = Unit();
		// The unit holds 700 of at most 800, so +200 adds only 100; then -900 from 800 removes
		// only 800 and leaves 0.
		Assert.Equal(100, u.AdHp(200));
		Assert.Equal(800, u.hpnow);
		Assert.Equal(-800, u.AdHp(-900));
		Assert.Equal(0, u.hpnow);
	}

	[Fact]
	public void A_change_of_attributes_sets_the_named_fields_and_power_stays_within_three_pips()
	{
		var u = Unit();
		// Values replace the fields: hpnow becomes 50, not 750; the unknown name nosuch is passed
		// over, and cp 5 is held to 3.
		u.UpdateShuxing("1+hpnow+50+pro+骑+isboss+1+nosuch+9+cp+5");
		Assert.Equal((50, "骑", true, 3), (u.hpnow, u.pro, u.isboss, u.GetCp()));
		// Setting cp to -2 gives 0, so power is held between 0 and 3.
		u.UpdateShuxing("1+cp+-2");
		Assert.Equal(0, u.GetCp());
	}

	[Fact]
	public void A_unit_written_out_reads_back_the_same_with_its_stacks()
	{
		var u = Unit("str+20+2+a|str+20+2+a|def+5+1+b");
		string s = u.ZdwjToString();
		// The written text must read back into a unit that writes the same text and still counts
		// both str stacks, 280.
		var back = new ZhandouWujiang(s);
		Assert.Equal(s, back.ZdwjToString());
		Assert.Equal(280, back.GetStr());
	}

	[Theory]
	[InlineData("pve", 1, 2, true)]
	[InlineData("pve", 1, 10, false)]
	[InlineData("pvpjjc", 1, 2, false)]
	[InlineData("pvpjjc", 2, 2, true)]
	public void Sides_follow_the_battle_kind(string kind, int a, int b, bool mates)
	{
		using var h = new Harness();
		// The kind is set on the manager the Harness brings up; under pve teams 1 and 2 fight
		// together but 10 does not, while pvpjjc needs the same team.
		ZhandouManager._instance.zhandoutype = kind;
		Assert.Equal(mates, Unit("", a).IsTeamMate(Unit("", b)));
	}

	[Fact]
	public void A_named_enemy_takes_the_table_stats_scaled_by_level()
	{
		using var h = new Harness();
		// The id is the name with the second argument appended, 孙策1; the stats come from the enemy
		// table for that name at level 25.
		var u = new ZhandouWujiang("孙策,孙策,25", "1");
		Assert.Equal(("孙策1", "骑", 1500, 1500, 210, 130), (u.id, u.pro, u.hp, u.hpnow, u.str, u.spd));
		Assert.Equal(("突击", "dantidmg", "鼓舞"), (u.skill1.skillname, u.skill1.type, u.skill3.skillname));
	}
}
