/*
 * Holds a team lobby state parsed from a '|'-separated server string and answers lookups on it.
 * The constructor reads a fixed header of leader, battle type, status, refresh type, wait time,
 * three member uids, states and nicknames. It then reads the wj slot arrays in one of two layouts
 * chosen by isxieli. In the isxieli layout the slot counts depend on GetPlayernum, which reads
 * teammateUids, so those uids must be filled before that call.
 */
using UnityEngine;
using System;


public class Team
{
	/// <summary>
	/// Three member slots. An empty string marks a free slot, and GetPlayernum and GetwjPos rely on
	/// this.
	/// </summary>
	public string[] teammateUids = new string[]{string.Empty,string.Empty,string.Empty};//队友列表 没有人为kong
	public int[] teammatestatus = new int[3];//0 为待机状态 1 为准备状态

	public string teamleaderUid;
	public string[] nicknames =  new string[]{string.Empty,string.Empty,string.Empty};
	/// <summary>
	/// The default size of five matches the non-isxieli layout. The isxieli branch replaces these
	/// arrays with 14 or 15 slots.
	/// </summary>
	public string[] wjnames = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
	public string[] wjuid = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};//队友选择的武将id 可能一样
	public string[] wjids = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};//队友选择的武将id 可能一样

	public string[] cwjnames = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
	public string[] cwjuid= new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};//随从武将id对应的人
	public string[] cwjids= new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};

	public int[] teammatelv = new int[3];
	public string teamstatus;

	public string zhandoutypeinfo;//战斗类型
	public string teamtype;//刷新类型
	public DateTime waitTime;//等待时间

	//胜武魂
	public string swjnames;
	public string swjuid;
	public string swjids;

	public Team(string info,bool isxieli=false)
	{

		Debug.Log (info);
		Debug.Log (isxieli);

		// Fields 0 to 16 are the common header plus three teammatelv values. The wj, cwj and swj
		// blocks follow at offsets set by the player count.
		if (isxieli == true) {
			string[] strs2=info.Split ('|');

			teamleaderUid = strs2 [0];
			zhandoutypeinfo = strs2 [1];
			teamstatus = strs2 [2];
			teamtype = strs2 [3];
			waitTime = SGManager.GetDateTime (strs2 [4]);
			teammateUids [0] = strs2 [5];
			teammateUids [1] = strs2 [6];
			teammateUids [2] = strs2 [7];
			teammatestatus [0] = int.Parse (strs2 [8]);
			teammatestatus [1] = int.Parse (strs2 [9]);
			teammatestatus [2] = int.Parse (strs2 [10]);
			nicknames [0] = strs2 [11];
			nicknames [1] = strs2 [12];
			nicknames [2] = strs2 [13];
			teammatelv [0] = int.Parse (strs2 [14]);
			teammatelv [1] = int.Parse (strs2 [15]);
			teammatelv [2] = int.Parse (strs2 [16]);
			// With two players there are 14 slots each for wjnames, wjuid and wjids, starting at
			// 17, 31 and 45. The cwj arrays take six slots each at 59, 65 and 71, and swj takes 77
			// to 79, so the string needs 80 fields.
			if (GetPlayernum () == 2) {
				wjnames = (new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty});
				wjuid = (new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty});//队友选择的武将id 可能一样
				wjids = (new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty});//队友选择的武将id 可能一样

				for (int i = 0; i < 14; i++) {
					wjnames [i] = strs2 [17 + i];
				}

				for (int i = 0; i < 14; i++) {
					wjuid [i] = strs2 [31 + i];
				}
				for (int i = 0; i < 14; i++) {
					wjids [i] = strs2 [45 + i];
				}

				for (int i = 0; i < 6; i++) {
					cwjnames [i] = strs2 [59 + i];
				}
				for (int i = 0; i < 6; i++) {
					cwjuid [i] = strs2 [65 + i];
				}
				for (int i = 0; i < 6; i++) {
					cwjids [i] = strs2 [71 + i];
				}
				swjnames = strs2 [77];
				swjuid = strs2 [78];
				swjids = strs2 [79];
			
			}else if(GetPlayernum()==3||GetPlayernum()==1){
				wjnames = (new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty});
				wjuid = (new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty});//队友选择的武将id 可能一样
				wjids = (new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty});//队友选择的武将id 可能一样


				for (int i = 0; i < 15; i++) {
					wjnames [i] = strs2 [17 + i];
				}

				for (int i = 0; i < 15; i++) {
					wjuid [i] = strs2 [32 + i];
				}
				for (int i = 0; i < 15; i++) {
					wjids [i] = strs2 [47 + i];
				}

				for (int i = 0; i < 6; i++) {
					cwjnames [i] = strs2 [62 + i];
				}
				for (int i = 0; i < 6; i++) {
					cwjuid [i] = strs2 [68 + i];
				}
				for (int i = 0; i < 6; i++) {
					cwjids [i] = strs2 [74 + i];
				}
				swjnames = strs2 [80];
				swjuid = strs2 [81];
				swjids = strs2 [82];
			}


		} else {
			// This layout has 32 fields: five slots each of wjnames, wjuid and wjids at 14, 19 and
			// 24, then teammatelv at 29 to 31. The cwj and swj fields are not set here.
			string[] strs=info.Split ('|');

			teamleaderUid = strs [0];
			zhandoutypeinfo = strs [1];
			teamstatus = strs [2];
			teamtype = strs [3];
			waitTime = SGManager.GetDateTime (strs [4]);
			teammateUids [0] = strs [5];
			teammateUids [1] = strs [6];
			teammateUids [2] = strs [7];
			teammatestatus [0] = int.Parse (strs [8]);
			teammatestatus [1] = int.Parse (strs [9]);
			teammatestatus [2] = int.Parse (strs [10]);
			nicknames [0] = strs [11];
			nicknames [1] = strs [12];
			nicknames [2] = strs [13];
			wjnames [0] = strs [14];
			wjnames [1] = strs [15];
			wjnames [2] = strs [16];
			wjnames [3] = strs [17];
			wjnames [4] = strs [18];
			wjuid [0] = strs [19];
			wjuid [1] = strs [20];
			wjuid [2] = strs [21];
			wjuid [3] = strs [22];
			wjuid [4] = strs [23];

			wjids [0] = strs [24];
			wjids [1] = strs [25];
			wjids [2] = strs [26];
			wjids [3] = strs [27];
			wjids [4] = strs [28];
			teammatelv [0] = int.Parse (strs [29]);
			teammatelv [1] = int.Parse (strs [30]);
			teammatelv [2] = int.Parse (strs [31]);

		}
	}

	/// <summary>
	/// Counts the non-empty entries of teammateUids, so the result is 0 to 3.
	/// </summary>
	public int GetPlayernum(){
		int num = 0;
		for(int i=0;i<3;i++){
			if (teammateUids [i] != string.Empty) {
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns true when any wjids slot equals wjid. An empty wjid matches any unfilled slot.
	/// </summary>
	public bool IsChoose(string wjid){
		foreach(string s in wjids){
			if (s == wjid)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the member index 0 to 2 for uid, or -1. The early return keeps an empty uid from
	/// matching a free slot.
	/// </summary>
	public int GetwjPos(string uid){
		if (uid == string.Empty)
			return -1;
		for(int i=0;i<3;i++){
			if (uid == teammateUids [i]) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Builds a display name from zhandoutypeinfo: the first comma token picks the place and the
	/// second, "1" to "12", picks the floor. Example: "jx2,3" gives 白虎祠第三层. An unknown token leaves
	/// its part empty.
	/// </summary>
	public string GetMapname(){
		string[] strs=zhandoutypeinfo.Split(',');
		// This exact value returns its own name before the tokens are checked.
		if (zhandoutypeinfo == "xl0")
			return "协力战";
		string temp1 = string.Empty;
		string temp2 = string.Empty;
		if (strs [0] == "jx1") {
			temp1 = "青龙祠";
		} else if (strs [0] == "jx2") {
			temp1 = "白虎祠";
		} else if (strs [0] == "jx3") {
			temp1 = "朱雀祠";
		} else if (strs [0] == "jx4") {
			temp1 = "玄武祠";
		} else if (strs [0] == "jh1") {
			temp1 = "火神殿";
		} else if (strs [0] == "jh2") {
			temp1 = "娲皇宫";
		} else if (strs [0] == "jh3") {
			temp1 = "蚩尤城";
		} else if (strs [0] == "jh4") {
			temp1 = "盘古庙";
		}
		// A value without a second token returns an empty string, even when the first token
		// matched.
		if (strs.Length < 2)
			return string.Empty;

		if (strs [1] == "1") {
			temp2 = "第一层";
		} else if (strs [1] == "2") {
			temp2 = "第二层";
		} else if (strs [1] == "3") {
			temp2 = "第三层";
		} else if (strs [1] == "4") {
			temp2 = "第四层";
		} else if (strs [1] == "5") {
			temp2 = "第五层";
		} else if (strs [1] == "6") {
			temp2 = "第六层";
		} else if (strs [1] == "7") {
			temp2 = "第七层";
		} else if (strs [1] == "8") {
			temp2 = "第八层";
		} else if (strs [1] == "9") {
			temp2 = "第九层";
		} else if (strs [1] == "10") {
			temp2 = "第十层";
		} else if (strs [1] == "11") {
			temp2 = "第十一层";
		} else if (strs [1] == "12") {
			temp2 = "第十二层";
		}
		return temp1 + string.Empty + temp2;
	}
}
