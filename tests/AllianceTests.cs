/*
 * Drives the game through the Harness's text commands ("click Type.Method", "type Type.field
 * text", "tap") and checks what the alliance, Bagua array, expedition, Shangluo campaign, cold
 * treasure and betting screens show. Most tests begin with Alliance, which founds the 蜀汉 alliance
 * from the main page. Managers are reached through their static _instance fields after the
 * commands have run. Some tests give the Harness reply lines keyed by request name, and
 * InitAtLevel builds such a line from the shipped replies.txt with one field changed. The longer
 * walks end by checking that nothing after init logged an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AllianceTests
{
	/// <summary>From the start to the main page of the alliance the player founds.</summary>
	static Harness Alliance(params string[] replies)
	{
		// Any reply lines go straight to the Harness, so a test can give the newlianmeng or
		// baguazhen answer the alliance is built from.
		var h = new Harness(replies);
		h.Start().Run("click SGGameManager.Lianmeng", "type LianmengManager.newlianmengname 蜀汉", "click LianmengManager.NewLianmeng");
		return h;
	}

	static LianmengManager Lm => LianmengManager._instance;

	/// <summary>On the deploy screen every shipped general has his troops: the last one, 魏延, is deployed, his
	/// stats shown, and the fight sent with him.</summary>
	static void DeploysWeiyan(Harness h, string fight)
	{
		var cz = ChuzhanzhunbeiManager._instance;
		cz.GetPrefByWujiangId("w7").OnClick();
		cz.chuzhanlist[0].GetComponent<ChuzhanShow>().OnClick();
		Assert.Equal(("魏延", "突击", "坚守"), (cz.chuzhanlist[0].GetComponent<ChuzhanShow>().wjname.text, cz.skill1name.text, cz.skill3name.text));
		var sent = new StringWriter();
		// The writer is swapped in only here, so the Contains check below sees just what is
		// written from the Chuzheng click on.
		h.server.Log = sent;
		h.Run("click ChuzhanzhunbeiManager.Chuzheng");
		// The fight's own parameters come first, then "normal" and the deployed general's id, so
		// "yuanzhengfight,1" must arrive as "testpa=yuanzhengfight,1,normal,w7".
		Assert.Contains("testpa=" + fight + ",normal,w7", sent.ToString());
	}

	/// <summary>The first item a chest's content list shows.</summary>
	static ZhandouResultItem Item(GameObject grid) => grid.transform.GetChild(0).GetComponent<ZhandouResultItem>();

	[Fact]
	public void PlayerFoundsAnAllianceAndChallengesTheBoss()
	{
		// No replies are given, so the shipped ones supply the two alliances listed and the 2/6
		// members and 5000 funds of the new one.
		using var h = new Harness();
		h.Start().Run("click SGGameManager.Lianmeng");
		Assert.True(SGGameManager._instance.lianmeng.activeSelf);
		Assert.True(Lm.nolianmeng.activeSelf);
		Assert.Equal(new[] { "魏武", "东吴" }, Lm.lianmengGrid.transform.Cast<Transform>().Select(t => t.GetComponent<LianmengPref>().lianmengname.text));
		h.Run("type LianmengManager.newlianmengname 蜀汉", "click LianmengManager.NewLianmeng");
		Assert.True(Lm.lianmengmain.activeSelf);
		Assert.Equal("2/6", Lm.lianmengmembernum.text);
		Assert.Equal("5000", Lm.lianmengzijin.text);
		h.Run("click LianmengManager.OnClickLianmengjudian");
		Assert.Equal("300秒", Lm.fangshoushixian.text);
		Assert.Equal("lv.10 刘备", Lm.zhushuailvandname.text);
		Assert.Equal("赵云", Lm.zhushuaizhenrong2.text);
		h.Run("click LianmengManager.OnClickXuanzhan");
		Assert.Equal("魏武", Lm.enemylianmengGrid.transform.GetChild(0).GetComponent<ChooseLianmengPref>().lianmengname.text);
		h.Run("click ChooseLianmengPref.OnClick");
		Assert.True(Lm.lianmenggongdajudian.activeSelf && !Lm.lianmengchooseenemy.activeSelf);
		Assert.Equal("董卓", Lm.bossname.text);
		Assert.Equal("300/1200", Lm.bosshpnow.text);
		Assert.Equal(0.25f, Lm.bosshpbar.value);
		// Only the log after the first "init," is checked, up to any later one; a log without
		// "init," fails here on the index rather than on the assertion.
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	/// <summary>The player's own rank in the alliance decides what the member rows and the quit button offer.</summary>
	[Theory]
	[InlineData("盟主", "解散联盟", true, true)]
	[InlineData("副盟主", "退出联盟", false, true)]
	[InlineData("成员", "退出联盟", false, false)]
	public void RankDecidesTheMemberButtons(string zhiwu, string quit, bool promote, bool expel)
	{
		// The other ranked member is 盟主 unless the player holds that rank, in which case he is
		// 副盟主, so each case has exactly one 盟主.
		var other = zhiwu == "盟主" ? "副盟主" : "盟主";
		// Members are separated by ':' inside one '_' field; the 刘备 entry carries the rank under
		// test, and 曹操, a plain 成员, comes third.
		var l1 = $"L1_蜀汉_2_5000_3000_120_80_20002,孙权,8,2,normal,{other},孙权,20,100:10001,刘备,10,3,normal,{zhiwu},刘备,50,300:"
			+ "30003,曹操,12,1,normal,成员,曹操,0,0__2_1_200_100_10_20_30_40";
		using var h = Alliance("newlianmeng\tactionstatus=1\tpstr=" + l1);
		Assert.Equal(quit, Lm.quitlianmengL.text);
		// Rows follow the order of the members in l1, so child 2 is 曹操, the one member every rank
		// in the cases outranks or equals.
		var cao = Lm.memberGrid.transform.GetChild(2).GetComponent<LianmengMemberPref>();
		Assert.Equal(promote, cao.btn1.activeSelf);
		Assert.Equal(expel, cao.btn2.activeSelf);
	}

	[Fact]
	public void PlayerWalksTheBaguaArray()
	{
		using var h = Alliance();
		h.Run("click LianmengManager.Baguazhen");
		Assert.True(Lm.baguazhen.activeSelf);
		Assert.Equal("13天0小时0分", Lm.baguashengyutime.text);
		Assert.Equal("40/100", Lm.baguanodes[0].point.text);
		Assert.True(Lm.baguanodes[13].wenhao.gameObject.activeSelf);
		// Node 13 is not next to a taken node, so the click only shows the tip and the description
		// panel stays shut; node 1 below opens it.
		h.Run("click BguaNodeManager#13.OnClick");
		Assert.Equal("只有攻克相邻关卡才可攻打此关卡", AllSTipManager._intance.tiplabel.text);
		Assert.False(Lm.baguaguanqiadesc.activeSelf);
		h.Run("click BguaNodeManager#1.OnClick", "click LianmengManager.OnClickOpenzhandoujilu");
		Assert.Equal("合战", Lm.guanqiatype.text);
		Assert.Equal("胜利", Lm.zhandoujilugrid.transform.GetChild(0).GetComponent<Baguazhandoujilupref>().result.text);
		h.Run("click LianmengManager.CloseGuanqiaDesc", "click LianmengManager.OnClickOpenBaguaGongxian");
		var first = Lm.baguagongxiangrid.transform.GetChild(0).GetComponent<BaguagongxianPref>();
		Assert.Equal(("孙权", "1"), (first.lvandname.text, first.rank.text));
		h.Run("click LianmengManager.CloseBaguaGongxian", "click LianmengManager.OnClickBaguajiangli");
		Assert.Equal("可选取", Lm.choosestatus.text);
		Assert.Equal("孙权", Lm.baguabaoxiangGrid.transform.GetChild(0).GetComponent<BaguaBaoxiangPref>().ownername.text);
		Assert.True(Lm.baguabaoxiangGrid.transform.GetChild(1).GetComponent<BaguaBaoxiangPref>().wenhao.activeSelf);
		// Chest 1 is a different chest from chest 0, owned by 孙权, so its status turns to 不可选 while
		// its content shows 30 宝石.
		h.Run("click BaguaBaoxiangPref#1.OnClick");
		Assert.Equal(("宝石", "30", "不可选"), (Item(Lm.baguabaoxianginfoGrid).itemname.text, Item(Lm.baguabaoxianginfoGrid).num.text, Lm.choosestatus.text));
		h.Run("click BaguaBaoxiangPref#0.OnClick");
		Assert.Equal("将印", Item(Lm.baguabaoxianginfoGrid).itemname.text);
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	/// <summary>The array's grade follows the days left of its 14-day run; when the run is over the array closes.</summary>
	[Theory]
	[InlineData(1440, "SSSS", true)]
	[InlineData(10080, "A", true)]
	[InlineData(18800, "D", true)]
	[InlineData(20160, "", false)]
	public void BaguaGradeFollowsTheDaysLeft(int minutes, string grade, bool open)
	{
		// 20160 is 14 × 1440 minutes, the whole run, so that case expects the array shut and the
		// alliance page shown again; 1440 leaves 13 days and the top grade.
		using var h = Alliance("baguazhen\tactionstatus=1\tpstr=" + minutes + "||0,0,100,40,首领,张角,open");
		h.Run("click LianmengManager.Baguazhen");
		Assert.Equal(grade, Lm.baguapingji.text);
		Assert.Equal(open, Lm.baguazhen.activeSelf);
		Assert.Equal(!open, Lm.lianmengmain.activeSelf);
	}

	[Fact]
	public void PlayerMarchesOnTheExpeditionAndShops()
	{
		using var h = Alliance();
		h.Run("click LianmengManager.CheckYuanzhengIsFirst");
		Assert.True(Lm.yuanzhengsure.activeSelf);
		h.Run("click LianmengManager.Yuanzheng");
		Assert.True(Lm.yuanzheng.activeSelf);
		Assert.Equal("6天7小时20分", Lm.yuanzhengshengyushijian.text);
		Assert.Equal("第一篇 黄巾之乱", Lm.currenzhangjiename.text);
		Assert.True(Lm.yuanzhengnodes[0].guangdian.gameObject.activeSelf);
		Assert.Equal(Color.red, Lm.yuanzhengnodes[2].wenhao.color);
		h.Run("click YuanzhengNodeManager#0.OnClick");
		Assert.Equal("第一章", Lm.guanqiadescyuanzhengzhang.text);
		Assert.Equal("800/1000", Lm.yuanzhengenemys[0].hp.text);
		h.Run("click LianmengManager.CloseYuanzhengGuanqiaDesc", "click LianmengManager.OpenYuanzhengShopsend");
		var shop = YuanzhengManager._instance;
		Assert.True(Lm.yuanzhengshop.activeSelf);
		Assert.Equal(("500", "0/6"), (shop.gold.text, shop.cangkunum.text));
		// Buying the first shop item takes the gold from 500 to 380, a price of 120, and adds one
		// of the six storage places.
		h.Run("click YuanzhengShopEquip.Buy");
		Assert.Equal(("380", "1/6"), (shop.gold.text, shop.cangkunum.text));
		h.Run("click LianmengManager.CloseYuanzhengShop", "click LianmengManager.OnClickYuanzhengjiangli", "click BaguaBaoxiangPref#1.OnClick");
		Assert.Equal(("金币", "2000"), (Item(Lm.yuanzhengbaoxianginfoGrid).itemname.text, Item(Lm.yuanzhengbaoxianginfoGrid).num.text));
		h.Run("click LianmengManager.YuanzhengGetWjInfo");
		DeploysWeiyan(h, "yuanzhengfight,1");
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	[Fact]
	public void PlayerEntersTheShangluoCampaign()
	{
		using var h = Alliance();
		var tf = TaofaManager._instance;
		h.Run("click LianmengManager.CheckShangluoIsFirst", "click LianmengManager.EnterShangluo");
		Assert.True(Lm.taofa.activeSelf);
		Assert.Equal("11天22小时", Lm.shangluoshengyushijian.text);
		Assert.Equal(("100", "+300"), (tf.jin.text, tf.tongchanliang.text));
		// The node asked for at (5, 5) is labelled 村庄(6,7), and the attack below is sent as
		// "shangluofight,6,7".
		var centre = tf.GetNodeManagerByPos(5, 5);
		Assert.Equal(("村庄", "3"), (centre.nodetype.text, centre.nodelevel.text));
		centre.OnClick();
		Assert.Equal(("村庄(6,7)", "攻占"), (tf.choosezuobiaoandname.text, tf.gongzhanorfangqi.text));
		h.Run("click TaofaManager.Qingbao");
		Assert.Equal("村庄 Lv.3", tf.qingbaoNameAndLevel.text);
		Assert.Equal("黄巾兵", tf.zhujungrid.transform.GetChild(0).GetComponent<TaofaZhujunPref>().names[0].text);
		h.Run("click TaofaManager.CloseNodeQingbao", "click TaofaManager.EnterDabenying", "click TaofaManager.Tansuo");
		Assert.Equal(("精铁", "2/5"), (tf.gettiplabel.text, tf.tansuonum.text));
		Assert.Equal(3, tf.tansuogrid.transform.childCount);
		h.Run("click ShangluoTansuoShopPref#0.OnClick");
		Assert.Equal(("70", true), (tf.neizhenggold.text, tf.tansuogrid.transform.GetChild(0).GetComponent<ShangluoTansuoShopPref>().yigoumai.activeSelf));
		tf.duanzaogrid.transform.GetChild(1).GetComponent<ShangluoduanzaoPref>().OnClick();
		h.Run("click TaofaManager.Duanzao");
		Assert.Equal(("普通防具", "精铁剑lv.0"), (tf.chooseduanzao, EquipDescManager._instance.nameandlv.text));
		h.Run("click LianmengManager.OnClickShangluojiangli", "click BaguaBaoxiangPref#1.OnClick");
		Assert.Equal(("金", "30"), (Item(Lm.shangluobaoxianginfoGrid).itemname.text, Item(Lm.shangluobaoxianginfoGrid).num.text));
		// The centre node is chosen again after the reward pages, before the attack button reads
		// the choice.
		centre.OnClick();
		h.Run("click TaofaManager.GongzhanOrFangqi");
		// The attack goes through the same deploy screen as the expedition, so the same w7 checks
		// apply.
		DeploysWeiyan(h, "shangluofight,6,7");
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	[Fact]
	public void PlayerOpensColdTreasureChests()
	{
		using var h = new Harness();
		h.Start();
		var hm = HanshibaozangManager._instance;
		// No alliance is needed here: the cold treasure page opens from the main page.
		h.Run("click SGGameManager.OnClickHanshiBaozang");
		Assert.True(SGGameManager._instance.hanshibaozang.activeSelf);
		Assert.Equal(("1层", "张角"), (hm.ceng.text, hm.djiang.text));
		Assert.True(hm.baozangs[24].wenhao.activeSelf);
		h.Run("click HanshibaoxiangPref#4.OnClick");
		Assert.True(hm.baozangs[4].neirong.activeSelf);
		Assert.Equal(("宝石", "50"), (hm.baozangs[4].neirongname.text, hm.baozangs[4].neirongnum.text));
		h.Run("click HanshibaozangManager.ChangeDajiang");
		Assert.Equal("管亥", hm.djiang.text);
		h.Run("click HanshibaozangManager.NextCengbaozang");
		Assert.Equal("2层", hm.ceng.text);
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	/// <summary>The shipped init with the player's level (field 32 of userziyuan) set.</summary>
	static string InitAtLevel(int lv)
	{
		// Takes the first replies.txt line that starts with "init" and a tab, and splits it into
		// its tab-separated fields.
		var init = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "replies.txt")).First(l => l.StartsWith("init\t")).Split('\t');
		// If no field starts with "userziyuan=", FindIndex gives -1 and the next line throws.
		int i = Array.FindIndex(init, f => f.StartsWith("userziyuan="));
		var ziyuan = init[i].Split('_');
		// Field 0 still carries the "userziyuan=" prefix, so index 32 is untouched by it and Join
		// puts the prefix back unchanged.
		ziyuan[32] = lv.ToString();
		init[i] = string.Join("_", ziyuan);
		return string.Join("\t", init);
	}

	[Fact]
	public void PlayerBetsOnTheBlueTeam()
	{
		using var h = new Harness();
		h.Start().Run("click SGGameManager.Jingcai");
		var jc = JingcaiManager._instance;
		Assert.True(SGGameManager._instance.jingcai.activeSelf);
		Assert.Equal(("刘备", "张辽"), (jc.names1[0].text, jc.names2[4].text));
		Assert.Equal(("120000", "5/8", "无"), (jc.goldteam1.text, jc.shengdian.text, jc.yazhuqianchoosevic.text));
		h.Run("click JingcaiManager.OnClickQingbao2");
		Assert.Equal(("曹操", "150"), (jc.jingcaiinfolist[0].wjname.text, jc.jingcaiinfolist[0].str.text));
		// The stake changed here must still be shown after the player leaves for another page and
		// comes back to the betting page.
		h.Run("click JingcaiManager.ChangeChoosedw", "click SGGameManager.OpenXianshihuodong", "click SGGameManager.Jingcai");
		Assert.Equal("金币x20000", jc.yazhuqianchoosedangwei.text);
		var sent = new StringWriter();
		h.server.Log = sent;
		h.Run("click JingcaiManager.ChangeChoosevic", "click JingcaiManager.YazhuSure");
		// The newline makes the match end at the last parameter, so a request with further values
		// after "1,1" would not pass.
		Assert.Contains("testpa=jingcaisure,1,1" + Environment.NewLine, sent.ToString()); // the stake shown, not the one picked before
		Assert.True(jc.yazhuhou.activeSelf);
		Assert.Equal(("蓝", "金币x20000", "未开战"), (jc.yazhuhouchoosevic.text, jc.yazhuhouchoosedangwei.text, jc.yazhuhouresult.text));
		Assert.DoesNotContain("Exception", h.log.ToString().Split("init,")[1]);
	}

	[Fact]
	public void BettingNeedsLevel30()
	{
		// With the player at level 29, one below the limit, the click shows the tip and the
		// betting page stays shut.
		using var h = new Harness(InitAtLevel(29));
		h.Start().Run("click SGGameManager.Jingcai");
		Assert.Equal("需要30级才能进入", AllSTipManager._intance.tiplabel.text);
		Assert.False(SGGameManager._instance.jingcai.activeSelf);
	}
}
