//将魂类
public class Jianghun {

	public string id;
	//套装种类，如应龙、白虎
	public string type;
	//位置 1~6
	public int pos;
	//强化等级 0~15
	public int level;
	//星级 1~6
	public int star;
	//当前等级内的经验
	public int exp;
	//稀有度 兵 校 将 侯 王
	public string xiyoudu;
	//装备它的武将id，未装备为空
	public string equipid;
	//1为已弃置
	public int isqizhi;
	//特效 "编号_名称_描述"，没有为空
	public string tx;
	public int chongzhunum;
	//变更过的副属性 1~4，0为没有变更过
	public int biangengpos;
	//主属性
	public string mpro;
	public string pro1;
	public string pro2;
	public string pro3;
	public string pro4;
	public string pro5;
	public int pro1n;
	public int pro2n;
	public int pro3n;
	public int pro4n;
	public int pro5n;
	public bool isSelect;

	/// <summary>
	/// The highest strengthening level (MyWujiangsManager.QianghuaJianghun refuses at 15).
	/// </summary>
	const int maxlevel = 15;

	int mpron;
	//副属性1~4的成长次数和成长值
	int[] procs = new int[4];
	int[] procz = new int[4];

	/// <summary>
	/// Record is id#type#pos#level#star#exp#xiyoudu#equipid#isqizhi#tx#chongzhunum#biangengpos#mpro#mpron#pro1#pro1n#pro2#pro2n#pro3#pro3n#pro4#pro4n#pro5#pro5n,
	/// optionally followed by #pro1cs#pro1cz#pro2cs#pro2cz#pro3cs#pro3cz#pro4cs#pro4cz (how many
	/// times each sub-stat was grown by refining, and the value that growth added; 0 when left
	/// out). The record sits inside ',' '|' ':' '-' and '=' lists (item strings, userjianghun,
	/// name cards, map items), so it uses '#'; tx keeps its own '_' parts. Values of the percent
	/// stats and 速度 are stored times 10000, as JinglianPref shows them. An empty equipid or tx,
	/// and an empty sub-stat name with value 0, mean none.
	/// </summary>
	public Jianghun(string info) {
		string[] ss = info.Split('#');
		id = ss[0];
		type = ss[1];
		pos = int.Parse(ss[2]);
		level = int.Parse(ss[3]);
		star = int.Parse(ss[4]);
		exp = int.Parse(ss[5]);
		xiyoudu = ss[6];
		equipid = ss[7];
		isqizhi = int.Parse(ss[8]);
		tx = ss[9];
		chongzhunum = int.Parse(ss[10]);
		biangengpos = int.Parse(ss[11]);
		mpro = ss[12];
		mpron = int.Parse(ss[13]);
		pro1 = ss[14];
		pro1n = int.Parse(ss[15]);
		pro2 = ss[16];
		pro2n = int.Parse(ss[17]);
		pro3 = ss[18];
		pro3n = int.Parse(ss[19]);
		pro4 = ss[20];
		pro4n = int.Parse(ss[21]);
		pro5 = ss[22];
		pro5n = int.Parse(ss[23]);
		if (ss.Length > 31) {
			for (int i = 0; i < 4; i++) {
				procs[i] = int.Parse(ss[24 + i * 2]);
				procz[i] = int.Parse(ss[25 + i * 2]);
			}
		}
	}

	/// <summary>
	/// Name and value of a stat: "m" is the main stat, "1" to "5" the sub-stats. Anything else
	/// gives an empty name and 0.
	/// </summary>
	void GetProInfo(string p, out string n, out int v) {
		n = string.Empty;
		v = 0;
		if (p == "m") {
			n = mpro;
			v = mpron;
		} else if (p == "1") {
			n = pro1;
			v = pro1n;
		} else if (p == "2") {
			n = pro2;
			v = pro2n;
		} else if (p == "3") {
			n = pro3;
			v = pro3n;
		} else if (p == "4") {
			n = pro4;
			v = pro4n;
		} else if (p == "5") {
			n = pro5;
			v = pro5n;
		}
	}

