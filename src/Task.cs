/*
 * Parses a comma string of id, name, desc, status, bonus, tasknum, tasknummax and a refresh time
 * into a task.
 */
using System;
using UnityEngine;

public class Task {
	public int id;
	public string name;
	public string desc;
	public string status;//未开始  进行中 完成 未完成
	public string bonus=string.Empty;
	public int tasknum=0;
	public int tasknummax=1;
	public DateTime refreshDate;
	public Task(string info){
		string[] strs = info.Split (',');
		id = int.Parse (strs [0]);
		name = strs [1];
		desc = strs [2];
		status = strs [3];
		bonus = strs [4];
		tasknum=int.Parse(strs[5]);
		tasknummax=int.Parse(strs[6]);
		// A refresh value of zero or less leaves refreshDate at default(DateTime).
		if (long.Parse (strs [7]) > 0) {
			refreshDate = SGManager.GetDateTime (strs [7]);		
		}
	}
}
