/*
 * Admin console: most buttons send a named command through SGStartManager.SetAction1999 with a
 * comma-joined argument string. SureServer, SureUser and UpdateSGuserInter take incoming data and
 * store the chosen server, the target userid and the parsed SGUser list. UpdateSGUSER filters that
 * list by the typed date range and writes two-group counts to labels. Per-user commands carry
 * whatever userid holds, so SureUser has to run first for them to target anyone. The Open/Back
 * methods switch between the main, sguserinter and jingcai panels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class GuanliManager : MonoBehaviour {

	public static GuanliManager _instance;
	public UIInput serveridinput;
	public UIInput useridinput;
	public UIInput jinyantimeinput;
	public UIInput dongjietimeinput;
	public UIInput hunshiinput;
	public UIInput mailtitleinput;
	public UIInput mailcontentinput;
	public UIInput mailiteminput;
	public UIInput bdid;
	public UIInput bdpsw;

	public UILabel currenservername;
	public UILabel currentusername;
	public UILabel currentstatus;
	public GameObject main;
	public GameObject sguserinter;
	/// <summary>
	/// Start date of the report range, typed into three inputs.
	/// </summary>
	public UIInput cyear;
	public UIInput cmonth;
	public UIInput cday;
	/// <summary>
	/// End date of the report range, typed into three inputs.
	/// </summary>
	public UIInput zyear;
	public UIInput zmonth;
	public UIInput zday;
	/// <summary>
	/// Each stat label below is written by UpdateSGUSER as three numbers: the listed-shebei group,
	/// the other group and their sum.
	/// </summary>
	public UILabel playernum;
	public UILabel trueplayernum;
	public UILabel more1hourplayernum;
	public UILabel more5hourplayernum;
	public UILabel morelv10num;
	public UILabel morelv20num;
	public UILabel morelv30num;
	public UILabel morelv40num;
	public UILabel morelv50num;
	public UILabel chongzhi;
	public UILabel chongzinum;
	public UILabel huoyuetodaynum;
	public UILabel ciliunum;
	public UILabel qiliunum;
	public UILabel yueliunum;
	public UILabel sanliu;
	public UILabel siliu;
	public UILabel wuliu;
	public UILabel liuliu;
	public UILabel qiliu;
	public UILabel yueliu;
	public ServerInfo currentserver;
	/// <summary>
	/// Target of every per-user command, set by SureUser.
	/// </summary>
	public string userid;
	/// <summary>
	/// Replaced wholesale by UpdateSGuserInter; UpdateSGUSER only reads it.
	/// </summary>
	public List<SGUser> sgusers = new List<SGUser>();
	public UIInput raremin;
	public UIInput raremax;
	public UIInput jingcaiid;
	/// <summary>
	/// Four inputs sent in this order by both Setjiesuantime and GetQiangliInitByRare.
	/// </summary>
	public UIInput ye;
	public UIInput mo;
	public UIInput da;
	public UIInput ho;
	public GameObject jingcai;
	// Use this for initialization
	void Awake () {
		// Other code reaches this panel through _instance, which points at the last instance to
		// wake.
		_instance = this;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The list is cleared first, so a repeated fetch replaces the list rather than appending to
	/// it. An empty payload still splits into one piece, which is passed to the SGUser constructor.
	/// </summary>
	public void UpdateSGuserInter(string info)
	{
		sgusers.Clear();
		string[] strs = info.Split('X');
		foreach(string str in strs)
		{
			SGUser su = new SGUser(str);
			sgusers.Add(su);
		}

	}
	public void UpdateSGUSER()
	{
		// int.Parse throws on empty or non-numeric input, and DateTime throws on an impossible
		// date such as month 13. In either case the report stops before any label changes. Start
		// is midnight and end is 23:59:59, so the whole end day is included.
		DateTime start = new DateTime(int.Parse(this.cyear.value),int.Parse(this.cmonth.value),int.Parse(this.cday.value),0,0,0);
		DateTime end = new DateTime(int.Parse(this.zyear.value),int.Parse(this.zmonth.value),int.Parse(this.zday.value),23,59,59);
		List<SGUser> ls = new List<SGUser>();
		// Both bounds are inclusive.
		foreach(SGUser su in this.sgusers)
		{
			if(su.registertime>=start&&su.registertime<=end)
			{
				ls.Add(su);
			}
		}
		// Each statistic has a plain counter for users whose shebei is one of the listed strings
		// and a second counter for everyone else. qiliunum3/4 and yueliunum3/4 follow the same
		// split.
		int playernum = 0;
		int playernum2 = 0;
		int more3num = 0;
		int more3num2 = 0;
		int more1donum = 0;
		int more1donum2 = 0;
		int more5donum = 0;
		int more5donum2 = 0;
		int more10num = 0;
		int more10num2 = 0;
		int more20num = 0;
		int more20num2 = 0;
		int more30num = 0;
		int more30num2 = 0;
		int more40num = 0;
		int more40num2 = 0;
		int more50num = 0;
		int more50num2 = 0;
		int chongzinum = 0;
		int chongzinum2 = 0;
		int chongzi = 0;
		int chongzi2 = 0;
		int huoyuetodaynum = 0;
		int huoyuetodaynum2 = 0;
		int ciliunum = 0;
		int ciliunum2 = 0;
		int qiliunum = 0;
		int qiliunum2 = 0;
		int sanliunum = 0;
		int sanliunum2 = 0;
		int siliunum = 0;
		int siliunum2 = 0;
		int wuliunum = 0;
		int wuliunum2 = 0;
		int liuliunum = 0;
		int liuliunum2 = 0;
		int qiliunum3 = 0;
		int qiliunum4 = 0;
		int yueliunum3 = 0;
		int yueliunum4 = 0;
		foreach(SGUser sgu in ls)
		{
			// Exact string match against eleven values; any other value, including null, goes to
			// the second group.
			if(sgu.shebei=="1.1"||sgu.shebei=="1.0"||sgu.shebei=="1.2"||sgu.shebei=="1.3"||sgu.shebei=="1.4"||sgu.shebei=="1.5"||sgu.shebei=="1.6"||sgu.shebei=="1.7"||sgu.shebei=="1.9"||sgu.shebei=="1.8"||sgu.shebei=="2.0")
			{
				playernum++;
				// Either condition alone is enough: level 3, or 300 game seconds at level 1.
				if(sgu.level>=3||sgu.gamesecond>=300)
				{
					more3num++;
				}
				// Nesting makes these counts cumulative. For example, gamesecond 20000 adds to
				// both the 3600 and the 18000 counters.
				if(sgu.gamesecond>=3600)
				{
					more1donum++;
					if(sgu.gamesecond>=18000)
					{
						more5donum++;
					}
				}
				// Also cumulative: level 35 adds to the 10, 20 and 30 counters but not to 40 or
				// 50.
				if(sgu.level>=10)
				{
					more10num++;
					if(sgu.level>=20)
					{
						more20num++;
						if(sgu.level>=30)
						{
							more30num++;
							if(sgu.level>=40)
							{
								more40num++;
								if(sgu.level>=50)
								{
									more50num++;
								}
							}
						}
					}
				}
				// chongzi sums the chongzhi amounts, while chongzinum counts users with a positive
				// amount.
				if(sgu.chongzhi>0)
				{
					chongzinum++;
					chongzi+=sgu.chongzhi;
				}
				// Needs level 6 or more, gamesecondtoday of 1200 or more, a last login or last
				// disconnect on today's local date, and registration on some other date.
				if(sgu.level>=6&&sgu.gamesecondtoday>=1200)
				{
					if(sgu.lastlogintime.Date==System.DateTime.Now.Date||sgu.lastdiconnectedtime.Date==System.DateTime.Now.Date)
					{
						if(sgu.registertime.Date!=System.DateTime.Now.Date)
						{
							huoyuetodaynum++;
						}
					}
				}
				// Day spans use whichever of last login or last disconnect is far enough from
				// registration. For example, registering at noon and disconnecting at 13:00 the
				// next day gives 1.04 days, which passes; this test also needs gamesecond of 14000
				// or more.
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=1||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=1)
				{
					if(sgu.gamesecond>=14000)
					{
						ciliunum++;
					}
				}
				// The 30-day test also needs 162000 game seconds; its count goes to yueliunum3.
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=30||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=30)
				{
					if(sgu.gamesecond>=162000)
					{
						yueliunum3++;
					}
				}
				// The 7-day test also needs 42000 game seconds.
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=7||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=7)
				{
					if(sgu.gamesecond>=42000)
					{
						qiliunum++;
					}
				}
				// The 2- to 6-day tests have no play-time condition, so a user who passes the
				// 6-day test is also counted at 2, 3, 4 and 5 days.
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=2||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=2)
				{
					sanliunum++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=3||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=3)
				{
					siliunum++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=4||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=4)
				{
					wuliunum++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=5||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=5)
				{
					liuliunum++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=6||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=6)
				{
					qiliunum3++;
				}
			}
			else
			{
				// Repeats the first group's tests, except that the 1-, 7- and 30-day play-time
				// tests use strict greater-than against 14200, 42200 and 162200.
				playernum2++;
				if(sgu.level>=3||sgu.gamesecond>=300)
				{
					more3num2++;
				}
				if(sgu.gamesecond>=3600)
				{
					more1donum2++;
					if(sgu.gamesecond>=18000)
					{
						more5donum2++;
					}
				}
				if(sgu.level>=10)
				{
					more10num2++;
					if(sgu.level>=20)
					{
						more20num2++;
						if(sgu.level>=30)
						{
							more30num2++;
							if(sgu.level>=40)
							{
								more40num2++;
								if(sgu.level>=50)
								{
									more50num2++;
								}
							}
						}
					}
				}
				if(sgu.chongzhi>0)
				{
					chongzinum2++;
					chongzi2+=sgu.chongzhi;
				}
				if(sgu.level>=6&&sgu.gamesecondtoday>=1200)
				{
					if(sgu.lastlogintime.Date==System.DateTime.Now.Date||sgu.lastdiconnectedtime.Date==System.DateTime.Now.Date)
					{
						if(sgu.registertime.Date!=System.DateTime.Now.Date)
						{
							huoyuetodaynum2++;
						}
					}
				}
				
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=1||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=1)
				{
					if(sgu.gamesecond>14200)
					{
						ciliunum2++;
					}
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=30||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=30)
				{
					if(sgu.gamesecond>162200)
					{
						yueliunum4++;
					}
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=7||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=7)
				{
					if(sgu.gamesecond>42200)
					{
						qiliunum2++;
					}
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=2||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=2)
				{
					sanliunum2++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=3||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=3)
				{
					siliunum2++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=4||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=4)
				{
					wuliunum2++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=5||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=5)
				{
					liuliunum2++;
				}
				if((sgu.lastlogintime-sgu.registertime).TotalDays>=6||(sgu.lastdiconnectedtime-sgu.registertime).TotalDays>=6)
				{
					qiliunum4++;
				}
			}
		}
		// For example, 12 in the first group and 5 in the second show as "12  5  17".
		this.playernum.text = playernum+"  "+playernum2+"  "+(playernum+playernum2);
		this.trueplayernum.text = more3num+"  "+more3num2+"  "+(more3num+more3num2);
		this.more1hourplayernum.text = more1donum+"  "+more1donum2+"  "+(more1donum+more1donum2);
		this.more5hourplayernum.text = more5donum+"  "+more5donum2+"  "+(more5donum+more5donum2);
		this.morelv10num.text = more10num+"  "+more10num2+"  "+(more10num+more10num2);
		this.morelv20num.text = more20num+"  "+more20num2+"  "+(more20num+more20num2);
		this.morelv30num.text = more30num+"  "+more30num2+"  "+(more30num+more30num2);
		this.morelv40num.text = more40num+"  "+more40num2+"  "+(more40num+more40num2);
		this.morelv50num.text = more50num+"  "+more50num2+"  "+(more50num+more50num2);
		// The chongzhi label gets amount totals and the chongzinum label gets user counts.
		this.chongzhi.text = chongzi+"  "+chongzi2+"  "+(chongzi+chongzi2);
		this.chongzinum.text = chongzinum+"  "+chongzinum2+"  "+(chongzinum+chongzinum2);
		this.huoyuetodaynum.text = huoyuetodaynum+"  "+huoyuetodaynum2+"  "+(huoyuetodaynum+huoyuetodaynum2);
		this.ciliunum.text = ciliunum+"  "+ciliunum2+"  "+(ciliunum+ciliunum2);
		this.qiliunum.text = qiliunum+"  "+qiliunum2+"  "+(qiliunum+qiliunum2);
		this.sanliu.text = sanliunum+"  "+sanliunum2+"  "+(sanliunum+sanliunum2);
		this.siliu.text = siliunum+"  "+siliunum2+"  "+(siliunum+siliunum2);
		this.wuliu.text = wuliunum+"  "+wuliunum2+"  "+(wuliunum+wuliunum2);
		this.liuliu.text = liuliunum+"  "+liuliunum2+"  "+(liuliunum+liuliunum2);
		this.qiliu.text = qiliunum3+"  "+qiliunum4+"  "+(qiliunum3+qiliunum4);
		this.yueliu.text = yueliunum3+"  "+yueliunum4+"  "+(yueliunum3+yueliunum4);
	}
	public void OpenSGuserinter()
	{
		this.sguserinter.SetActive(true);
		this.main.SetActive(false);
	}
	public void BackMain()
	{
		this.sguserinter.SetActive(false);
		this.main.SetActive(true);
	}
	public void GetServer()
	{
		// Sends the typed server id followed by the PlayerPrefs values under "sanguoid" and
		// "sanguopsw". The same trailing pair ends every command here except Setjiesuantime,
		// GetQiangliInitByRare, Fight2 and the three jingcai-info commands.
		SGStartManager._instance.SetAction1999 ("guanliserver",serveridinput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void SureServer(ServerInfo si)
	{
		// Keeps the server for later use, then passes its url to NetWriter.
		currentserver = si;
		currenservername.text = si.name;
		NetWriter.initurl = si.url;
		NetWriter.SetUrl();
	}
	public void GetUser()
	{
		SGStartManager._instance.SetAction1999 ("guanliuser",useridinput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void SureUser(string info)
	{
		// Needs at least five comma-separated fields: id, name, then three status parts, the
		// second of which is formatted by SGManager.GetDateTime. Fewer fields throw
		// IndexOutOfRange, and userid may already be set when that happens.
		string[] urserinfo = info.Split(',');
		userid = urserinfo[0];
		currentusername.text = urserinfo[1];
		currentstatus.text = urserinfo[2]+"  "+SGManager.GetDateTime(urserinfo[3])+"  "+urserinfo[4];
	}
	public void Jinyan()
	{
		// The typed duration sits between userid and the credentials.
		SGStartManager._instance.SetAction1999 ("jinyan",userid+","+jinyantimeinput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Dongjie()
	{
		SGStartManager._instance.SetAction1999 ("dongjie",userid+","+dongjietimeinput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Jiejin()
	{
		SGStartManager._instance.SetAction1999 ("jiejin",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void SendMail()
	{
		// Commas typed into the title, content or item input are not escaped, so they add extra
		// fields to the argument string.
		SGStartManager._instance.SetAction1999 ("sendmail",userid+","+mailtitleinput.value+","+mailcontentinput.value+","+mailiteminput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void AOESendMail()
	{
		// Same arguments as SendMail under a different command name.
		SGStartManager._instance.SetAction1999 ("aoesendmail",userid+","+mailtitleinput.value+","+mailcontentinput.value+","+mailiteminput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void OpenLibao()
	{
		SGStartManager._instance.SetAction1999 ("openlibao",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Bangding()
	{
		SGStartManager._instance.SetAction1999 ("bangding",userid+","+bdid.value+","+bdpsw.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void SendHunshi()
	{
		SGStartManager._instance.SetAction1999 ("sendhunshi",userid+","+hunshiinput.value+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void ClearMail()
	{
		SGStartManager._instance.SetAction1999 ("clearmail",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void aoeClearMail()
	{
		// Same arguments as ClearMail under a different command name.
		SGStartManager._instance.SetAction1999 ("aoeclearmail",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void AllUpdatezhudi()
	{
		// These three commands carry only the credentials, with no userid.
		SGStartManager._instance.SetAction1999 ("allupdatezhudi",PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Allout()
	{
		SGStartManager._instance.SetAction1999 ("allout",PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Getsguser()
	{
		// The SGUser list that UpdateSGUSER reads is filled by UpdateSGuserInter, not here.
		SGStartManager._instance.SetAction1999 ("getallsguser",PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Pingbidanmu()
	{
		SGStartManager._instance.SetAction1999 ("pingbidanmu",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void CancelPingbi()
	{
		SGStartManager._instance.SetAction1999 ("cancelpingbi",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Refightjingcai()
	{
		// This command and the ones that follow up to getqlqiguxiangdang use the same
		// userid-plus-credentials pattern and differ only in the command name.
		SGStartManager._instance.SetAction1999 ("refightjingcai",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Refightjingcai2()
	{
		SGStartManager._instance.SetAction1999 ("refightjingcai2",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Refightjingcai3()
	{
		SGStartManager._instance.SetAction1999 ("refightjingcai3",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void ReInitfightjingcai()
	{
		SGStartManager._instance.SetAction1999 ("reinitfightjingcai",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void fight100timesjingcai()
	{
		SGStartManager._instance.SetAction1999 ("fight100times",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void getqiguxiangdang()
	{
		SGStartManager._instance.SetAction1999 ("getqiguxiangdang",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void getqlqiguxiangdang()
	{
		SGStartManager._instance.SetAction1999 ("getqiangliqiguxiangdang",userid+","+PlayerPrefs.GetString("sanguoid")+","+PlayerPrefs.GetString("sanguopsw"));
	}
	public void Setjiesuantime()
	{
		// Sends the four values without credentials.
		SGStartManager._instance.SetAction1999 ("setjiesuantime",ye.value+","+mo.value+","+da.value+","+ho.value);
	}
	public void GetQiangliInitByRare()
	{
		// Sends the raremin/raremax range first, then the same four values as Setjiesuantime.
		SGStartManager._instance.SetAction1999 ("getfightinitbyrare",raremin.value+","+raremax.value+","+ye.value+","+mo.value+","+da.value+","+ho.value);
	}
	public void Fight2()
	{
		// Fight2 and Savejingcaiinfo send an empty argument string.
		SGStartManager._instance.SetAction1999 ("fight2",string.Empty);
	}
	public void Savejingcaiinfo()
	{
		SGStartManager._instance.SetAction1999 ("savejingcaiinfo",string.Empty);
	}
	public void Loadjingcaiinfo()
	{
		// Load and remove both send the jingcaiid input as their only argument.
		SGStartManager._instance.SetAction1999 ("loadjingcaiinfo",jingcaiid.value);
	}
	public void Removejingcaiinfo()
	{
		SGStartManager._instance.SetAction1999 ("deletejingcaiinfo",jingcaiid.value);
	}
	public void Jingcai()
	{
		// Jingcai and Jingcaiback swap the main and jingcai panels.
		this.jingcai.SetActive(true);
		this.main.SetActive(false);
	}
	public void Jingcaiback()
	{
		this.main.SetActive(true);
		this.jingcai.SetActive(false);
	}
}
