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
	static MyWujiangsManager M => MyWujiangsManager._instance;

	/// <summary>From the start to the generals screen with 赵云 (w1) picked from the roster.</summary>
	static Harness OpenGenerals(Harness h)
	{
		h.Start().log.GetStringBuilder().Clear();
		h.Run("click SGGameManager.MyWujiangs");
		Tile<MyWujiangPref>(SGManager._instance.mywujiangsGrid, p => p.wj?.id == "w1").OnClick();
		return h;
	}

	/// <summary>The shown cells of a grid.</summary>
	static T[] Tiles<T>(GameObject grid) where T : Component =>
		Enumerable.Range(0, grid.transform.childCount).Select(i => grid.transform.GetChild(i).GetComponent<T>())
			.Where(t => t != null && t.gameObject.activeSelf).ToArray();

	static T Tile<T>(GameObject grid, System.Func<T, bool> pick) where T : Component => Tiles<T>(grid).First(pick);

	[Fact]
	public void GeneralIsTrainedWithAnotherAsFodder()
	{
		using var h = OpenGenerals(new Harness());
		Assert.True(SGManager._instance.mywujiangs.activeSelf);
		Assert.Equal("3/400", M.wujiangnum.text);
		Assert.Equal("赵云", M.selectedWJname.text);
		Assert.Equal("碎片 60/50", M.jinshengspnum.text);
		h.Run("click MyWujiangsManager.OnClickPeiyang");
		Tile<MyWujiangPref>(SGManager._instance.mywujiangsGrid, p => p.wj?.id == "w2").OnClick();
		Assert.Equal("6485/4800", M.peiyangexp.text);
		Assert.Equal("Lv.11", M.peiyanglv2.text);
		Assert.Equal("1608", M.peiyangneedgold.text);
		h.Run("click MyWujiangsManager.PeiyangClick");
		Assert.Equal("Lv.11", M.peiyanglv.text);
		Assert.Equal("1685/6380", M.peiyangexp.text);
		Assert.Equal("498392", M.peiyanggold.text);
		Assert.Null(SGManager._instance.GetWujiangById("w2"));
		Assert.DoesNotContain("Exception", h.log.ToString());
	}

	[Fact]
	public void SoulGemIsEquippedThenStrengthenedWithFodder()
	{
		using var h = OpenGenerals(new Harness());
		var sent = new StringWriter();
		h.server.Log = sent;
		h.Run("click MyWujiangsManager.OnClickJianghun");
		Assert.False(M.jheplist[1].gameObject.activeSelf);
		Tile<JianghunEquipPref>(M.jianghungrid, p => p.jianghun?.id == "j2").OnClick();
		Assert.Equal("装备", JianghunInfoManager._instance.btn2t.text);
		h.Run("click JianghunInfoManager.EquipOrXiexia");
		Assert.Equal("j2", M.jheplist[1].jianghun.id);
		Assert.Equal("+110", M.jhdef.text);
		// The scene's first button reads 强化; nothing in the code writes it.
		JianghunInfoManager._instance.btn1t.text = "强化";
		M.jheplist[1].OnClick();
		h.Run("click MyWujiangsManager.Qianghua");
		Assert.True(M.jianghunqianghua.activeSelf);
		Assert.Equal("3", M.jhqhlv1.text);
		Assert.Equal("100/1000", M.jhqhexpn.text + "/" + M.jhqhexp.text);
		// The slot filter lists the fodder: 三 shows the unequipped gems of slot 3.
		h.Run("click MyWujiangsManager.JianghunWeizhi");
		Tile<JianghunzhengliClick>(M.jhzlGrid, r => r.transform.GetChild(0).GetComponent<UILabel>().text == "三").OnClick();
		Tile<JianghunEquipPref>(M.jhqhGrid, p => p.jianghun?.id == "j3").OnClick();
		Assert.Equal("4", M.jhqhlv2.text);
		Assert.Equal("3000", M.jhqhnm.text);
		h.Run("click MyWujiangsManager.QianghuaJianghun");
		Assert.Contains("testpa=qianghuajianghun,j2,j3", sent.ToString());
		Assert.Equal("4", M.jhqhlv1.text);
		Assert.Equal("+100", M.jhqhmpron.text);
		Assert.Equal("497000", M.yuhungold.text);
		Assert.Null(SGManager._instance.GetJianghunById("j3"));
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
		Assert.False(M.fangju.activeSelf);
		// 玄铁弓 is for bows only, so the spearman is offered 八卦甲 alone.
		Assert.Single(Tiles<EquipPref>(M.equipgrid)).OnClick();
		Assert.Equal("八卦甲lv.0", EquipDescManager._instance.nameandlv.text);
		Assert.Equal("御骑lv.2", EquipDescManager._instance.texiaos[0].transform.GetChild(0).GetComponent<UILabel>().text);
		h.Run("click MyWujiangsManager.OpenEquipOrXiexiaTip", "click MyWujiangsManager.EquipingEquip");
		Assert.True(M.fangju.activeSelf);
		Assert.Equal("八卦甲", M.fj.ename.text);
		Assert.Equal("e2", M.selectedWJ.fangjuid);
		Assert.Empty(Tiles<EquipPref>(M.equipgrid));
		Assert.DoesNotContain("Exception", h.log.ToString());
	}
}
