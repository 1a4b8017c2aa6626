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

	/// <summary>
	/// '_' fields: jiponum, point, then enemies joined by '|'. Each enemy is '+'-separated, with a
	/// status at index 4.
	/// </summary>
	public Userzhudi (string info)
	{
		string[] array = info.Split ('_');
		this.jiponum = int.Parse (array [0]);
		this.point = int.Parse (array [1]);
		string[] array2 = array[2].Split('|');
		foreach (string n in array2) {
			zhudienemys.Add (n);
		}
	}

	/// <summary>
	/// Only the first 9 enemies are checked; status "1" or "2" counts as finished. An empty list
	/// returns true.
	/// </summary>
	public bool AllOver(){

		for (int i = 0; i < zhudienemys.Count; i++) {
			if (i > 8)
				break;
			string[] array = zhudienemys [i].Split ('+');
			Debug.Log (zhudienemys [i]);
			Debug.Log (array [4]);
			if (array [4] != "1" && array [4] != "2") {
				return false;
			}
		}

		return true;
	}
}
