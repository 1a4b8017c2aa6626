/*
 * Drives the game through Harness against the reply server's canned answers. Each Fact opens the
 * generals screen, clicks buttons by name through h.Run or calls a cell's OnClick directly, and
 * checks the labels the managers set. The Theories check values derived from Wujiang and Jianghun
 * records built from strings. Cells are found in grids by what they hold rather than by position,
 * and each Fact ends by checking that no exception reached the harness log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Generals, soul gems and equipment (the shipped replies of getmywujiangs and the actions after it), and
/// the soul gem rules of Jianghun.
/// </summary>
public class GeneralsTests
{
	/// <summary>
	/// Read on each use rather than cached, so it always gives whatever instance is current at that
	/// moment.
	/// </summary>
	static MyWujiangsManager M => MyWujiangsManager._instance;

	/// <summary>From the start to the generals screen with 赵云 (w1) picked from the roster.</summary>
	static Harness OpenGenerals(Harness h)
	{
		// Clearing the log after Start means the closing checks for "Exception" judge only the
		// steps taken after the start.
		h.Start().log.GetStringBuilder().Clear();
		h.Run("click SGGameManager.MyWujiangs");
		// The roster cell holding w1 is clicked directly rather than through h.Run.
		Tile<MyWujiangPref>(SGManager._instance.mywujiangsGrid, p => p.wj?.id == "w1").OnClick();
		return h;
	}

	/// <summary>The shown cells of a grid.</summary>
	static T[] Tiles<T>(GameObject grid) where T : Component =>
		Enumerable.Range(0, grid.transform.childCount).Select(i => grid.transform.GetChild(i).GetComponent<T>())
			.Where(t => t != null && t.gameObject.activeSelf).ToArray();

	/// <summary>
	/// First throws InvalidOperationException when no shown cell matches, which fails the test at
	/// the lookup itself. Tiles indexes only below childCount, so GetChild never grows a
	/// placeholder grid here. Its null test uses the engine's equality, which also drops destroyed
	/// cells, and cells switched off with SetActive(false) are skipped.
	/// </summary>
	static T Tile<T>(GameObject grid, System.Func<T, bool> pick) where T : Component => Tiles<T>(grid).First(pick);

	[Fact]
	public void GeneralIsTrainedWithAnotherAsFodder()
	{
		using var h = OpenGenerals(new Harness());
		Assert.True(SGManager._instance.mywujiangs.activeSelf);
		Assert.Equal("4/400", M.wujiangnum.text);
		Assert.Equal("赵云", M.selectedWJname.text);
		Assert.Equal("碎片 60/50", M.jinshengspnum.text);
		h.Run("click MyWujiangsManager.OnClickPeiyang");
		Tile<MyWujiangPref>(SGManager._instance.mywujiangsGrid, p => p.wj?.id == "w2").OnClick();
		// Picking w2 as fodder previews the resulting exp and level, and the level shown after
		// PeiyangClick matches this Lv.11 preview.
		Assert.Equal("6485/4800", M.peiyangexp.text);
		Assert.Equal("Lv.11", M.peiyanglv2.text);
		Assert.Equal("1608", M.peiyangneedgold.text);
		h.Run("click MyWujiangsManager.PeiyangClick");
		Assert.Equal("Lv.11", M.peiyanglv.text);
		Assert.Equal("1685/6380", M.peiyangexp.text);
		Assert.Equal("498392", M.peiyanggold.text);
		// The fodder is used up: the manager no longer finds w2.
		Assert.Null(SGManager._instance.GetWujiangById("w2"));
		Assert.DoesNotContain("Exception", h.log.ToString());
	}

	[Fact]
	public void SoulGemIsEquippedThenStrengthenedWithFodder()
	{
		using var h = OpenGenerals(new Harness());
		var sent = new StringWriter();
		// Set after the start, so sent holds only the requests and replies of the steps below.
		// ReplyServer logs decoded fields, so the commas in testpa appear as they are.
		h.server.Log = sent;
		h.Run("click MyWujiangsManager.OnClickJianghun");
		// Slot 1 is empty until j2 is equipped into it.
		Assert.False(M.jheplist[1].gameObject.activeSelf);
		Tile<JianghunEquipPref>(M.jianghungrid, p => p.jianghun?.id == "j2").OnClick();
		Assert.Equal("装备", JianghunInfoManager._instance.btn2t.text);
		h.Run("click JianghunInfoManager.EquipOrXiexia");
		Assert.Equal("j2", M.jheplist[1].jianghun.id);
		Assert.Equal("+110", M.jhdef.text);
		M.jheplist[1].OnClick();
		h.Run("click MyWujiangsManager.Qianghua");
		Assert.True(M.jianghunqianghua.activeSelf);
		Assert.Equal("3", M.jhqhlv1.text);
		Assert.Equal("100/1000", M.jhqhexpn.text + "/" + M.jhqhexp.text);
		// The slot filter lists the fodder: 三 shows the unequipped gems of slot 3.
		h.Run("click MyWujiangsManager.JianghunWeizhi");
		Tile<JianghunzhengliClick>(M.jhzlGrid, r => r.transform.GetChild(0).GetComponent<UILabel>().text == "三").OnClick();
		Tile<JianghunEquipPref>(M.jhqhGrid, p => p.jianghun?.id == "j3").OnClick();
		// Choosing j3 as fodder previews level 4 and a cost of 3000, and the level shown after
		// QianghuaJianghun matches that preview.
		Assert.Equal("4", M.jhqhlv2.text);
		Assert.Equal("3000", M.jhqhnm.text);
		h.Run("click MyWujiangsManager.QianghuaJianghun");
		Assert.Contains("testpa=qianghuajianghun,j2,j3", sent.ToString());
		Assert.Equal("4", M.jhqhlv1.text);
		Assert.Equal("+100", M.jhqhmpron.text);
		Assert.Equal("497000", M.yuhungold.text);
		// j3 is used up as fodder.
		Assert.Null(SGManager._instance.GetJianghunById("j3"));
		h.Run("click MyWujiangsManager.UserJianghunye");
		var preset = Tile<JianghunyePref>(JianghunyeManager._instance.grid, p => p.jhy.id == "y1");
		Assert.Equal(new[] { "青龙", "白虎", "无", "无", "无", "无" }, preset.jhtyps.Select(l => l.text));
		Assert.DoesNotContain("Exception", h.log.ToString());
	}

	[Fact]
	public void GearIsPutOnTheGeneral()
	{
		using var h = OpenGenerals(new Harness());
		h.Run("click MyWujiangsManager.OnClickXiangxi");
		Assert.True(M.equipbtn.activeSelf);
		h.Run("click MyWujiangsManager.OnClickZhuangbei");
		Assert.True(M.equip.activeSelf);
		Assert.Equal("青釭剑", M.wq.ename.text);
		// fangju stays hidden until EquipingEquip puts e2 on the general.
		Assert.False(M.fangju.activeSelf);
		// The 整军 effect filter lists no gear, as 八卦甲's 整军 is 0; its 御骑 is 2.
		h.Run("click MyWujiangsManager.OnClickEquipTexiao");
		Tile<EquipzhengliPref>(M.equipzhengliGrid, r => r.lab.text == "整军").OnClick();
		Assert.Empty(Tiles<EquipPref>(M.equipgrid));
		Tile<EquipzhengliPref>(M.equipzhengliGrid, r => r.lab.text == "御骑").OnClick();
		// 玄铁弓 is for bows only, so the spearman is offered 八卦甲 alone.
		Assert.Single(Tiles<EquipPref>(M.equipgrid)).OnClick();
		Assert.Equal("八卦甲lv.0", EquipDescManager._instance.nameandlv.text);
		Assert.Equal("御骑lv.2", EquipDescManager._instance.texiaos[0].transform.GetChild(0).GetComponent<UILabel>().text);
		// The two commands run in order: the tip opens first, then the equip action is taken from
		// it.
		h.Run("click MyWujiangsManager.OpenEquipOrXiexiaTip", "click MyWujiangsManager.EquipingEquip");
		Assert.True(M.fangju.activeSelf);
		Assert.Equal("八卦甲", M.fj.ename.text);
		Assert.Equal("e2", M.selectedWJ.fangjuid);
		// Once worn, 八卦甲 no longer appears in the list.
		Assert.Empty(Tiles<EquipPref>(M.equipgrid));
		Assert.DoesNotContain("Exception", h.log.ToString());
	}

	// A level-60 two-star general's hp 10400 and def 400 grade S, and A once their own awakening
	// bonus of 11% is divided out: tong (the first value) for hp, shou (the fourth) for def.
	[Theory]
	[InlineData("=8==0==0==8", "A")]
	[InlineData("=0==0==8==0", "S")]
	public void GradeDividesOutTheStatsOwnAwakeningBonus(string juexinginfo, string grade)
	{
		using var h = new Harness();
		// The fields are underscore-separated, and juexinginfo, spliced in near the end, is the
		// only part that differs between the rows.
		var wj = new Wujiang($"w9_张飞_60_2_0_0_2500_400_10400_90_10_150_100_5_突击=1_连斩=1_坚守=1_咆哮=1_______0_0_0_0_0_0_0_0__{juexinginfo}_SR_0_0_枪_蜀_0");
		// Row one sets the first and fourth values to 8, so both stats lose their bonus and grade
		// A. Row two sets only the third, which neither stat reads, so both stay S.
		Assert.Equal(grade, SGManager._instance.GetSLevel(wj, "hp", wj.hp, wj.level, wj.star));
		Assert.Equal(grade, SGManager._instance.GetSLevel(wj, "def", wj.def, wj.level, wj.star));
	}

	// Soul gem rules. A record is id#type#pos#level#star#exp#xiyoudu#equipid#isqizhi#tx#chongzhunum#biangengpos#
	// mpro#mpron#pro1#pro1n…#pro5#pro5n[#growth count and value of pro1…pro4].
	static Jianghun Gem(int star, int level, int exp = 0, string xiyoudu = "王", string type = "白虎", string tx = "") =>
		new Jianghun($"g#{type}#1#{level}#{star}#{exp}#{xiyoudu}##0#{tx}#2#0#攻击#120#防御#30#攻击#30#速度#40000#暴击#22000##0#2#40#0#0#0#0#1#15000");

	/// <summary>
	/// Traced against Gem's record: m is mpron 120 with a plus and pro1 is 30 without one. pro3's
	/// 40000 is expected as 4 and pro4's 22000 as +2.2%. pro5 is empty, so nothing is shown.
	/// </summary>
	[Theory]
	[InlineData("m", true, "+120")]
	[InlineData("1", false, "30")]
	[InlineData("3", false, "4")]
	[InlineData("4", true, "+2.2%")]
	[InlineData("5", true, "")]
	public void StatValueIsShownInItsOwnForm(string p, bool isjia, string shown) =>
		Assert.Equal(shown, Gem(6, 0).GetPro(p, isjia));

	/// <summary>
	/// The tail of Gem's record pairs a count and a value per sub-stat: pro1 has 2 and 40, and pro4
	/// has 1 and 15000, shown as +1.5%. The main stat has no growth, so both strings are empty.
	/// </summary>
	[Theory]
	[InlineData("1", "2", "+40")]
	[InlineData("4", "1", "+1.5%")]
	[InlineData("m", "", "")]
	public void RefiningGrowthIsShownPerSubStat(string p, string count, string value)
	{
		Assert.Equal(count, Gem(6, 0).GetProCS(p));
		Assert.Equal(value, Gem(6, 0).GetProcz(p));
	}

	/// <summary>
	/// 攻击 totals 150, the main stat's 120 plus pro2's 30. No stat is 谋略命中, which gives 0, and 重铸
	/// gives the record's chongzhunum of 2.
	/// </summary>
	[Theory]
	[InlineData("攻击", 150)]
	[InlineData("谋略命中", 0)]
	[InlineData("重铸", 2)]
	public void SortKeySumsTheStatOverMainAndSubStats(string con, int key) =>
		Assert.Equal(key, Gem(6, 0).GetProByProType(con));

	/// <summary>
	/// The experience and gold needs agree in each row, and a level-15 gem needs 0.
	/// </summary>
	[Theory]
	[InlineData(6, 0, 300)]
	[InlineData(5, 14, 3750)]
	[InlineData(6, 15, 0)]
	public void NextLevelNeedsLevelTimesStarsExpAndGold(int star, int level, int need)
	{
		Assert.Equal(need, Gem(star, level).GetLevelupExp());
		Assert.Equal(need, Gem(star, level).GetLevelupNeedGold());
	}

	/// <summary>
	/// WillLvupNum stops at 15 even with the third row's large experience. From level 0, 899
	/// reaches level 1 and 1000 reaches level 2.
	/// </summary>
	[Theory]
	[InlineData(6, 0, 1000, 2)]
	[InlineData(6, 0, 899, 1)]
	[InlineData(6, 14, 100000, 15)]
	public void ExperienceClimbsLevelsUpToFifteen(int star, int level, int ex, int reached) =>
		Assert.Equal(reached, Gem(star, level).WillLvupNum(ex));

	/// <summary>
	/// With level 0 and exp 0 only the stars count: 3 stars give 900.
	/// </summary>
	[Theory]
	[InlineData(3, 0, 0, 900)]
	[InlineData(2, 2, 50, 575)]
	public void FodderGivesItsStarsSquaredAndHalfOfWhatWasPutIn(int star, int level, int exp, int given) =>
		Assert.Equal(given, Gem(star, level, exp).GetQianghuExp());

	[Theory]
	[InlineData(3, 0, "将", "", 2000, 3, 0, 0, 0)]
	[InlineData(5, 6, "侯", "", 21000, 0, 4, 0, 2)]
	[InlineData(6, 15, "王", "3_鼓舞_攻击提升", 56000, 0, 0, 5, 25)]
	public void RecyclingYieldsGoldAndSoulsByStarsLevelAndEffect(int star, int level, string xiyoudu, string tx,
		int gold, int canhun, int jinhun, int yuanhun, int jiehun)
	{
		// The rows vary star, level, xiyoudu and tx together, so each checks one whole case; all
		// five yields are compared as one array.
		var g = Gem(star, level, 0, xiyoudu, "白虎", tx);
		Assert.Equal(new[] { gold, canhun, jinhun, yuanhun, jiehun },
			new[] { g.GetHSMoney(), g.GetHSCanhun(), g.GetHSJinhun(), g.GetHSYuanhun(), g.GetHSJiehun() });
	}

	/// <summary>
	/// Only the type and the jade vary; every row uses a 6-star, level-0 王 gem.
	/// </summary>
	[Theory]
	[InlineData("白虎", "雷玉", true)]
	[InlineData("白虎", "炎玉", false)]
	[InlineData("朱雀", "烈玉", true)]
	[InlineData("朱雀", "魂玉", true)]
	public void EachJadeRefinesItsFamilyOfTypes(string type, string yu, bool can) =>
		Assert.Equal(can, Gem(6, 0, 0, "王", type).IsCanJinglian(yu));
}
