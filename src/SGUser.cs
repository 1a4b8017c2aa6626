/*
 * Parses a user record whose fields are separated by the letter 'x': id, nick, shebei, three
 * timestamps, play seconds, level, chongzhi and an optional gamesecondtoday.
 */
using UnityEngine;
using System;

public class SGUser {

	public string userid;
	public string nick;
	public string shebei;
	public DateTime registertime;
	public DateTime lastlogintime;
	public DateTime lastdiconnectedtime;
	public int gamesecond;
	public int level;
	public int chongzhi;

    public int gamesecondtoday;

	public SGUser (string info) {
		var split = info.Split('x');
		userid = split [0];
		nick = split [1];
		shebei = split [2];
		// A timestamp of 0 or less is not converted but replaced by a fixed fallback date; each of
		// the three timestamps has its own fallback.
		if (int.Parse(split [3]) > 0) {
			registertime = SGManager.GetDateTime(split [3]);

		} else {
			registertime = new DateTime(2019,6,30);
		}

		if (int.Parse(split [4]) > 0) {
			lastlogintime = SGManager.GetDateTime (split [4]);
		} else {
			lastlogintime = new DateTime(2019,7,1);
		}
		if (int.Parse(split [5]) > 0) {
			lastdiconnectedtime = SGManager.GetDateTime (split [5]);
		} else {
			lastdiconnectedtime = new DateTime(2019,7,2);

		}
		gamesecond = int.Parse(split [6]);
		level = int.Parse(split [7]);
		chongzhi = int.Parse(split [8]);
        // gamesecondtoday stays 0 when the record has only nine fields.
        if (split.Length >=10) {
            
            gamesecondtoday = int.Parse(split[9]);
        }
    }
}