	/// <summary>
	/// A stored value as the screens write it: the percent stats divide by 10000 and add "%"
	/// (22000 is "2.2%"), 速度 divides by 10000 without "%", 攻击 防御 兵力 are shown as they are.
	/// </summary>
	static string ProValueStr(string n, int v) {
		if (n == "攻击加成" || n == "防御加成" || n == "兵力加成" || n == "暴击" || n == "暴击伤害" || n == "谋略命中" || n == "谋略抵抗") {
			return (v / 10000f) + "%";
		}
		if (n == "速度") {
			return (v / 10000f) + string.Empty;
		}
		return v + string.Empty;
	}

	/// <summary>
	/// The value of stat p ("m" main, "1" to "5" sub-stats). The strengthen and refine screens
	/// (isjia true) show it as a bonus with "+", e.g. "+120" or "+2.2%"; the detail and reforge
	/// screens (false) show the bare value. A stat that is not there gives an empty string.
	/// </summary>
	public string GetPro(string p, bool isjia = true) {
		string n;
		int v;
		GetProInfo(p, out n, out v);
		if (n == null || n == string.Empty) {
			return string.Empty;
		}
		return (isjia ? "+" : string.Empty) + ProValueStr(n, v);
	}

	/// <summary>
	/// How many times sub-stat p ("1" to "4") has been grown by refining (成长). Other stats give
	/// an empty string.
	/// </summary>
	public string GetProCS(string p) {
		int i = SubIndex(p);
		if (i < 0) {
			return string.Empty;
		}
		return procs[i] + string.Empty;
	}

	/// <summary>
	/// The value that refining has added to sub-stat p ("1" to "4"), in the stat's own form with
	/// "+", e.g. "+40" or "+1.5%". Other stats give an empty string.
	/// </summary>
	public string GetProcz(string p) {
		int i = SubIndex(p);
		if (i < 0) {
			return string.Empty;
		}
		string n;
		int v;
		GetProInfo(p, out n, out v);
		return "+" + ProValueStr(n, procz[i]);
	}

	static int SubIndex(string p) {
		if (p == "1") {
			return 0;
		} else if (p == "2") {
			return 1;
		} else if (p == "3") {
			return 2;
		} else if (p == "4") {
			return 3;
		}
		return -1;
	}

	/// <summary>
	/// The sort key for one stat name: the sum of the stored values of the main stat and the
	/// sub-stats with that name, 0 when the gem has none. "重铸" sorts by the reforge count.
	/// </summary>
	public int GetProByProType(string con) {
		if (con == "重铸") {
			return chongzhunum;
		}
		int sum = 0;
		if (mpro == con) {
			sum += mpron;
		}
		if (pro1 == con && pro1n > 0) {
			sum += pro1n;
		}
		if (pro2 == con && pro2n > 0) {
			sum += pro2n;
		}
		if (pro3 == con && pro3n > 0) {
			sum += pro3n;
		}
		if (pro4 == con && pro4n > 0) {
			sum += pro4n;
		}
		if (pro5 == con && pro5n > 0) {
			sum += pro5n;
		}
		return sum;
	}

	/// <summary>
	/// The slot as the screens write it: 一 to 六 for 1 to 6 (the ore "原石*type*slot" is named
	/// with it). Another slot gives an empty string.
	/// </summary>
	public string GetPosStr() {
		string[] ss = { "一", "二", "三", "四", "五", "六" };
		if (pos >= 1 && pos <= 6) {
			return ss[pos - 1];
		}
		return string.Empty;
	}

	/// <summary>
	/// Experience to go from level lv to lv+1: (lv+1)*star*50, e.g. 300 for a 6-star at 0 and
	/// 4500 from 14 to 15; 0 from the top level on.
	/// </summary>
	int NeedExpByLv(int lv) {
		if (lv >= maxlevel) {
			return 0;
		}
		return (lv + 1) * star * 50;
	}

	/// <summary>
	/// Experience the next level needs (shown beside exp); 0 at level 15.
	/// </summary>
	public int GetLevelupExp() {
		return NeedExpByLv(level);
	}

	/// <summary>
	/// The gem's own fee for its next level, before any fodder: (level+1)*star*50 gold, 0 at level
	/// 15. Each fodder then adds star*500+500 on the screen (MyWujiangsManager.QianghuaClick).
	/// </summary>
	public int GetLevelupNeedGold() {
		if (level >= maxlevel) {
			return 0;
		}
		return (level + 1) * star * 50;
	}

