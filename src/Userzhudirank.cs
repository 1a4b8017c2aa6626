/*
 * Parses a comma string of ranking and PvP stats and maps the duanwei tier to daily and weekly
 * reward text.
 */
using System;
using UnityEngine;
public class Userzhudirank
{
	public int userid;
	public string name;
	public int point;
	public int vicnum;
	public int defnum;
	public int rank;
	public int lasttime;
	public int pvppoint;
	public int pvprank;
	public string duanwei;
	public int lasttimepvp;
	public int isjinji;
	public int shengli;
	public int shibai;
	public int liansheng;
	public int pvpvicnum;
	public Userzhudirank()
	{
	}

	/// <summary>
	/// Needs at least 14 fields. Field 3 is lasttime and field 4 is rank, and userid and name are
	/// not filled here.
	/// </summary>
	public Userzhudirank (string info)
	{
		Debug.Log (info);
		string[] fields = info.Split (',');
		this.point = int.Parse (fields [0]);
		this.vicnum = int.Parse (fields [1]);
		this.defnum = int.Parse (fields [2]);
		this.rank = int.Parse (fields [4]);
		this.lasttime = int.Parse (fields [3]);
		this.pvppoint=int.Parse(fields[5]);
		this.pvprank=int.Parse(fields[6]);
		this.duanwei=fields[7];
		this.lasttimepvp=int.Parse(fields[8]);
		this.isjinji=int.Parse(fields[9]);
		this.shengli=int.Parse(fields[10]);
		this.shibai=int.Parse(fields[11]);
		this.liansheng=int.Parse(fields[12]);
		this.pvpvicnum=int.Parse(fields[13]);
	}

	/// <summary>
	/// Returns the daily reward text for the ten listed tiers. Any other duanwei, including null,
	/// gives an empty string.
	/// </summary>
	public string Getmeirijiangli(){
		string jl = string.Empty;
		if(duanwei=="王者")
			jl="勋章x100 宝石x20";
		else if(duanwei=="黄金1")
			jl="勋章x80 宝石x15";
		else if(duanwei=="黄金2")
			jl="勋章x70 宝石x10";
		else if(duanwei=="黄金3")
			jl="勋章x60 宝石x5";
		else if(duanwei=="白银1")
			jl="勋章x50";
		else if(duanwei=="白银2")
			jl="勋章x40";
		else if(duanwei=="白银3")
			jl="勋章x30";
		else if(duanwei=="青铜1")
			jl="勋章x25";
		else if(duanwei=="青铜2")
			jl="勋章x20";
		else if(duanwei=="青铜3")
			jl="勋章x15";

		return jl;
	}

	/// <summary>
	/// Uses the same tiers as Getmeirijiangli with the weekly amounts. An unmatched duanwei also
	/// gives an empty string.
	/// </summary>
	public string Getmeizhoujiangli(){
		string jl = string.Empty;
		if(duanwei=="王者")
			jl="勋章x500 宝石x200";
		else if(duanwei=="黄金1")
			jl="勋章x400 宝石x150";
		else if(duanwei=="黄金2")
			jl="勋章x350 宝石x100";
		else if(duanwei=="黄金3")
			jl="勋章x300 宝石x80";
		else if(duanwei=="白银1")
			jl="勋章x250 宝石x60";
		else if(duanwei=="白银2")
			jl="勋章x200 宝石x50";
		else if(duanwei=="白银3")
			jl="勋章x150 宝石x50";
		else if(duanwei=="青铜1")
			jl="勋章x120 宝石x40";
		else if(duanwei=="青铜2")
			jl="勋章x100 宝石x30";
		else if(duanwei=="青铜3")
			jl="勋章x80";

		return jl;
	}

}
