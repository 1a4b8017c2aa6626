/*
 * Parses one server entry from four comma fields: id, name, url and status.
 */
using UnityEngine;

public class ServerInfo {

	public string url;
	public string name;
	public int id;
	public string status;

	public ServerInfo (string info) {
		Debug.Log(info);
		var split = info.Split(',');
		id = int.Parse(split[0]);
		name = split [1];
		url = split [2];
		status = split [3];
	
	}
}
