/*
 * Parses an item from five comma fields: name, desc, num, type and nummax, with num and nummax
 * read as integers.
 */
using UnityEngine;

public class ShangluoItem {

	public string name;
	public string desc;
	public int num;
	public string type;
	public int nummax;


	public ShangluoItem (string info) {
		var split = info.Split (',');
		name = split [0];
		desc = split [1];
		num = int.Parse(split [2]);
		type = split [3];
		nummax = int.Parse(split [4]);
	}
}