	/// <summary>
	/// Experience this gem gives when fed to another: star*star*100, plus half of what was put
	/// into it (its exp and every level it climbed). A 3-star at 0 gives 900; a 2-star at level 2
	/// with 50 exp gives 400 + (50 + 100 + 200) / 2 = 575.
	/// </summary>
	public int GetQianghuExp() {
		int invested = exp;
		for (int lv = 0; lv < level; lv++) {
			invested += NeedExpByLv(lv);
		}
		return star * star * 100 + invested / 2;
	}

	/// <summary>
	/// The level reached with ex experience in the current level (exp plus the fodder's), taking
	/// each level's need in turn from the current level and stopping at 15. A 6-star at 0 with
	/// 1000 reaches 2 (300 + 600), with 899 it reaches 1.
	/// </summary>
	public int WillLvupNum(int ex) {
		int rt = level;
		while (rt < maxlevel && ex >= NeedExpByLv(rt)) {
			ex -= NeedExpByLv(rt);
			rt++;
		}
		return rt;
	}

	/// <summary>
	/// Rarity as a number: 兵 0, 校 1, 将 2, 侯 3, 王 4 (the number of starting sub-stats); an
	/// unknown one counts 0, as in the SGManager.JianghunQuanzhong example.
	/// </summary>
	public int GetXiyouduNum() {
		if (xiyoudu == "校") {
			return 1;
		} else if (xiyoudu == "将") {
			return 2;
		} else if (xiyoudu == "侯") {
			return 3;
		} else if (xiyoudu == "王") {
			return 4;
		}
		return 0;
	}

	/// <summary>
	/// Recycle gold: (star*500+500)*(level+1), e.g. 2000 for a 3-star at 0, 56000 for a 6-star
	/// at 15.
	/// </summary>
	public int GetHSMoney() {
		return (star * 500 + 500) * (level + 1);
	}

	/// <summary>
	/// Recycle 残魂: 1- to 4-star gems give their star count, others none.
	/// </summary>
	public int GetHSCanhun() {
		if (star <= 4) {
			return star;
		}
		return 0;
	}

	/// <summary>
	/// Recycle 金魂: a 5-star gives 1 plus its rarity number, others none.
	/// </summary>
	public int GetHSJinhun() {
		if (star == 5) {
			return 1 + GetXiyouduNum();
		}
		return 0;
	}

	/// <summary>
	/// Recycle 原魂: a 6-star gives 1 plus its rarity number, others none.
	/// </summary>
	public int GetHSYuanhun() {
		if (star == 6) {
			return 1 + GetXiyouduNum();
		}
		return 0;
	}

	/// <summary>
	/// Recycle 劫魂: one for every sub-stat boost the gem reached (levels 3, 6, 9, 12, 15), five
	/// times as many for a gem with an effect, whose reforge costs 50 劫魂 instead of 10.
	/// </summary>
	public int GetHSJiehun() {
		int n = level / 3;
		if (IsSp()) {
			n *= 5;
		}
		return n;
	}

	/// <summary>
	/// A gem that carries an effect (tx), shown in the SP colour; only 6-star gems in slots 1, 3
	/// and 5 can be given one.
	/// </summary>
	public bool IsSp() {
		return tx != null && tx != string.Empty;
	}

	/// <summary>
	/// Whether a jade of kind yu may refine this gem. 魂玉 fits every gem; each of the other four
	/// fits the five types of one family (the families of the shop and of the dungeons 祝融, 女娲,
	/// 蚩尤, 盘古): 炎玉 神火 (祝融 玄武 雏凤 神农 冢虎), 冰玉 女娲 (女娲 七杀 伏羲 贪狼 应龙),
	/// 烈玉 魔血 (蚩尤 青龙 朱雀 伏龙 共工), 雷玉 鸿蒙 (盘古 麒麟 破军 幼麟 白虎).
	/// </summary>
	public bool IsCanJinglian(string yu) {
		string types = string.Empty;
		if (yu == "魂玉") {
			return true;
		} else if (yu == "炎玉") {
			types = "祝融,玄武,雏凤,神农,冢虎";
		} else if (yu == "冰玉") {
			types = "女娲,七杀,伏羲,贪狼,应龙";
		} else if (yu == "烈玉") {
			types = "蚩尤,青龙,朱雀,伏龙,共工";
		} else if (yu == "雷玉") {
			types = "盘古,麒麟,破军,幼麟,白虎";
		}
		foreach (string t in types.Split(',')) {
			if (t != string.Empty && t == type) {
				return true;
			}
		}
		return false;
	}
}
