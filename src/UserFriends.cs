/*
 * Keeps the player's friend, blacklist and zuijin lists parsed from a server string, plus an
 * in-memory message list, and answers lookups and sort requests over them. All lookups match on
 * friendId, and the Is* checks feed FriendType and GetFriendByUid. The sort methods first set each
 * Friend's hasnewtip from unread "tofriend" messages through HasNoReadMessageFromFriend, so
 * messages must not be null when they run.
 */
using System.Collections.Generic;
using System;

public class UserFriends{
	public int jinlanNum;
	public int fudaiNum;
	public List<Friend> friends;
	public List<Friend> blacklist;
	
	public List<Friend> zuijinlist;

	public List<Message> messages;//所有消息

	public UserFriends(){

	}

	/// <summary>
	/// The format is jinlanNum|fudaiNum|friends|blacklist|zuijin, with each list '_'-separated. The
	/// empty checks keep an empty field from producing a Friend built from an empty string.
	/// </summary>
	public UserFriends(string info){
		string[] strs = info.Split ('|');
		jinlanNum=int.Parse(strs[0]);
		fudaiNum=int.Parse(strs[1]);
		string[] lists = strs [2].Split ('_');
		friends=new List<Friend>();
		if (strs [2] != string.Empty) {
			foreach (string s in lists) {
				friends.Add (new Friend (s));
			}
		}

		lists = strs [3].Split ('_');
		blacklist=new List<Friend>();
		if (strs [3] != string.Empty) {
			foreach (string s in lists) {
				blacklist.Add (new Friend (s));
			}
		}

		lists = strs [4].Split ('_');
		zuijinlist=new List<Friend>();
		if (strs [4] != string.Empty) {
			foreach (string s in lists) {
				zuijinlist.Add (new Friend (s));
			}
		}

			messages= new List<Message>();

	}

	/// <summary>
	/// Once the list passes 10000 it is trimmed from the oldest end down to 9000. For example,
	/// adding the 10001st message removes the first 1001.
	/// </summary>
	public void AddMessage(Message m){
		messages.Add (m);
		if (messages.Count > 10000) {
			while (messages.Count > 9000) {
				messages.Remove (messages [0]);
			}
		}
	}


	/// <summary>
	/// Checks friend, then black, then zuijin, and returns the first match. It returns an empty
	/// string when uid is in none of them.
	/// </summary>
	public string FriendType(string uid){
		string str = string.Empty;
		if (IsFriend (uid)) {
			str = "friend";
		} else if (IsBlack (uid)) {
			str = "black";
		} else if (IsZuijin (uid)) {
			str = "zuijin";
		}
		return str;
	}

	public Friend GetFriendByUid(string uid){
		if (IsFriend (uid)) {
			foreach(Friend f in friends){
				if (f.friendId == uid) {
					return f;
				}
			}
		}
		if (IsBlack (uid)) {
			foreach(Friend f in blacklist){
				if (f.friendId == uid) {
					return f;
				}
			}
		}
		if (IsZuijin (uid)) {
			foreach(Friend f in zuijinlist){
				if (f.friendId == uid) {
					return f;
				}
			}
		}
		return null;
	}



	public bool IsFriend(string uid){
		foreach (Friend f in friends) {
			if (f.friendId == uid) {
				return true;
			}
		}
		return false;
	}
	public bool IsBlack(string uid){
		foreach (Friend f in blacklist) {
			if (f.friendId == uid) {
				return true;
			}
		}
		return false;
	}
	public bool IsZuijin(string uid){
		foreach (Friend f in zuijinlist) {
			if (f.friendId == uid) {
				return true;
			}
		}
		return false;
	}

	public void RemoveFriend(string uid){
		Friend ff = null;
		foreach (Friend f in friends) {
			if (f.friendId == uid) {
				ff = f;
				break;
			}
		}
		if (ff != null) {
			friends.Remove (ff);
		}
	}

	/// <summary>
	/// True when any "tofriend" or "addfriend" message not sent by the current player is unread.
	/// </summary>
	public bool HasNoReadMessage(){
		if (messages == null)
			return false;
		foreach (Message m in messages) {
			if (m.messageType == "tofriend" || m.messageType == "addfriend") {
				if (m.fromUserId != SGManager._instance.id && m.isread == false) {
					return true;		
				}
			}
		}
		return false;
	}

	public bool HasNoReadMessageFromFriend(Friend f){
		foreach (Message m in messages) {
			if (m.messageType == "tofriend" &&m.fromUserId==f.friendId && m.isread == false) {
				return true;		
			}
		}
		return false;
	}

	public void ReadMessageFromFriend(Friend f){
		foreach (Message m in messages) {
			if (m.messageType == "tofriend" &&m.fromUserId==f.friendId && m.isread == false) {
				m.isread = true;		
				
			}
		}
	}


	/// <summary>
	/// Runs three passes of the same exchange sort, in which each element i is compared with every
	/// earlier j. The first pass orders by friendship descending. The second puts online friends
	/// first and orders offline ones by later lastDisconnectedTime. The third puts friends with
	/// unread messages ahead of the rest.
	/// </summary>
	public void SortFriends(){
		Friend temp;
		for(int i=0;i<friends.Count;i++){
			for(int j=0;j<i;j++){
				if (friends [j].friendship < friends [i].friendship) {
					temp = friends [j];
					friends [j] = friends [i];
					friends [i] = temp;
				}
			}
		}
		//排序在线
		for(int i=0;i<friends.Count;i++){
			for(int j=0;j<i;j++){

				if (friends [i].GetOnlineInfo() == "在线"&&friends [j].GetOnlineInfo() != "在线") {
					temp = friends [j];
					friends [j] = friends [i];
					friends [i] = temp;
				}else if(friends [i].GetOnlineInfo() != "在线" && friends [j].GetOnlineInfo() != "在线"  &&friends [j].lastDisconnectedTime< friends [i].lastDisconnectedTime){
					temp = friends [j];
					friends [j] = friends [i];
					friends [i] = temp;
				}



			}
		}
		foreach (Friend f2 in friends) {
			if (HasNoReadMessageFromFriend (f2)) {
				f2.hasnewtip = true;
			} else {
				f2.hasnewtip = false;
			}
		}


		for(int i=0;i<friends.Count;i++){
			for(int j=0;j<i;j++){
				if (friends [i].hasnewtip == true && friends [j].hasnewtip == false) {
					temp = friends [j];
					friends [j] = friends [i];
					friends [i] = temp;
				}
			}
		}

	}

	/// <summary>
	/// Sets hasnewtip for each zuijin entry, then moves entries with unread messages ahead of the
	/// rest.
	/// </summary>
	public void SortZuijin(){
		foreach (Friend f2 in zuijinlist) {
			if (HasNoReadMessageFromFriend (f2)) {
				f2.hasnewtip = true;
			} else {
				f2.hasnewtip = false;
			}
		}
		Friend temp;
		for(int i=0;i<zuijinlist.Count;i++){
			for(int j=0;j<i;j++){
				if (zuijinlist [i].hasnewtip == true && zuijinlist [j].hasnewtip == false) {
					temp = zuijinlist [j];
					zuijinlist [j] = zuijinlist [i];
					zuijinlist [i] = temp;
				}
			}
		}

	}
}
