/*
 * Holds one chat message, parsed from comma-separated text or built from values. The ten-field
 * constructor also reads agreenum and msgid, while the eight-field one stops at lv. The text forms
 * take sendTime from SGManager.GetDateTime on field 6; the value constructor stamps it with
 * SGManager.GetNowTime.
 */
using UnityEngine;
using System;
//聊天信息数据
public class Message  {

	public string fromUserId;
	public string fromUserName;
	public string toUserName;
	public string toUserId;
	public string content;
	public DateTime sendTime;
	public string messageType;
	public int lv;
	public bool isread;
	public int agreenum;
	public string msgid;

	public Message(string info,bool ismaply) {
		var split = info.Split(',');
		fromUserId = split[0];
		fromUserName = split[1];
		toUserName = split[2];
		toUserId = split[3];
		content = split[4];
		messageType = split[5];
		sendTime = SGManager.GetDateTime(split[6]);
		lv = int.Parse(split[7]);
		agreenum = int.Parse(split[8]);
		msgid = split[9];
	}

	public Message(string info) {
		var split = info.Split(',');
		fromUserId = split[0];
		fromUserName = split[1];
		toUserName = split[2];
		toUserId = split[3];
		content = split[4];
		messageType = split[5];
		sendTime = SGManager.GetDateTime(split[6]);
		lv = int.Parse(split[7]);
	}

	/// <summary>
	/// The parameters take tid before tname, while the text fields put the name before the id.
	/// </summary>
	public Message(string fid,string fname,string tid,string tname,string c,string tp,int l) {
		fromUserId = fid;
		fromUserName = fname;
		toUserId = tid;
		toUserName = tname;
		content = c;
		messageType = tp;
		sendTime = SGManager.GetNowTime();
		lv = l;
	}
}
