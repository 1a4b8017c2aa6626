/*
 * Holds the state of a two-player team pick. For each teammate it keeps uid, status, nickname,
 * level, and help and ban ids, plus five hero slots per team stored as name, pro and id. The
 * constructor reads 25 '_'-separated fields. The pick step currentindex runs from 0 to 5 and
 * decides which team fills which slots. GetNextPos and the two pick checks read the slot arrays
 * against that step; the action and init lists hold '='-separated data loaded separately.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pvpteam {

	/// <summary>
	/// Index 0 is the first teammate and index 1 the second; the other two-element arrays follow
	/// the same order.
	/// </summary>
	public string[] teammateuids = new string[2] {
		string.Empty, string.Empty };

	public int[] teammatestatus = new int[2];

	public string[] nicknames = new string[2] {
		string.Empty,string.Empty
	};

	public int[] teammatelv = new int[2];
	public int currentindex;
	public string teamstatus = string.Empty;
	public string[] teammatehelpids = new string[2] {
		string.Empty,
		string.Empty
	};

	public string[] teammatebanids = new string[2] {
		string.Empty,
		string.Empty
	};
	public int waitTime = 30;
	public int[] teammatefightindex = new int[2];

	/// <summary>
	/// A slot stays string.Empty until picked, and GetNextPos and the pick checks treat that value
	/// as empty.
	/// </summary>
	public string[] teammatewujiangs1name = new string[5] {
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public string[] teammatewujiangs1pro = new string[5] {
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public string[] teammatewujiangs1id = new string[5] {
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};
	public string[] teammatewujiangs2name = new string[5] {
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public string[] teammatewujiangs2pro = new string[5] {
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public string[] teammatewujiangs2id = new string[5] {
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public List<string> allactions = new List<string>();
	public List<string> allinits = new List<string>();
	/// <summary>
	/// Cursor into allinits, at -1 until GetAllInits runs.
	/// </summary>
	public int index = -1;

	public Pvpteam (string info) {
		Debug.Log(info);
		string[] split = info.Split('_');
		teammateuids [0] = split [0];
		teammateuids [1] = split [1];
		teammatestatus [0] = int.Parse(split [2]);
		teammatestatus [1] = int.Parse(split [3]);

		nicknames [0] = split [4];
		nicknames [1] = split [5];
		teammatelv [0] = int.Parse(split [6]);
		teammatelv [1] = int.Parse(split [7]);

		// Fields 8 to 10 are the pick step, team status and wait time; the wait time replaces the
		// default of 30.
		currentindex = int.Parse(split [8]);
		teamstatus = split [9];
		waitTime = int.Parse(split [10]);

		teammatehelpids [0] = split [11];
		teammatehelpids [1] = split [12];

			teammatebanids [0] = split [13];
		teammatebanids [1] = split [14];

		//team1 15-19
		for (int i = 0; i < 5; i++) {
			// A filled slot holds "name+pro+id"; an empty field leaves the slot empty.
			if (split[i+15] != string.Empty) {
				teammatewujiangs1name [i] = split[i + 15].Split ('+') [0];
				teammatewujiangs1pro [i] = split[i + 15].Split ('+') [1];
				teammatewujiangs1id [i] = split[i + 15].Split ('+') [2];
			}
		}

		//team2 20-24
		for (int i = 0; i < 5; i++) {
			if (split[i+20] != string.Empty) {
				teammatewujiangs2name [i] = split[i + 20].Split ('+') [0];

				teammatewujiangs2pro [i] = split[i + 20].Split ('+') [1]; 

				teammatewujiangs2id [i] = split[i + 20].Split ('+') [2];
			}
		}
	}

	/// <summary>
	/// Replaces allactions with the '='-separated pieces of para; an empty para gives one empty
	/// entry.
	/// </summary>
	public void GetAllActions (string para) {
		allactions.Clear ();
		string[] info = para.Split ('=');
		foreach (var item in info) {
			allactions.Add (item);
		}
	}

	/// <summary>
	/// Does the same as GetAllActions for allinits, and moves the cursor to the first entry.
	/// </summary>
	public void GetAllInits (string para) {
		allinits.Clear ();
		string[] info = para.Split ('=');
		foreach (var item in info) {
			allinits.Add (item);
		}
		index = 0;
	}

	/// <summary>
	/// The pick order is: step 0 fills team 1 slot 0, step 1 team 2 slots 0–1, step 2 team 1 slots
	/// 1–2, step 3 team 2 slots 2–3, step 4 team 1 slots 3–4, step 5 team 2 slot 4. It returns the
	/// first empty slot of the current step when the local team code matches the picking team,
	/// otherwise -1. Example: step 2, team code 1, slot 1 filled and slot 2 empty gives 2.
	/// </summary>
	public int GetNextPos () {
		// This local shadows the index field, which stays unchanged.
		int index = -1;

		int tcode = PvpTeamManager._instance.GetTeamCode ();
		Debug.Log("tcode:"+tcode);
		Debug.Log("currentindex:"+currentindex);
		Debug.Log("teammatewujiangs1id [0]:"+teammatewujiangs1id [0]);
		if (currentindex == 0) {
			if (tcode == 1) {
				if (teammatewujiangs1id [0] == string.Empty) {
					index = 0;	
				}
			}

		} else if (currentindex == 1) {
			if (tcode == 2) {
				if (teammatewujiangs2id [0] == string.Empty) {
					index = 0;	
				} else if (teammatewujiangs2id [1] == string.Empty) {
					index = 1;	
				}
			}
		} else if (currentindex == 2) {
			if (tcode == 1) {
				if (teammatewujiangs1id [1] == string.Empty) {
					index = 1;	
				} else if (teammatewujiangs1id [2] == string.Empty) {
					index = 2;	
				}
			}
		} else if (currentindex == 3) {
			if (tcode == 2) {
				if (teammatewujiangs2id [2] == string.Empty) {
					index = 2;	
				} else if (teammatewujiangs2id [3] == string.Empty) {
					index = 3;	
				}
			}
		} else if (currentindex == 4) {
			if (tcode == 1) {
				if (teammatewujiangs1id [3] == string.Empty) {
					index = 3;	
				} else if (teammatewujiangs1id [4] == string.Empty) {
					index = 4;	
				}
			}
		} else if (currentindex == 5) {
			if (tcode == 2) {
				if (teammatewujiangs2id [4] == string.Empty) {
					index = 4;	
				} 
			}
		}
			
		return index;
	}

	/// <summary>
	/// Searches team 1, then team 2, and returns only the slot number, so the same value can mean
	/// either team; returns -1 when not found.
	/// </summary>
	public int GetCurrentPos (string wjid) {
		for (int i = 0; i < 5; i++) {
			if (teammatewujiangs1id [i] == wjid) {
				return i;	
			}
		}
		for (int i = 0; i < 5; i++) {
			if (teammatewujiangs2id [i] == wjid) {
				return i;	
			}
		}
		return -1;
	}

	/// <summary>
	/// True when wjid sits in a slot picked in an earlier step. All filled ids are collected, then
	/// the ids in the current step's slots are dropped. A step outside 0 to 5 drops nothing.
	/// </summary>
	public bool IsXuandingWujiang (string wjid) {
		List<string> wjids = new List<string> ();
		foreach (var item in teammatewujiangs1id) {
			if (item == string.Empty) {
				continue;
			}
			wjids.Add (item);
		}
		foreach (var item in teammatewujiangs2id) {
			if (item == string.Empty) {
				continue;
			} 
			wjids.Add (item);
		}
		if (currentindex == 0) {
			wjids.Remove (teammatewujiangs1id [0]);
		} else if (currentindex == 1) {
			wjids.Remove (teammatewujiangs2id [0]);
			wjids.Remove (teammatewujiangs2id [1]);
		} else if (currentindex == 2) {
			wjids.Remove (teammatewujiangs1id [1]);
			wjids.Remove (teammatewujiangs1id [2]);
		} else if (currentindex == 3) {
			wjids.Remove (teammatewujiangs2id [2]);
			wjids.Remove (teammatewujiangs2id [3]);
		} else if (currentindex == 4) {
			wjids.Remove (teammatewujiangs1id [3]);
			wjids.Remove (teammatewujiangs1id [4]);
		} else if (currentindex == 5) {
			wjids.Remove (teammatewujiangs2id [4]);
		} 
	
		
		if (wjids.Contains (wjid)) {
			return true;
		} 

		return false;
	}

	/// <summary>
	/// True when wjid is in any filled slot of either team, including the current step's slots.
	/// </summary>
	public bool IsXuanzhongWujiang (string wjid) {
		List<string> wjids = new List<string> ();
		foreach (var item in teammatewujiangs1id) {
			if (item == string.Empty) {
				continue;
			}
			wjids.Add (item);
		}
		foreach (var item in teammatewujiangs2id) {
			if (item == string.Empty) {
				continue;
			} 
			wjids.Add (item);
		}
		if (wjids.Contains (wjid)) {
			return true;
		} 
		
		return false;
	}
}
