/*
 * Holds one ranking entry parsed from comma-separated text: id, name, rank, power, lv and an
 * optional duanwei.
 */
using UnityEngine;

public class Paihang {

	public string id;
	public string name;
	public int rank;
	public int power;
	public int lv;
	public string duanwei = string.Empty;

	public Paihang (string info) {
		Debug.Log(info);
		var split = info.Split(',');
		id = split [0];
		name = split [1];
		rank = int.Parse(split [2]);
		power = int.Parse(split [3]);
		lv = int.Parse(split [4]);
		if (split.Length>5) {
			duanwei = split [5];
			// Field 5 may be present but empty.
			if (duanwei.Length > 0 && duanwei[0] =='-') {
				duanwei = "0";
			}

		}
	}


}
