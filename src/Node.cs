/*
 * Represents one map cell: terrain type, name, position, explored flag, durability, optional
 * dialogue and item, and the enemies on it. The string constructor reads '#'-separated fields,
 * with enemies from field 11 onward. The positional constructor builds a fresh cell for
 * MapInfo.Init. ToStr writes the same fields joined by '_'.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Node  {

	public string name;
	public string type;
	public int x;
	public int y;
	public string desc;
	public bool istansuo;
	public string status;
	public int naijiu;//耐久
	public int naijiunow;

	public List<Dijun> enemylist = new List<Dijun>();
	public string dia = string.Empty;
	public string item = string.Empty;
	public Node (string info) {
		Debug.Log(info);
		string[] split = info.Split('#');
		name = split[0];
		type = split[1];
		x = int.Parse(split[2]);
		y = int.Parse(split[3]);
		desc = split[4];
		istansuo = split[5] == "1" ? true : false;

		status = split[6];
		naijiu = int.Parse(split[7]);
		naijiunow = int.Parse(split[8]);
		dia = split[9];

		item = split[10];
		enemylist = new List<Dijun>();
		// Empty pieces, such as those left by a trailing separator, add no enemy.
		for (int i = 11;i<split.Length;i++) {
			if (split[i] != string.Empty) {
				enemylist.Add(new Dijun(split[i]));
			}
		}
    }

	/// <summary>
	/// Durability starts full: naijiunow equals naijiu, which is 0 when not given.
	/// </summary>
	public Node(int _x,int _y,string t,string n,int nj = 0) {
		x = _x;
		y = _y;
		name = n;
		type = t;
		status = string.Empty;
		istansuo = false;
		naijiu = nj;
		naijiunow = naijiu;
	}

	public string ToStr () {
		string s = string.Empty;
		s += name+"_"+type+"_"+ x + "_" + y + "_" + desc + "_" + (istansuo ? 1 : 0)+"_"+status+"_"+naijiu+"_"+naijiunow+"_";
		s += dia+"_"+item+"_";
		foreach (Dijun d in enemylist) {
			s += d.ToStr () + "+";
		}
		return s;
	}
}
