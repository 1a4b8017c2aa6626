/*
 * Parses ceng|desc|dajiang|list into a record whose last field is a comma list, with one
 * HanshiBaozang per item. An empty list field still yields one item built from an empty string.
 */
using System.Collections.Generic;
using System;


public class UserHanshiBaozang
{
	public int ceng;
	public List<HanshiBaozang> baozangs = new List<HanshiBaozang>();

	public string dajiang;
	public string desc;
	public UserHanshiBaozang(string info)
	{
		string[] strs = info.Split ('|');
		ceng = int.Parse (strs [0]);
		desc = strs [1];
		dajiang = strs [2];//已经打掉江山图里的大将怪
		string[] arrs = strs [3].Split (',');		
		baozangs = new List<HanshiBaozang>();

		foreach (string str in arrs) {
			baozangs.Add (new HanshiBaozang(str));
		}	
	}
}
