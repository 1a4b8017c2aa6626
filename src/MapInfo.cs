/*
 * Holds the state of one battle map: a grid of Node cells indexed [x, y] with x below lie and y
 * below hang, the hero list zhujues, the zhujue position, round counters and rewards. A map comes
 * either from the string constructor, which reads the layout ToStr writes, or from the default
 * constructor followed by Init, which parses a built-in level string. Later play reads and changes
 * the same grid through the neighbour getters, RoundUp and RoundCheck, enemy removal and the hero
 * helpers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class MapInfo  {

	public int zhangjieId;
	public int hang;
	public int lie;
	/// <summary>
	/// Sized [lie, hang], so the first index is x and the second is y; every lookup in this class
	/// uses nodes[x, y].
	/// </summary>
	public Node[,] nodes;
	public int round;
	public int roundMax;
	public string viccon;
	public string defcon;

	public int podi;
	public int podiMax;

	public Vector2 zhujue;
	public List<ZhandouWujiang> zhujues = new List<ZhandouWujiang>();
	public string zhandoutypeinfo = string.Empty;
	public int exp;
	public int gold;

	public List<string> items = new List<string>();
	/// <summary>
	/// Next id handed to an enemy by SetDijunid. It is saved and restored as '_' field 10, so ids
	/// keep increasing across a save.
	/// </summary>
	public int id;
	public int zhengjiucnuzhuangnum;
	public string startdia;
	public string enddia;

	public int needjl;
	public MapInfo() {

	}

	/// <summary>
	/// Expects '='-separated segments. The first holds the 17 '_' fields ToStr writes. Each middle
	/// segment is one hero. The last holds '-'-separated items, ending with the '$'-joined node
	/// list. With two heroes the string splits into four segments, and the heroes come from
	/// segments 1 and 2.
	/// </summary>
	public MapInfo(string info) {
		Debug.Log(info);

		var split = info.Split('=');
		//level part
		var split1 = split[0].Split('_');

		zhangjieId = int.Parse(split1[0]);
		hang = int.Parse(split1[1]);
		lie = int.Parse(split1[2]);
		round = int.Parse(split1[3]);
		roundMax = int.Parse(split1[4]);
		viccon = split1[5];
		defcon = split1[6];
		zhandoutypeinfo = split1[7];
		exp = int.Parse(split1[8]);
		gold = int.Parse(split1[9]);
		id = int.Parse(split1[10]);
		zhengjiucnuzhuangnum = int.Parse(split1[11]);
		startdia = split1[12];
		enddia = split1[13];
		zhujue.x = int.Parse(split1[14]);
		zhujue.y = int.Parse(split1[15]);
		needjl = int.Parse(split1[16]);

		zhujues = new List<ZhandouWujiang>();
		for (int i = 1;i<split.Length-1;i++) {
			zhujues.Add(new ZhandouWujiang(split[i]));
		}

      

		//item part
		var splititem = split[split.Length - 1].Split('-');

		// Every '-' piece except the last is an item name; the last piece holds the nodes.
		for (int i = 0; i < splititem.Length - 1; i++) {
			items.Add(splititem[i]);
		}


		var split2 = splititem[splititem.Length - 1].Split('$');
      

		nodes = new Node[lie, hang];
        foreach (string s in split2) {
			// The trailing '$' that ToStr writes leaves an empty final piece, which is skipped.
			// Each node places itself by its own x and y.
			if (s != string.Empty) {
				Node n = new Node(s);
				nodes[n.x, n.y] = n;
			}
		}
        
	}

	/// <summary>
	/// Copies the content of the stored node at n's coordinates onto n. The position, desc and
	/// istansuo of n are left as they are. If no stored node matches, n is unchanged.
	/// </summary>
	public void Updatenode (Node n) {
		foreach (var item in nodes) {
			if (item.x == n.x && item.y == n.y) {
				n.name = item.name;
				n.type = item.type;
				n.enemylist = item.enemylist;
				n.status = item.status;
				n.naijiu = item.naijiu;
				n.naijiunow = item.naijiunow;
				n.dia = item.dia;
				n.item = item.item;
			}
		}
	}

	/// <summary>
	/// Writes the fields in the order the string constructor reads them. Each hero, item and node
	/// is followed by its separator, so the hero part always ends with '='.
	/// </summary>
	public string ToStr () {
		string s = string.Empty;
		//level part

		s += zhangjieId + "_" + hang + "_" + lie + "_" + round + "_" + roundMax + "_" + viccon + "_" + defcon + "_" + zhandoutypeinfo + "_";
		s += exp + "_" + gold+ "_" + id + "_" + zhengjiucnuzhuangnum+ "_" + startdia+ "_" + enddia+ "_";

		s += zhujue.x + "_" + zhujue.y + "_"+ needjl+"=";

		foreach (var item in zhujues) {
			s +=item.ZdwjToString() + "=";
		}

		
		//item part
		foreach (var item in items) {
			s += item + "-";
		}

		// foreach over the 2D array visits nodes[0,0], nodes[0,1] and so on, with y changing
		// fastest.
		foreach (Node n in nodes) {
			s += n.ToStr() + "$";
		}

		return s;

	}
    
    /// <summary>
    /// True only when no hero has hpnow below hpmaxnow; an empty hero list gives true.
    /// </summary>
    public bool IsMaxHp () {
		bool isMaxhp = true;
		foreach (var item in zhujues) {
			if (item.hpnow < item.hpmaxnow) {
				isMaxhp = false;
			}
		}
		return isMaxhp;
	}

	/// <summary>
	/// Returns the first 城池 cell that still holds enemies, in the array's x-then-y order, or
	/// Vector2.zero when none does.
	/// </summary>
	public Vector2 GetChengchiPos () {
		foreach (var item in nodes) {
			if (item.type == "城池" && item.enemylist.Count>0) {
				return new Vector2(item.x, item.y);
			}
		}

		return Vector2.zero;
	}

	/// <summary>
	/// Builds a fixed level without a saved map. It adds five heroes on team 1 at positions 1 to 5,
	/// then parses a built-in '|'-separated level string. The heroes are appended to the existing
	/// list, so use this on an instance made by the default constructor.
	/// </summary>
	public void Init () {

		zhandoutypeinfo = "tansuo";

		zhujues.Add(new ZhandouWujiang("孙策,孙策,50","1"));
		zhujues.Add(new ZhandouWujiang("荀彧,荀彧,50","1"));
		zhujues.Add(new ZhandouWujiang("孙坚,孙坚,50","1"));
		zhujues.Add(new ZhandouWujiang("糜竺,糜竺,50","1"));
		zhujues.Add(new ZhandouWujiang("李儒,李儒,50","1"));
		for (int i = 0; i < zhujues.Count; i++) {
			zhujues[i].teamcode = 1;
			zhujues[i].poscode = i + 1;
		}

		//25
		string info = "100,击败曹操,全军溃败,15,3,平原,山地,:东风已起;:开始这决定天下大势的一战吧,25|0,0+0,1+0,2+0,3+0,4+0,5+0,6+0,7+2,0+2,1+2,2+2,3+2,4+2,5+2,6+2,7|1,0,曹操||1,8,曹操|1,14|1,9,平原,江河.1,10,平原,江河.1,11,平原,江河.1,12,平原,江河.0,8,江河,江河.0,9,江河,江河.0,10,江河,江河.0,11,江河,江河.0,12,江河,江河.2,8,江河,江河.2,9,江河,江河.2,10,江河,江河.2,11,江河,江河.2,12,江河,江河|||1,0_曹操:哈哈哈哈;曹操:人皆言周瑜诸葛亮足智多谋;曹操:以吾观之;曹操:到底是无能之辈;曹操:若在此地伏一旅之师;曹操:吾等束手受缚矣;:言未罢;:一声炮响;:一路彪军杀出;:为首大将提青龙刀跨赤兔马;:截住去路+:关羽记昔日五关斩将之情;:放曹操去了_曹操,曹操1,50|1,4_曹操:哈哈哈哈;曹操:吾笑诸葛亮周瑜毕竟智谋不足;曹操:若是我用兵时;曹操:就在这个地方也埋伏一彪军马;曹操:以逸待劳;曹操:我等纵脱的性命;曹操:也不免重伤;张飞:曹贼哪里去;:许褚典韦来战张飞;:曹操飞逃+_许褚,许褚1,50_典韦,典韦1,50|1,6_曹操:哈哈哈哈;曹操:我笑周瑜无谋;曹操:诸葛亮少智;曹操:若吾用兵预先在此地设伏如之奈何;赵云:我赵子龙奉军师命在此等候多时了;:徐晃张郃双敌赵云;:曹操飞逃+_徐晃,徐晃1,50_张合,张合1,50|1,8_夏侯惇:战而降者不授+_夏侯惇,夏侯惇1,50_乐进,乐进1,50_张辽,张辽1,50_于禁,于禁1,50_徐晃,徐晃1,50|1,8_曹操:哈哈;曹操:区区几万兵力如何挡我百万雄师+:火趁风威;:风助火势;:曹寨船只一时尽着;:曹操引残部投华容道去了_曹操,曹操1,50_许褚,许褚1,50_典韦,典韦1,50_张合,张合1,50_李典,李典1,50";
		// Sections are: 0 header, 1 cells with the second terrain, 2 城池, 3 村庄, 4 营寨, 5 start
		// position, 6 other special cells, 7 dialogues, 8 items, and 9 onward enemy groups.
		string[] level = info.Split('|');
		var levelsplit = level[0].Split(',');
		// Header fields are: 0 round limit, 1 and 2 victory and defeat text, 3 hang, 4 lie, 5
		// default terrain, 6 second terrain, 7 opening dialogue, 8 zhangjieId, and an optional 11
		// needjl. Here roundMax and round start at 100, hang is 15 and lie is 3.
		roundMax = int.Parse(levelsplit[0]);
		round = roundMax;
		viccon = levelsplit[1];
		defcon = levelsplit[2];
		hang = int.Parse(levelsplit[3]);
		lie = int.Parse(levelsplit[4]);
		startdia = levelsplit[7];

		zhangjieId = int.Parse(levelsplit[8]);

		// This header has nine fields, so needjl keeps its current value.
		if (levelsplit.Length > 11) {
			needjl = int.Parse(levelsplit[11]);
		}
		var yings = level[1].Split('+');
		var chengchi = level[2].Split('+');
		var cunzhuang = level[3].Split('+');
		var yingzhai = level[4].Split('+');
		List<string[]> allenemy = new List<string[]>();
		zhujue = new Vector2(int.Parse(level[5].Split(',')[0]), int.Parse(level[5].Split(',')[1]));

		// Each enemy group is split on '_', so its first piece carries the x,y cell it stands on.
		for (int i = 9; i < level.Length; i++) {
			var a = level[i].Split('_');
			allenemy.Add(a);
		}

		/// item
		var shangdesplit = level[6].Split('.');

		var diadesplit = level[7].Split('.');
		var itemdesplit = level[8].Split('.');

		List<string[]> d = new List<string[]>();
		List<string[]> item = new List<string[]>();

		for (int i = 0; i< diadesplit.Length; i++) {
			var blocks = diadesplit[i].Split('_');
			d.Add(blocks);
		}
		for (int i = 0; i< itemdesplit.Length; i++) {
			var blocks = itemdesplit[i].Split('_');
			item.Add(blocks);
		}

		// Gives a 3 by 15 grid for this level. Each cell starts as default terrain and is then
		// replaced by the first category that matches below.
		nodes = new Node[lie, hang];

		for (int i = 0; i<hang; i++) {
			for (int j = 0; j<lie; j++) {
				Node currentnode = new Node(j, i, levelsplit[5], levelsplit[5]);

				string dataname = j + "," + i;//i y j x

				// hascutdi stops later categories once one has matched, giving this priority:
				// second terrain, 营寨, 村庄, 城池, then other special cells. Within one category the
				// loops do not break, so a later entry for the same cell overwrites an earlier
				// one.
				bool hascutdi = false;
				if (IsContain(yings,dataname)) {
					currentnode = new Node(j, i, levelsplit[6], levelsplit[6]);
					hascutdi = true;
				}

                
                if (!hascutdi) {
					foreach (string a in yingzhai) {
						// Empty sections, such as the 营寨 one here, split to a single empty string.
						// That never matches, because IsContain needs two comma fields.
						if(IsContain(a,dataname)) {
                            Debug.Log("sa");
							currentnode = new Node(j, i, "营寨", a.Split(',')[2]);
							hascutdi = true;
						}
					}
				}

				if (!hascutdi) {
					foreach(string a in cunzhuang) {
						if (IsContain(a,dataname)) {
							// Village entries carry durability as their third field, so naijiu and
							// naijiunow start equal.
							currentnode = new Node(j, i, "村庄", "村庄",int.Parse(a.Split(',')[2]));
							hascutdi = true;
						}
					}
				}

				if (!hascutdi) {
					foreach(string a in chengchi) {
						if (IsContain(a,dataname)) {
							currentnode = new Node(j, i, "城池", a.Split(',')[2]);
							hascutdi = true;
						}
					}
				}
                
              
				if (!hascutdi) {
					foreach (string a in shangdesplit) {
						if(IsContain(a,dataname)) {
							// Special cells take their type from field 2 and their name from field
							// 3.
							currentnode = new Node(j, i, a.Split(',')[2],a.Split(',')[3]);
							hascutdi = true;
						}
					}
				}

				// The starting cell is marked explored.
				if (j == (int)zhujue.x && i == (int)zhujue.y) {
					currentnode.istansuo = true;
				}

				// Every matching enemy group is added to the cell, each with a fresh id.
				foreach (string[] a in allenemy) {
					if (IsContain(a,dataname)) {

						Dijun dj = new Dijun(a);
						SetDijunid(dj);
						currentnode.enemylist.Add(dj);
					}
				}

				// Dialogue and item take only the first match, unlike enemies.
				foreach (string[] a in d) {
					if (IsContain(a,dataname)) {
						currentnode.dia = a[1];
						break;
					}
				}

				foreach (string[] a in item) {
					if (IsContain(a,dataname)) {
						currentnode.item = a[1];
						break;
					}
				}
                


				nodes[j,i] = currentnode;
			}
		}

	}

	/// <summary>
	/// Spends i rounds, clamping round at 0, then lets villages and the chapter 25 城池 react to the
	/// same i.
	/// </summary>
	public void RoundUp(int i) {
		round -= i;

		if (round <= 0) {
			round = 0;

		}
		RoundCheck(i);
		

	}

	/// <summary>
	/// A 村庄 with enemies loses i durability per call. Once naijiunow reaches 0 or less, it becomes
	/// 废弃村庄 and its first enemy is removed. For example, naijiunow 2 with i 1 gives 1, and the next
	/// call gives 0, so the village falls. In chapter 25 the 城池 named 曹操 loses durability instead,
	/// and nothing here handles it falling.
	/// </summary>
	public void RoundCheck (int i) {
        Debug.Log("asssssssssss");
		foreach (var item in nodes) {
            if (item.type == "村庄") {
                Debug.Log("asssssssssss");
                if (item.enemylist.Count > 0 && item.naijiunow > 0) {
					item.naijiunow-=i;
					
					ZhandouMapManager._instance.AddMsg("强盗正在攻击村庄(" + item.naijiunow + "/" + item.naijiu + ")","r",1,1);
					if (item.naijiunow <= 0) {
						item.name = "废弃村庄";
						item.type = "废弃村庄";
						ZhandouMapManager._instance.AddMsg("村庄被攻破强盗消灭了全村","r",1,1);
						item.enemylist.Remove(item.enemylist [0]);
					}
				}
			} else if (item.name == "曹操" && item.type == "城池" && zhangjieId == 25) {
				if (item.naijiunow > 0) {
					item.naijiunow -= i;
					ZhandouMapManager._instance.AddMsg("曹操正在逃离华容道(" + item.naijiunow + "/" + item.naijiu + ")","r",1,1);
				}
			}
		}
	}

	/// <summary>
	/// Raises podi by one, capped at podiMax.
	/// </summary>
	public void Podiup () {
		podi++;
		if (podi>podiMax) {
			podi = podiMax;
		}
	}

	/// <summary>
	/// Matches when the first two comma fields of d equal s; for example, "1,8,曹操" matches "1,8". A
	/// d with fewer than two fields never matches.
	/// </summary>
	public bool IsContain (string d, string s) {
		var datassplit = d.Split(',');
		if (datassplit.Length>1) {
			string datasname = datassplit [0] + "," + datassplit [1];
			if (s == datasname) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if any element of ds matches s in the same way.
	/// </summary>
	public bool IsContain(string[] ds,string s) {
		foreach (string d in ds) {
			var datassplit = d.Split(',');
			if (datassplit.Length>1) {
				string datasname = datassplit [0] + "," + datassplit [1];
				if (s == datasname) {
					return true;
				}
			}
		}


		return false;
	}

	/// <summary>
	/// Combat is pending when the hero's current cell holds any enemy.
	/// </summary>
	public bool IsFight () {
		return nodes [(int)zhujue.x,(int)zhujue.y].enemylist.Count > 0;
	}

	/// <summary>
	/// Assumes IsFight is true; with no enemies the index throws.
	/// </summary>
	public Dijun GetFightEnmey () {
		return nodes [(int)zhujue.x,(int)zhujue.y].enemylist [0];
	}

	public Node GetCurrentNode () {
		return nodes [(int)zhujue.x,(int)zhujue.y];
	}

	/// <summary>
	/// Neighbour getters return null past the grid edge: x is bounded by lie and y by hang.
	/// </summary>
	public Node GetCurrentLeftNode () {
		if (zhujue.x - 1 >= 0) {
			return nodes [(int)zhujue.x - 1,(int)zhujue.y];
		}
		return null;
	}
	public Node GetCurrentRightNode () {
		if (zhujue.x + 1 < lie) {
			return nodes [(int)zhujue.x + 1,(int)zhujue.y];
		}

		return null;
	}
	public Node GetCurrentUpNode () {
		if (zhujue.y - 1 >= 0) {
			return nodes [(int)zhujue.x,(int)zhujue.y - 1];
		}
		return null;
	}
	public Node GetCurrentDownNode () {
		if (zhujue.y + 1 < hang) {
			return nodes [(int)zhujue.x,(int)zhujue.y + 1];
		}

		return null;
	}

	/// <summary>
	/// Resets every hero's atbar to 0 before writing, and joins heroes with '_' as UpdateZhujue
	/// expects.
	/// </summary>
	public string ZhujuetoStr () {
		string s = string.Empty;
		foreach (ZhandouWujiang item in zhujues) {
			item.atbar = 0;
			if (s==string.Empty) {
				s = item.ZdwjToString();
			} else {
				s += "_" + item.ZdwjToString();	
			}

		}
		return s;
	}

	/// <summary>
	/// Walks each enemy list backwards so that removing an entry does not skip the next one. Every
	/// enemy with the id is removed.
	/// </summary>
	public void RemoveDijunById (int id) {
		foreach (var item in nodes) {
			if (item.enemylist.Count>0) {
				for (int i = item.enemylist.Count - 1;i>=0;i--) {
					if (item.enemylist[i].id == id) {
						item.enemylist.Remove (item.enemylist [i]);
					}
				}
			}
		}
	}

	public void SetDijunid (Dijun dj) {
		dj.id = id;
		id++;
	}

	/// <summary>
	/// Replaces the hero list with one hero per '_' piece.
	/// </summary>
	public void UpdateZhujue (string s) {
		zhujues.Clear();
		string[] ss = s.Split('_');
		for (int i = 0; i < ss.Length; i++)
		{
			ZhandouWujiang item = new ZhandouWujiang(ss[i]);
			zhujues.Add(item);
		}
	}


	/// <summary>
	/// Max hp drops by a twentieth and current hp by a tenth of the old max, each floored at 1.
	/// With hpmaxnow 200 and hpnow 150, they become 190 and 130.
	/// </summary>
	public void BeiMaifu () {
		foreach (var item in zhujues) {
			
			int mianfuHpMax = item.hpmaxnow / 20;
			int mianfuHp = item.hpmaxnow / 10;
			item.hpmaxnow -= mianfuHpMax;
			if (item.hpmaxnow<1) {
				item.hpmaxnow = 1;
			}
			item.hpnow -= mianfuHp;
			if (item.hpnow<1) {
				item.hpnow = 1;
			}

		}

	}

	/// <summary>
	/// Resting costs one round through RoundUp, which also runs RoundCheck. It then heals each hero
	/// by its hpmaxnow and returns one message per hero.
	/// </summary>
	public List<string> Rest () {
        Debug.Log("assasas");
		List<string> l = new List<string>();
		RoundUp(1);
		foreach (var item in zhujues) {
          
			int j = item.AdHp(item.hpmaxnow);
			l.Add(item.name + "的全部士兵恢复了战斗力");
		}
		return l;
	}

	/// <summary>
	/// Every won fight adds a fixed 500 exp and 100 gold.
	/// </summary>
	public void FightVicGetExpAndGold () {
		exp += GetCurrentMapExpPerFight();
		gold += GetCurrentMapGoldPerFight();
	}

	public int GetCurrentMapExpPerFight() {
		return 500;
	}

	public int GetCurrentMapGoldPerFight() {
		return 100;
	}

	/// <summary>
	/// True when no 城池 cell still holds enemies, including when the grid has no 城池 at all.
	/// </summary>
	public bool IsAllchengchiOver () {
		bool isallchengchiOver = true;
		foreach (var item in nodes) {
			if (item.enemylist.Count > 0 && item.type == "城池") {
				isallchengchiOver = false;
			}
		}
		return isallchengchiOver;
	}
}
