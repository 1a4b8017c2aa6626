/*
 * Parses a fragment record from comma fields and derives neednum from the grade in ur; Init
 * instead fills in fixed sample values.
 */
using UnityEngine;

public class Suipian  {

	public int wujiangid;
	public int num;
	public string name;
	public string ur;
	public int neednum;
	public int skillpoint;

	public Suipian (string info) {
		var split = info.Split(',');
		wujiangid = int.Parse(split[0]);
		name = split[1];
		ur = (split[2]);
		num = int.Parse(split[3]);
		skillpoint = int.Parse(split[4]);
		// SSR needs 50, SR 40, R 30 and N 25; any other grade leaves neednum at 0.
		if (ur == "SSR") {
			neednum = 50;
		} else if (ur == "SR") {
			neednum = 40;
		} else if (ur == "R") {
			neednum = 30;
		} else if (ur == "N") {
			neednum = 25;
		}


	}

	public void Init () {
		wujiangid = 1;
		num = 30;
		name = "刘备";
		ur ="SR";
		neednum = 40;
		skillpoint = 0;
	}
}
