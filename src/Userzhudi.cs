/*
 * Parses jiponum_point_enemies, with the enemies '|'-separated, and checks whether the listed
 * enemies are finished.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Userzhudi
{
	public int jiponum;

	public int point;
	public List<string> zhudienemys=new List<string>();
	public Userzhudi()
	{
	}

	public Userzhudi (string info)
	{
		string[] fields = info.Split ('_');
		this.jiponum = int.Parse (fields [0]);
		this.point = int.Parse (fields [1]);
		foreach (string n in fields[2].Split('|')) {
			zhudienemys.Add (n);
		}
	}

	/// <summary>
	/// Only the first nine entries are checked. Each is split on '+', and its fifth part must be
	/// "1" or "2". An empty list returns true.
	/// </summary>
	public bool AllOver(){

		for (int i = 0; i < zhudienemys.Count; i++) {
			if (i > 8)
				break;
			string[] enemy = zhudienemys [i].Split ('+');
			Debug.Log (zhudienemys [i]);
			Debug.Log (enemy [4]);
			if (enemy [4] != "1" && enemy [4] != "2") {
				return false;
			}
		}

		return true;
	}
}
