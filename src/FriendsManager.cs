/*
 * A Unity MonoBehaviour singleton that runs a group of NGUI panels: friend lists and private chat,
 * channel chat, team invites, player cards, comment boards, a wujiang ranking, Jianghun property
 * rework (chongzhu and three jinglian modes) and PvP point allocation. Most button handlers only
 * send a named action with a comma- or pipe-joined payload through
 * SGGameManager._instance.SetAction2000. The Init, Update and Callback methods take data passed in
 * and rebuild a grid by destroying its children, adding prefab rows and setting repositionNow.
 * Update polls every frame: it handles one queued message, shows one team invite at a time for up
 * to 10 seconds, and sends a listening request 3 seconds after islistening is set. The methods
 * share currentFriend/clickFriend, currentChatType, jingliantype with the pronums/jlfrs row state,
 * and the timestamps behind the send and query rate limits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendsManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one used; NewMessageHand, InitMapliuyan
	/// and InitWujiangrank reach panels through it rather than through this.
	/// </summary>
	public static FriendsManager _instance;

	public GameObject friendInter;

	public GameObject requestInter;

	public GameObject playerFrameInter;

	public GameObject inviteInter;

	public GameObject chatInter;

	public GameObject zhedangInter;

	public GameObject xiaoquanInter;

	public GameObject xiaoquansprite;

	public GameObject wujianginfoInter;

	public GameObject mingpianInter;

	public GameObject mapliuyanInter;

	public GameObject wujiangrankInter;

	public GameObject checkInter;

	public GameObject tipInter;

	public GameObject pingjiaInter;

	public GameObject chongzhuineter;

	public GameObject jinglianInter;

	public GameObject jianghuncelueInter;

	public GameObject pvpjianghuntiaozhengInter;

	/// <summary>
	/// The player whose frame was opened by OpenPlayerFrame; the frame buttons, friend requests,
	/// card lookup and sparring invite all act on it.
	/// </summary>
	public Friend clickFriend;

	public UILabel tip;

	/// <summary>
	/// Team invites that NewMessageHand splits off; ShowInvite takes one from here only while no
	/// invite is on screen.
	/// </summary>
	public Queue<Message> invitequeue = new Queue<Message>();

	/// <summary>
	/// Received and locally echoed chat messages; Update handles exactly one per frame, so a burst
	/// of five messages takes five frames to appear.
	/// </summary>
	public Queue<Message> newmessage = new Queue<Message>();

	public GameObject chat;

	public GameObject add;

	public UILabel chatFriendName;

	public UILabel friendListType;

	public GameObject chatlistGrid;

	public GameObject chatlistPref;

	public GameObject friendlistGrid;

	public GameObject friendlistPref;

	/// <summary>
	/// Friend whose private chat is shown; null means the chat pane is empty and its send button is
	/// hidden.
	/// </summary>
	public Friend currentFriend;

	public UILabel tuijianorsearchfriend;

	public UILabel searchresultl;

	public GameObject shuaxintuijian;

	public GameObject tuijianorsearchGrid;

	public GameObject tuijianorsearchPref;

	public GameObject requestGrid;

	public GameObject requestPref;

	public UIInput input;

	public UIInput requestcontent;

	public UIInput sendInput;

	public UIInput chatinput;

	public GameObject pfBtn1;

	public GameObject pfBtn2;

	public GameObject pfBtn3;

	public UILabel btn1l;

	public UILabel btn2l;

	public UILabel btn3l;

	public UILabel pfName;

	public UILabel inviteFromName;

	public UILabel inviteContent;

	public bool isShowInvite;

	/// <summary>
	/// Counts up while an invite is shown; Update hides the invite at 10 seconds.
	/// </summary>
	public float inviteShowTimer;

	/// <summary>
	/// Invite currently on screen; AgreeInvite reads its sender and content.
	/// </summary>
	public Message currentmsg;

	public GameObject chatGrid;

	public GameObject chatPref;

	public GameObject sendG;

	/// <summary>
	/// When set, Update waits 3 seconds, calls Listening once and clears the flag; nothing here
	/// sets it again.
	/// </summary>
	public bool islistening;

	public float listeningTimer;

	public UILabel currentTypeL;

	public UILabel mpname;

	public UILabel mpjjcpoint;

	public UILabel mpzdpoint;

	public UILabel mp5power;

	public List<MingpianwujiangPref> mpwjs = new List<MingpianwujiangPref>();

	public UIInput mapliuyanInput;

	public GameObject mapliuyanGrid;

	public GameObject mapliuyanPref;

	public GameObject wujiangrankbtn;

	public UILabel yuanshitype;

	public UILabel needyuanshinum;

	public UILabel needyuanshinum2;

	public UILabel needjiehun;

	public GameObject chongzhusurebtn;

	public GameObject jingliansurebtn;

	public GameObject jinglianGrid;

	public GameObject jinglianpref;

	public UILabel chongzhucishu;

	public UILabel checkneigou;

	public List<UILabel> oldpros = new List<UILabel>();

	public List<UILabel> oldprons = new List<UILabel>();

	public List<UILabel> newpros = new List<UILabel>();

	public List<UILabel> newprons = new List<UILabel>();

	/// <summary>
	/// Maps each packed display row (0 to 3) to the Jianghun property number (1 to 4) shown in it,
	/// 0 for an empty row. Example: pro1n is 0 while pro2n and pro3n are positive, so rows 0 and 1
	/// show properties 2 and 3 and pronums reads {2, 3, 0, 0}.
	/// </summary>
	public int[] pronums = new int[4];

	/// <summary>
	/// Row selection frames; the Xuanzhong handlers keep at most one active, and GetXuanzhongpro
	/// treats the first active one as the selected row.
	/// </summary>
	public List<UISprite> jlfrs = new List<UISprite>();

	public List<UISprite> jlbgs = new List<UISprite>();

	public List<UILabel> jloldpros = new List<UILabel>();

	public List<UILabel> jloldprons = new List<UILabel>();

	public List<UILabel> jloldproczs = new List<UILabel>();

	public List<UILabel> jloldprocss = new List<UILabel>();

	public List<UILabel> jlnewpros = new List<UILabel>();

	public List<UILabel> jlnewprons = new List<UILabel>();

	public List<UILabel> jlnewproczs = new List<UILabel>();

	public List<UILabel> jlnewprocss = new List<UILabel>();

	public UILabel jinglianneedGold;

	/// <summary>
	/// Item row picked in the jinglian list; every mode switch and row click resets it to null so
	/// OnClickJinglian refuses until an item is picked again.
	/// </summary>
	public JinglianPref currentjlpref;

	/// <summary>
	/// Current jinglian mode string; it decides which rows can be selected, which items are listed
	/// and which confirm action JinglianSure sends.
	/// </summary>
	public string jingliantype = "chengzhang";

	/// <summary>
	/// Empty until a channel is picked; UpdateShowChat then defaults to the team channel when the
	/// player has a team, otherwise to the world channel.
	/// </summary>
	public string currentChatType = string.Empty;

	public string liuyanType = "wujiang";

	/// <summary>
	/// Initialised to the creation time, so world chat stays blocked for the first 20 seconds after
	/// this component exists.
	/// </summary>
	public DateTime lasttoWorldsend = DateTime.Now;

	/// <summary>
	/// Starts 20 seconds in the past so the first team, lianmeng or friend message passes the
	/// 1-second spacing; the three share this stamp, so a message on one delays the others.
	/// </summary>
	public DateTime lasttoFTsend = DateTime.Now.AddSeconds(-20.0);

	/// <summary>
	/// Start of the current 60-second window for rank queries; shengyupaihangtimes is the budget
	/// left inside it (see GetWujiangrank).
	/// </summary>
	public DateTime lastgetpaihang = DateTime.Now;

	public int shengyupaihangtimes = 10;

	public UISprite chengzhangsp;

	public UISprite biangengsp;

	public UISprite zengfusp;

	public GameObject jianghuncelueGrid;

	public GameObject jianghunceluePref;

	public UILabel jianghunceluename;

	public UIInput jianghuncelueInput;

	public Jianghunceluepref currentjhcl;

	public GameObject biangengqueren;

	/// <summary>
	/// When true, the next click that closes tipInter also calls AppStore.Pingjia and clears the
	/// flag.
	/// </summary>
	public bool toAppleStore;

	public GameObject tofriendSengBtn;

	public GameObject wujiangrankGrid;

	public GameObject wujiangrankPref;

	public UILabel currentwujiangRank;

	public UILabel mywujiangrank;

	public UILabel mywujiangrankname;

	public UILabel mywujiangrankpower;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzstr;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzdef;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzhp;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzspd;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzcrt;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzcrtd;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzhit;

	public pvpjianghuntiaozhengshuxingpref pvpjhtzresist;

	public UILabel choosewjname;

	public UILabel shengyushuxingpoint;

	public UILabel shengyujianghunpoint;

	public UILabel pvpjhtztaozhuang;

	/// <summary>
	/// Wujiang whose PvP points are being edited; PvpJHTZSure sends its id.
	/// </summary>
	public Wujiang currenttzwj;

	public GameObject pvpjhtzInter;

	public GameObject pvpjhtzwjGrid;

	public GameObject pvpjhtzwjpref;

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Order per frame: the listening countdown, one queued message, then the invite display, so an
	/// invite routed this frame can show in the same frame.
	/// </summary>
	private void Update()
	{
		if (islistening)
		{
			listeningTimer += Time.deltaTime;
			// Example: at 60 fps the request goes out on about the 180th frame after islistening
			// becomes true, and the timer restarts from zero.
			if (listeningTimer >= 3f)
			{
				listeningTimer = 0f;
				islistening = false;
				Listening();
			}
		}
		NewMessageHand();
		// While an invite shows, further invites wait in invitequeue; once it is hidden or
		// answered, the else branch shows the next one.
		if (isShowInvite)
		{
			inviteShowTimer += Time.deltaTime;
			if (inviteShowTimer >= 10f)
			{
				inviteShowTimer = 0f;
				isShowInvite = false;
				inviteInter.SetActive(false);
			}
		}
		else
		{
			ShowInvite();
		}
		// Any left click closes the tip, wherever the click lands.
		if (Input.GetMouseButtonDown(0) && tipInter.activeInHierarchy)
		{
			tipInter.SetActive(false);
			if (toAppleStore)
			{
				toAppleStore = false;
				AppStore.Pingjia();
			}
		}
	}

	/// <summary>
	/// Confirm step for biangeng mode: OnClickJinglian opens the confirm panel instead of applying,
	/// and this applies currentjlpref, then closes the panel.
	/// </summary>
	public void Querenbiangeng()
	{
		currentjlpref.Jinglian();
		CloseBiangenqueren();
	}

	public void OpenBianGengqueren()
	{
		biangengqueren.SetActive(true);
	}

	public void CloseBiangenqueren()
	{
		biangengqueren.SetActive(false);
	}

	public void CloseJianghuncelue()
	{
		jianghuncelueInter.SetActive(false);
	}

	/// <summary>
	/// Sent only while no panel checked by IsFriendInterActive is open, so the strategy panel
	/// cannot open over another one.
	/// </summary>
	public void GetJianghunCelue()
	{
		if (!IsFriendInterActive())
		{
			SGGameManager._instance.SetAction2000("getjianghuncelue", string.Empty);
		}
	}

	/// <summary>
	/// Relies on currentjhcl, which InitJianghunCelue sets to the first row and row clicks can
	/// change.
	/// </summary>
	public void UseJianghunCelue()
	{
		SGGameManager._instance.SetAction2000("usejianghuncelue", string.Empty + currentjhcl.id);
	}

	public void BuildJianghuncelue()
	{
		if (!IsFriendInterActive())
		{
			SGGameManager._instance.SetAction2000("buildjianghuncelue", string.Empty);
		}
	}

	public void ChangeJianghuncelueName()
	{
		SGGameManager._instance.SetAction2000("changejianghunceluename", currentjhcl.id + "," + jianghuncelueInput.value);
	}

	public void DeleteJianghuncelue()
	{
		SGGameManager._instance.SetAction2000("deletejianghuncelue", currentjhcl.id);
	}

	/// <summary>
	/// Rebuilds the strategy list from a pipe-separated string, one row per entry. The first row
	/// becomes currentjhcl and receives OnClick so that a selection always exists; an empty info
	/// still yields one row, because Split returns one empty string.
	/// </summary>
	public void InitJianghunCelue(string info)
	{
		jianghuncelueInter.SetActive(true);
		// Children are destroyed back to front; Destroy only takes effect at the end of the frame,
		// so repositionNow lets UIGrid lay the new rows out on its next update.
		for (int i = jianghuncelueGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(jianghuncelueGrid.transform.GetChild(i).gameObject);
		}
		string[] celues = info.Split('|');
		int picked = 0;
		foreach (string celue in celues)
		{
			GameObject row = NGUITools.AddChild(jianghuncelueGrid, jianghunceluePref);
			row.GetComponent<Jianghunceluepref>().UpdateShow(celue);
			if (picked == 0)
			{
				currentjhcl = row.GetComponent<Jianghunceluepref>();
				picked++;
				currentjhcl.OnClick();
			}
		}
		jianghuncelueGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// chengzhang and zengfu apply the picked item at once, biangeng asks for confirmation first,
	/// and with no item picked only a tip is shown.
	/// </summary>
	public void OnClickJinglian()
	{
		if (currentjlpref != null)
		{
			if (jingliantype == "chengzhang")
			{
				currentjlpref.Jinglian();
			}
			else if (jingliantype == "biangeng")
			{
				OpenBianGengqueren();
			}
			else if (jingliantype == "zengfu")
			{
				currentjlpref.Jinglian();
			}
		}
		else
		{
			AllSTipManager._intance.Add("不存在的玉");
		}
	}

	public void JinglianCancel()
	{
		jinglianInter.SetActive(false);
		biangengqueren.SetActive(false);
	}

	/// <summary>
	/// Sends the confirm action that matches the current mode; any other mode value sends nothing.
	/// </summary>
	public void JinglianSure()
	{
		if (jingliantype == "chengzhang")
		{
			SGGameManager._instance.SetAction2000("jingliansure", string.Empty);
		}
		else if (jingliantype == "biangeng")
		{
			SGGameManager._instance.SetAction2000("biangengsure", string.Empty);
		}
		else if (jingliantype == "zengfu")
		{
			SGGameManager._instance.SetAction2000("zengfusure", string.Empty);
		}
	}

	public void ChongzhuSure()
	{
		SGGameManager._instance.SetAction2000("chongzhusure", string.Empty);
	}

	/// <summary>
	/// Chongzhu, YuanshiChongzhu, YuanshiChongzhu2 and Cyinglong all send the selected Jianghun's
	/// id as text and differ only in action name.
	/// </summary>
	public void Chongzhu()
	{
		SGGameManager._instance.SetAction2000("chongzhu", MyWujiangsManager._instance.selectedJH.id + string.Empty);
	}

	public void YuanshiChongzhu()
	{
		SGGameManager._instance.SetAction2000("yuanshichongzhu", MyWujiangsManager._instance.selectedJH.id + string.Empty);
	}

	public void YuanshiChongzhu2()
	{
		SGGameManager._instance.SetAction2000("yuanshichongzhu2", MyWujiangsManager._instance.selectedJH.id + string.Empty);
	}

	public void Cyinglong()
	{
		SGGameManager._instance.SetAction2000("changeyinglong", MyWujiangsManager._instance.selectedJH.id + string.Empty);
	}

	public void ChongzhuCancel()
	{
		chongzhuineter.SetActive(false);
	}

	/// <summary>
	/// Returns the property name of the first row whose frame is active, or an empty string when no
	/// row is selected.
	/// </summary>
	public string GetXuanzhongpro()
	{
		int slot = -1;
		for (int i = 0; i < jlfrs.Count; i++)
		{
			if (jlfrs[i].gameObject.activeInHierarchy)
			{
				slot = i;
				break;
			}
		}
		string result = string.Empty;
		if (slot >= 0)
		{
			result = jloldpros[slot].text;
		}
		return result;
	}

	/// <summary>
	/// Clears the row selection and empties the item list; the grid is not repositioned because it
	/// ends up empty.
	/// </summary>
	public void CancelXuanzhong()
	{
		foreach (UISprite jlfr in jlfrs)
		{
			jlfr.gameObject.SetActive(false);
		}
		for (int i = jinglianGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(jinglianGrid.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Row 0 handler; Xuanzhong2 to 4 do the same for rows 1 to 3. Clicking a row that is already
	/// selected deselects it and restores the no-selection item list through UpdateCanuseYu.
	/// </summary>
	public void Xuanzhong1()
	{
		currentjlpref = null;
		jinglianneedGold.text = "0";
		if (jlfrs[0].gameObject.activeInHierarchy)
		{
			UpdateCanuseYu();
			jlfrs[0].gameObject.SetActive(false);
			return;
		}
		// In biangeng mode a row can be picked only if no property has been changed yet
		// (biangengpos 0) or the row holds the changed property. Example: biangengpos 3 with
		// pronums {1, 3, 4, 0} allows only row 1; any other row shows a tip.
		if (jingliantype == "biangeng")
		{
			if (MyWujiangsManager._instance.selectedJH.biangengpos == 0)
			{
				for (int i = 0; i < 4; i++)
				{
					jlfrs[i].gameObject.SetActive(false);
				}
				jlfrs[0].gameObject.SetActive(true);
			}
			else if (pronums[0] == MyWujiangsManager._instance.selectedJH.biangengpos)
			{
				for (int j = 0; j < 4; j++)
				{
					jlfrs[j].gameObject.SetActive(false);
				}
				jlfrs[0].gameObject.SetActive(true);
			}
			else
			{
				AllSTipManager._intance.Add("变更只能进行一次");
			}
		}
		else if (jingliantype == "zengfu")
		{
			for (int k = 0; k < 4; k++)
			{
				jlfrs[k].gameObject.SetActive(false);
			}
			jlfrs[0].gameObject.SetActive(true);
		}
		// Runs on every path that reaches here, including when biangeng refused the row.
		UpdateCanUseYu(0);
	}

	/// <summary>
	/// Row 1 version of Xuanzhong1; the biangeng check compares pronums[1].
	/// </summary>
	public void Xuanzhong2()
	{
		currentjlpref = null;
		jinglianneedGold.text = "0";
		if (jlfrs[1].gameObject.activeInHierarchy)
		{
			UpdateCanuseYu();
			jlfrs[1].gameObject.SetActive(false);
			return;
		}
		if (jingliantype == "biangeng")
		{
			if (MyWujiangsManager._instance.selectedJH.biangengpos == 0)
			{
				for (int i = 0; i < 4; i++)
				{
					jlfrs[i].gameObject.SetActive(false);
				}
				jlfrs[1].gameObject.SetActive(true);
			}
			else if (pronums[1] == MyWujiangsManager._instance.selectedJH.biangengpos)
			{
				for (int j = 0; j < 4; j++)
				{
					jlfrs[j].gameObject.SetActive(false);
				}
				jlfrs[1].gameObject.SetActive(true);
			}
			else
			{
				AllSTipManager._intance.Add("变更只能进行一次");
			}
		}
		else if (jingliantype == "zengfu")
		{
			for (int k = 0; k < 4; k++)
			{
				jlfrs[k].gameObject.SetActive(false);
			}
			jlfrs[1].gameObject.SetActive(true);
		}
		UpdateCanUseYu(1);
	}

	/// <summary>
	/// Row 2 version of Xuanzhong1; the biangeng check compares pronums[2].
	/// </summary>
	public void Xuanzhong3()
	{
		currentjlpref = null;
		jinglianneedGold.text = "0";
		if (jlfrs[2].gameObject.activeInHierarchy)
		{
			UpdateCanuseYu();
			jlfrs[2].gameObject.SetActive(false);
			return;
		}
		if (jingliantype == "biangeng")
		{
			if (MyWujiangsManager._instance.selectedJH.biangengpos == 0)
			{
				for (int i = 0; i < 4; i++)
				{
					jlfrs[i].gameObject.SetActive(false);
				}
				jlfrs[2].gameObject.SetActive(true);
			}
			else if (pronums[2] == MyWujiangsManager._instance.selectedJH.biangengpos)
			{
				for (int j = 0; j < 4; j++)
				{
					jlfrs[j].gameObject.SetActive(false);
				}
				jlfrs[2].gameObject.SetActive(true);
			}
			else
			{
				AllSTipManager._intance.Add("变更只能进行一次");
			}
		}
		else if (jingliantype == "zengfu")
		{
			for (int k = 0; k < 4; k++)
			{
				jlfrs[k].gameObject.SetActive(false);
			}
			jlfrs[2].gameObject.SetActive(true);
		}
		UpdateCanUseYu(2);
	}

	/// <summary>
	/// Row 3 version of Xuanzhong1; the biangeng check compares pronums[3].
	/// </summary>
	public void Xuanzhong4()
	{
		currentjlpref = null;
		jinglianneedGold.text = "0";
		if (jlfrs[3].gameObject.activeInHierarchy)
		{
			UpdateCanuseYu();
			jlfrs[3].gameObject.SetActive(false);
			return;
		}
		if (jingliantype == "biangeng")
		{
			if (MyWujiangsManager._instance.selectedJH.biangengpos == 0)
			{
				for (int i = 0; i < 4; i++)
				{
					jlfrs[i].gameObject.SetActive(false);
				}
				jlfrs[3].gameObject.SetActive(true);
			}
			else if (pronums[3] == MyWujiangsManager._instance.selectedJH.biangengpos)
			{
				for (int j = 0; j < 4; j++)
				{
					jlfrs[j].gameObject.SetActive(false);
				}
				jlfrs[3].gameObject.SetActive(true);
			}
			else
			{
				AllSTipManager._intance.Add("变更只能进行一次");
			}
		}
		else if (jingliantype == "zengfu")
		{
			for (int k = 0; k < 4; k++)
			{
				jlfrs[k].gameObject.SetActive(false);
			}
			jlfrs[3].gameObject.SetActive(true);
		}
		UpdateCanUseYu(3);
	}

	/// <summary>
	/// Switches to chengzhang mode. jingliantype is set first because InitOldJinglian reads it for
	/// the row backgrounds and for the item filter in its final UpdateCanuseYu. Zengfu and Biangeng
	/// do the same for their modes.
	/// </summary>
	public void Chengzhang()
	{
		jingliantype = "chengzhang";
		InitOldJinglian(MyWujiangsManager._instance.selectedJH);
		InitNewJinglian(null);
		jinglianneedGold.text = "0";
		chengzhangsp.gameObject.SetActive(true);
		biangengsp.gameObject.SetActive(false);
		zengfusp.gameObject.SetActive(false);
		currentjlpref = null;
	}

	public void Zengfu()
	{
		jingliantype = "zengfu";
		InitOldJinglian(MyWujiangsManager._instance.selectedJH);
		InitNewJinglian(null);
		jinglianneedGold.text = "0";
		chengzhangsp.gameObject.SetActive(false);
		biangengsp.gameObject.SetActive(false);
		zengfusp.gameObject.SetActive(true);
		currentjlpref = null;
	}

	public void Biangeng()
	{
		jingliantype = "biangeng";
		InitOldJinglian(MyWujiangsManager._instance.selectedJH);
		InitNewJinglian(null);
		jinglianneedGold.text = "0";
		chengzhangsp.gameObject.SetActive(false);
		biangengsp.gameObject.SetActive(true);
		zengfusp.gameObject.SetActive(false);
		currentjlpref = null;
	}

	/// <summary>
	/// Rebuilds the item list for a selected row. The exchange loop sorts the list GetYus returns,
	/// in place and in descending sortid order: for [1,2,3] it gives [2,1,3] after i=1 and [3,2,1]
	/// after i=2.
	/// </summary>
	public void UpdateCanUseYu(int index)
	{
		for (int i = jinglianGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(jinglianGrid.transform.GetChild(i).gameObject);
		}
		List<MapDaoju> yus = SGManager._instance.GetYus();
		for (int i = 0; i < yus.Count; i++)
		{
			for (int j = 0; j < i; j++)
			{
				if (yus[i].sortid > yus[j].sortid)
				{
					MapDaoju tmp = yus[i];
					yus[i] = yus[j];
					yus[j] = tmp;
				}
			}
		}
		foreach (MapDaoju item in yus)
		{
			// An item name holds two parts separated by '*': the first is checked by IsCanJinglian
			// and the second is a property name. Items with num 0 or below are skipped.
			string[] parts = item.name.Split('*');
			if (MyWujiangsManager._instance.selectedJH.IsCanJinglian(parts[0]) && item.num > 0)
			{
				// zengfu lists only items for the six properties named here, and only those
				// matching the selected row's property.
				if (jingliantype == "zengfu")
				{
					if (item.name.Split('*')[1] != "攻击" && item.name.Split('*')[1] != "攻击加成" && item.name.Split('*')[1] != "防御" && item.name.Split('*')[1] != "防御加成" && item.name.Split('*')[1] != "兵力" && item.name.Split('*')[1] != "兵力加成")
					{
						continue;
					}
					if (item.name.Split('*')[1] == jloldpros[index].text)
					{
						GameObject row = NGUITools.AddChild(jinglianGrid, jinglianpref);
						row.GetComponent<JinglianPref>().UpdateShow(item);
					}
				}
				else
				{
					// chengzhang mode lists nothing here; its list comes from UpdateCanuseYu.
					if (!(jingliantype == "biangeng"))
					{
						continue;
					}
					Debug.Log(jloldpros.Count + " " + index);
					// biangeng lists items whose property appears in no row, plus items matching
					// the selected row. Empty rows hold an empty label, which no property name
					// equals.
					if (item.name.Split('*')[1] != jloldpros[0].text && item.name.Split('*')[1] != jloldpros[1].text && item.name.Split('*')[1] != jloldpros[2].text && item.name.Split('*')[1] != jloldpros[3].text)
					{
						GameObject row = NGUITools.AddChild(jinglianGrid, jinglianpref);
						row.GetComponent<JinglianPref>().UpdateShow(item);
					}
					else if (item.name.Split('*')[1] == jloldpros[index].text)
					{
						GameObject row = NGUITools.AddChild(jinglianGrid, jinglianpref);
						row.GetComponent<JinglianPref>().UpdateShow(item);
					}
				}
			}
		}
		jinglianGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Item list when no row is selected. It uses the same descending sortid sort, but only
	/// chengzhang mode adds rows: items whose property matches one the Jianghun has with a positive
	/// count. The other modes stay empty until a row is picked.
	/// </summary>
	public void UpdateCanuseYu()
	{
		Jianghun selectedJH = MyWujiangsManager._instance.selectedJH;
		for (int i = jinglianGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(jinglianGrid.transform.GetChild(i).gameObject);
		}
		List<MapDaoju> yus = SGManager._instance.GetYus();
		for (int i = 0; i < yus.Count; i++)
		{
			for (int j = 0; j < i; j++)
			{
				if (yus[i].sortid > yus[j].sortid)
				{
					MapDaoju tmp = yus[i];
					yus[i] = yus[j];
					yus[j] = tmp;
				}
			}
		}
		foreach (MapDaoju item in yus)
		{
			string[] parts = item.name.Split('*');
			if (!selectedJH.IsCanJinglian(parts[0]) || item.num <= 0)
			{
				continue;
			}
			if (jingliantype == "chengzhang")
			{
				if (item.name.Split('*')[1] == selectedJH.pro1 && selectedJH.pro1n > 0 || (item.name.Split('*')[1] == selectedJH.pro2 && selectedJH.pro2n > 0) || (item.name.Split('*')[1] == selectedJH.pro3 && selectedJH.pro3n > 0) || (item.name.Split('*')[1] == selectedJH.pro4 && selectedJH.pro4n > 0))
				{
					GameObject row = NGUITools.AddChild(jinglianGrid, jinglianpref);
					row.GetComponent<JinglianPref>().UpdateShow(item);
				}
			}
		}
		jinglianGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Fills the left (current) jinglian column. Properties with a positive count are packed into
	/// consecutive rows in the order 1 to 4, and pronums records which property each row holds. The
	/// property at biangengpos is coloured "SSR", the rest "W".
	/// </summary>
	public void InitOldJinglian(Jianghun jianghun)
	{
		int slot = 0;
		if (jianghun.pro1n > 0)
		{
			pronums[slot] = 1;
			jloldpros[slot].text = jianghun.pro1;
			jloldprons[slot].text = jianghun.GetPro("1");
			jloldprocss[slot].text = jianghun.GetProCS("1");
			if (jianghun.biangengpos == 1)
			{
				SGManager.ChangeColor(jloldpros[slot], "SSR");
				SGManager.ChangeColor(jloldprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jloldpros[slot], "W");
				SGManager.ChangeColor(jloldprons[slot], "W");
			}
			jloldproczs[slot].text = jianghun.GetProcz("1");
			// Row background: off in chengzhang and on in zengfu. In biangeng it is on for every
			// row while biangengpos is 0, otherwise only on the row holding that property. All
			// selection frames are cleared.
			if (jingliantype == "chengzhang")
			{
				jlbgs[slot].gameObject.SetActive(false);
			}
			else if (jingliantype == "biangeng")
			{
				if (jianghun.biangengpos > 0)
				{
					if (jianghun.biangengpos - 1 == slot)
					{
						jlbgs[slot].gameObject.SetActive(true);
					}
					else
					{
						jlbgs[slot].gameObject.SetActive(false);
					}
				}
				else
				{
					jlbgs[slot].gameObject.SetActive(true);
				}
			}
			else
			{
				jlbgs[slot].gameObject.SetActive(true);
			}
			jlfrs[slot].gameObject.SetActive(false);
			slot++;
		}
		// Same steps as property 1; the background check compares biangengpos with property number
		// 2.
		if (jianghun.pro2n > 0)
		{
			pronums[slot] = 2;
			jloldpros[slot].text = jianghun.pro2;
			jloldprons[slot].text = jianghun.GetPro("2");
			jloldprocss[slot].text = jianghun.GetProCS("2");
			if (jianghun.biangengpos == 2)
			{
				SGManager.ChangeColor(jloldpros[slot], "SSR");
				SGManager.ChangeColor(jloldprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jloldpros[slot], "W");
				SGManager.ChangeColor(jloldprons[slot], "W");
			}
			jloldproczs[slot].text = jianghun.GetProcz("2");
			if (jingliantype == "chengzhang")
			{
				jlbgs[slot].gameObject.SetActive(false);
			}
			else if (jingliantype == "biangeng")
			{
				if (jianghun.biangengpos > 0)
				{
					if (jianghun.biangengpos - 1 == 1)
					{
						jlbgs[slot].gameObject.SetActive(true);
					}
					else
					{
						jlbgs[slot].gameObject.SetActive(false);
					}
				}
				else
				{
					jlbgs[slot].gameObject.SetActive(true);
				}
			}
			else
			{
				jlbgs[slot].gameObject.SetActive(true);
			}
			jlfrs[slot].gameObject.SetActive(false);
			slot++;
		}
		// Same steps for property 3.
		if (jianghun.pro3n > 0)
		{
			pronums[slot] = 3;
			jloldpros[slot].text = jianghun.pro3;
			jloldprons[slot].text = jianghun.GetPro("3");
			jloldprocss[slot].text = jianghun.GetProCS("3");
			if (jianghun.biangengpos == 3)
			{
				SGManager.ChangeColor(jloldpros[slot], "SSR");
				SGManager.ChangeColor(jloldprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jloldpros[slot], "W");
				SGManager.ChangeColor(jloldprons[slot], "W");
			}
			jloldproczs[slot].text = jianghun.GetProcz("3");
			if (jingliantype == "chengzhang")
			{
				jlbgs[slot].gameObject.SetActive(false);
			}
			else if (jingliantype == "biangeng")
			{
				if (jianghun.biangengpos > 0)
				{
					if (jianghun.biangengpos - 1 == 2)
					{
						jlbgs[slot].gameObject.SetActive(true);
					}
					else
					{
						jlbgs[slot].gameObject.SetActive(false);
					}
				}
				else
				{
					jlbgs[slot].gameObject.SetActive(true);
				}
			}
			else
			{
				jlbgs[slot].gameObject.SetActive(true);
			}
			jlfrs[slot].gameObject.SetActive(false);
			slot++;
		}
		// Same steps for property 4.
		if (jianghun.pro4n > 0)
		{
			pronums[slot] = 4;
			jloldpros[slot].text = jianghun.pro4;
			jloldprons[slot].text = jianghun.GetPro("4");
			jloldprocss[slot].text = jianghun.GetProCS("4");
			if (jianghun.biangengpos == 4)
			{
				SGManager.ChangeColor(jloldpros[slot], "SSR");
				SGManager.ChangeColor(jloldprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jloldpros[slot], "W");
				SGManager.ChangeColor(jloldprons[slot], "W");
			}
			jloldproczs[slot].text = jianghun.GetProcz("4");
			if (jingliantype == "chengzhang")
			{
				jlbgs[slot].gameObject.SetActive(false);
			}
			else if (jingliantype == "biangeng")
			{
				if (jianghun.biangengpos > 0)
				{
					if (jianghun.biangengpos - 1 == 3)
					{
						jlbgs[slot].gameObject.SetActive(true);
					}
					else
					{
						jlbgs[slot].gameObject.SetActive(false);
					}
				}
				else
				{
					jlbgs[slot].gameObject.SetActive(true);
				}
			}
			else
			{
				jlbgs[slot].gameObject.SetActive(true);
			}
			jlfrs[slot].gameObject.SetActive(false);
			slot++;
		}
		// Rows left after packing are blanked and pronums set to 0, which the biangeng checks in
		// Xuanzhong never match once a change has been made.
		for (int i = slot; i < oldpros.Count; i++)
		{
			pronums[i] = 0;
			jloldpros[i].text = string.Empty;
			jloldprons[i].text = string.Empty;
			jloldproczs[i].text = string.Empty;
			jloldprocss[i].text = string.Empty;
			jlbgs[i].gameObject.SetActive(false);
			jlfrs[i].gameObject.SetActive(false);
		}
		// Rebuilds the item list for the new mode with no row selected.
		UpdateCanuseYu();
	}

	/// <summary>
	/// Null clears the preview column; the mode switches pass null. Otherwise the item list is
	/// rebuilt with the chengzhang filter (unsorted) and the preview column is packed like
	/// InitOldJinglian, without touching pronums, backgrounds or frames.
	/// </summary>
	public void InitNewJinglian(Jianghun jianghun)
	{
		if (jianghun == null)
		{
			for (int i = 0; i < newpros.Count; i++)
			{
				jlnewpros[i].text = string.Empty;
				jlnewprons[i].text = string.Empty;
				jlnewproczs[i].text = string.Empty;
				jlnewprocss[i].text = string.Empty;
			}
			return;
		}
		for (int i = jinglianGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(jinglianGrid.transform.GetChild(i).gameObject);
		}
		List<MapDaoju> yus = SGManager._instance.GetYus();
		foreach (MapDaoju item in yus)
		{
			string[] parts = item.name.Split('*');
			if (jianghun.IsCanJinglian(parts[0]) && item.num > 0 && (item.name.Split('*')[1] == jianghun.pro1 && jianghun.pro1n > 0 || (item.name.Split('*')[1] == jianghun.pro2 && jianghun.pro2n > 0) || (item.name.Split('*')[1] == jianghun.pro3 && jianghun.pro3n > 0) || (item.name.Split('*')[1] == jianghun.pro4 && jianghun.pro4n > 0)))
			{
				GameObject row = NGUITools.AddChild(jinglianGrid, jinglianpref);
				row.GetComponent<JinglianPref>().UpdateShow(item);
			}
		}
		jinglianGrid.GetComponent<UIGrid>().repositionNow = true;
		int slot = 0;
		if (jianghun.pro1n > 0)
		{
			jlnewpros[slot].text = jianghun.pro1;
			jlnewprons[slot].text = jianghun.GetPro("1");
			jlnewprocss[slot].text = jianghun.GetProCS("1");
			if (jianghun.biangengpos == 1)
			{
				SGManager.ChangeColor(jlnewpros[slot], "SSR");
				SGManager.ChangeColor(jlnewprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jlnewpros[slot], "W");
				SGManager.ChangeColor(jlnewprons[slot], "W");
			}
			jlnewproczs[slot].text = jianghun.GetProcz("1");
			slot++;
		}
		if (jianghun.pro2n > 0)
		{
			jlnewpros[slot].text = jianghun.pro2;
			jlnewprons[slot].text = jianghun.GetPro("2");
			jlnewprocss[slot].text = jianghun.GetProCS("2");
			if (jianghun.biangengpos == 2)
			{
				SGManager.ChangeColor(jlnewpros[slot], "SSR");
				SGManager.ChangeColor(jlnewprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jlnewpros[slot], "W");
				SGManager.ChangeColor(jlnewprons[slot], "W");
			}
			jlnewproczs[slot].text = jianghun.GetProcz("2");
			slot++;
		}
		if (jianghun.pro3n > 0)
		{
			jlnewpros[slot].text = jianghun.pro3;
			jlnewprons[slot].text = jianghun.GetPro("3");
			jlnewprocss[slot].text = jianghun.GetProCS("3");
			if (jianghun.biangengpos == 3)
			{
				SGManager.ChangeColor(jlnewpros[slot], "SSR");
				SGManager.ChangeColor(jlnewprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jlnewpros[slot], "W");
				SGManager.ChangeColor(jlnewprons[slot], "W");
			}
			jlnewproczs[slot].text = jianghun.GetProcz("3");
			slot++;
		}
		if (jianghun.pro4n > 0)
		{
			jlnewpros[slot].text = jianghun.pro4;
			jlnewprons[slot].text = jianghun.GetPro("4");
			jlnewprocss[slot].text = jianghun.GetProCS("4");
			if (jianghun.biangengpos == 4)
			{
				SGManager.ChangeColor(jlnewpros[slot], "SSR");
				SGManager.ChangeColor(jlnewprons[slot], "SSR");
			}
			else
			{
				SGManager.ChangeColor(jlnewpros[slot], "W");
				SGManager.ChangeColor(jlnewprons[slot], "W");
			}
			jlnewproczs[slot].text = jianghun.GetProcz("4");
			slot++;
		}
		for (int i = slot; i < newpros.Count; i++)
		{
			jlnewpros[i].text = string.Empty;
			jlnewprons[i].text = string.Empty;
			jlnewproczs[i].text = string.Empty;
			jlnewprocss[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Fills the current chongzhu column with the rework count and the packed properties, using
	/// GetPro with false as its second argument.
	/// </summary>
	public void InitOldChongzhu(Jianghun jianghun)
	{
		chongzhucishu.text = jianghun.chongzhunum + string.Empty;
		int slot = 0;
		if (jianghun.pro1n > 0)
		{
			oldpros[slot].text = jianghun.pro1;
			oldprons[slot].text = jianghun.GetPro("1", false);
			slot++;
		}
		if (jianghun.pro2n > 0)
		{
			oldpros[slot].text = jianghun.pro2;
			oldprons[slot].text = jianghun.GetPro("2", false);
			slot++;
		}
		if (jianghun.pro3n > 0)
		{
			oldpros[slot].text = jianghun.pro3;
			oldprons[slot].text = jianghun.GetPro("3", false);
			slot++;
		}
		if (jianghun.pro4n > 0)
		{
			oldpros[slot].text = jianghun.pro4;
			oldprons[slot].text = jianghun.GetPro("4", false);
			slot++;
		}
		for (int i = slot; i < oldpros.Count; i++)
		{
			oldpros[i].text = string.Empty;
			oldprons[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Null blanks the preview column; otherwise it packs properties the same way as
	/// InitOldChongzhu.
	/// </summary>
	public void InitNewChongzhu(Jianghun jianghun)
	{
		if (jianghun == null)
		{
			for (int i = 0; i < newpros.Count; i++)
			{
				newpros[i].text = string.Empty;
				newprons[i].text = string.Empty;
			}
			return;
		}
		int slot = 0;
		if (jianghun.pro1n > 0)
		{
			newpros[slot].text = jianghun.pro1;
			newprons[slot].text = jianghun.GetPro("1", false);
			slot++;
		}
		if (jianghun.pro2n > 0)
		{
			newpros[slot].text = jianghun.pro2;
			newprons[slot].text = jianghun.GetPro("2", false);
			slot++;
		}
		if (jianghun.pro3n > 0)
		{
			newpros[slot].text = jianghun.pro3;
			newprons[slot].text = jianghun.GetPro("3", false);
			slot++;
		}
		if (jianghun.pro4n > 0)
		{
			newpros[slot].text = jianghun.pro4;
			newprons[slot].text = jianghun.GetPro("4", false);
			slot++;
		}
		for (int i = slot; i < newpros.Count; i++)
		{
			newpros[i].text = string.Empty;
			newprons[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Shows a tip that Update closes on the next left click.
	/// </summary>
	public void SetTip(string s)
	{
		tipInter.SetActive(true);
		tip.text = s;
	}

	public void ClosePlayerFrame()
	{
		playerFrameInter.SetActive(false);
	}

	public void Listening()
	{
		SGGameManager._instance.SetAction2000("listeningmsg", string.Empty);
	}

	/// <summary>
	/// True when any panel that should block opening another is visible: the lianmeng request panel
	/// (only while the lianmeng view is active) or any of the listed panels. OpenChat,
	/// GetJianghunCelue and BuildJianghuncelue use it as a gate.
	/// </summary>
	public bool IsFriendInterActive()
	{
		if (SGGameManager._instance.lianmeng.activeInHierarchy && LianmengManager._instance.requestinter.activeInHierarchy)
		{
			return true;
		}
		if (SGManager._instance.jianghunyeinter.activeInHierarchy || jianghuncelueInter.activeInHierarchy || pingjiaInter.activeInHierarchy || jinglianInter.activeInHierarchy || chongzhuineter.activeInHierarchy || checkInter.activeInHierarchy || tipInter.activeInHierarchy || friendInter.activeInHierarchy || playerFrameInter.activeInHierarchy || requestInter.activeInHierarchy || chatInter.activeInHierarchy || wujiangrankInter.activeInHierarchy || zhedangInter.activeInHierarchy || mingpianInter.activeInHierarchy || wujianginfoInter.activeInHierarchy || mapliuyanInter.activeInHierarchy)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks run in order: level of at least 10, non-empty text, fewer than 40 characters (so at
	/// most 39), then the channel's own rule. The server gets the text through MsgStrReplace, while
	/// the local echo queued on newmessage keeps the raw text and reaches the history through
	/// NewMessageHand on a later frame.
	/// </summary>
	public void SendChatMsg()
	{
		if (SGManager._instance.userziyuan.lv < 10)
		{
			AllSTipManager._intance.Add("10级以下不能在世界喊话");
			return;
		}
		if (chatinput.value != string.Empty)
		{
			if (chatinput.value.Length < 40)
			{
				if (currentChatType == "toteam")
				{
					// Team chat needs a current team and shares the 1-second spacing with lianmeng
					// and friend messages.
					if (SGManager._instance.currenTeam == null)
					{
						AllSTipManager._intance.Add("未加入队伍");
						return;
					}
					if ((DateTime.Now - lasttoFTsend).TotalSeconds < 1.0)
					{
						AllSTipManager._intance.Add("发言间隔时间不能少于1秒");
						return;
					}
					lasttoFTsend = DateTime.Now;
					SGGameManager._instance.SetAction2000("sendmessagetoteam", SGManager.MsgStrReplace(chatinput.value));
					newmessage.Enqueue(new Message(SGManager._instance.id, SGManager._instance.GetWujiangByWjId("45").name, string.Empty, string.Empty, chatinput.value, "toteam", SGManager._instance.userziyuan.lv));
				}
				else if (currentChatType == "tolianmeng")
				{
					if ((DateTime.Now - lasttoFTsend).TotalSeconds < 1.0)
					{
						AllSTipManager._intance.Add("发言间隔时间不能少于1秒");
						return;
					}
					lasttoFTsend = DateTime.Now;
					SGGameManager._instance.SetAction2000("sendmessagetolianmeng", SGManager.MsgStrReplace(chatinput.value));
					newmessage.Enqueue(new Message(SGManager._instance.id, SGManager._instance.GetWujiangByWjId("45").name, string.Empty, string.Empty, chatinput.value, "tolianmeng", SGManager._instance.userziyuan.lv));
				}
				else if (currentChatType == "toworld")
				{
					// World chat has its own 20-second spacing; a message sent 15 seconds after
					// the last one is refused and the text stays in the input.
					if ((DateTime.Now - lasttoWorldsend).TotalSeconds < 20.0)
					{
						AllSTipManager._intance.Add("世界发言间隔时间不能少于20秒");
						return;
					}
					lasttoWorldsend = DateTime.Now;
					SGGameManager._instance.SetAction2000("sendmessagetoworld", SGManager.MsgStrReplace(chatinput.value));
					newmessage.Enqueue(new Message(SGManager._instance.id, SGManager._instance.GetWujiangByWjId("45").name, string.Empty, string.Empty, chatinput.value, "toworld", SGManager._instance.userziyuan.lv));
				}
			}
			else
			{
				AllSTipManager._intance.Add("不能超过40个字符");
			}
			// Reached after the length check whatever the channel, so too-long text is discarded,
			// and so is text typed while on the system channel, where nothing is sent. Rate-limit
			// and no-team refusals return earlier and keep the text.
			chatinput.value = string.Empty;
		}
		else
		{
			AllSTipManager._intance.Add("不能为空");
		}
	}

	/// <summary>
	/// Shows the stored channel, or picks a default when none has been chosen yet.
	/// </summary>
	public void UpdateShowChat()
	{
		if (currentChatType == string.Empty)
		{
			if (SGManager._instance.currenTeam != null)
			{
				UpdateShowChatByType("toteam");
			}
			else
			{
				UpdateShowChatByType("toworld");
			}
		}
		else
		{
			UpdateShowChatByType(currentChatType);
		}
	}

	public void OnClickWorldChat()
	{
		currentChatType = "toworld";
		UpdateShowChat();
	}

	public void OnClickTeamChat()
	{
		currentChatType = "toteam";
		UpdateShowChat();
	}

	public void OnClickSystemChat()
	{
		currentChatType = "fromsystem";
		UpdateShowChat();
	}

	public void OnClickLianmenghat()
	{
		currentChatType = "tolianmeng";
		UpdateShowChat();
	}

	public void HiddenChat()
	{
		chatInter.SetActive(false);
	}

	public void OpenChat()
	{
		if (!IsFriendInterActive())
		{
			chatInter.SetActive(true);
			UpdateShowChat();
		}
	}

	/// <summary>
	/// Sets the channel label, hides the send controls on the system channel and reloads the grid
	/// from the shared message history filtered by type.
	/// </summary>
	public void UpdateShowChatByType(string tp)
	{
		currentChatType = tp;
		if (tp == "toteam")
		{
			currentTypeL.text = "队伍";
		}
		else if (tp == "toworld")
		{
			currentTypeL.text = "世界";
		}
		else if (tp == "fromsystem")
		{
			currentTypeL.text = "系统";
		}
		else if (tp == "tolianmeng")
		{
			currentTypeL.text = "联盟";
		}
		if (currentChatType == "fromsystem")
		{
			sendG.SetActive(false);
		}
		else
		{
			sendG.SetActive(true);
		}
		SGManager._instance.JiazaiMsgStart(chatGrid, SGManager._instance.userfriends.messages, tp, string.Empty);
	}

	/// <summary>
	/// Handles one message per call. Chat-like types are stored in the history and may also raise a
	/// ticker or tip; presence and friendship types update the friend records; team invites go to
	/// invitequeue. Any other type is dropped.
	/// </summary>
	public void NewMessageHand()
	{
		if (newmessage.Count <= 0)
		{
			return;
		}
		Message message = newmessage.Dequeue();
		// Releases unused queue capacity after each dequeue.
		newmessage.TrimExcess();
		Debug.Log(message.messageType + "--" + message.fromUserName);
		if (message.messageType == "teaminvite")
		{
			invitequeue.Enqueue(message);
		}
		else if (message.messageType == "tofriend" || message.messageType == "tolianmeng" || message.messageType == "toteam" || message.messageType == "toworld" || message.messageType == "addfriend" || message.messageType == "fromsystem")
		{
			SGManager._instance.userfriends.AddMessage(message);
			if (message.messageType == "fromsystem")
			{
				AllSTipManager._intance.AddSys(message.content, "red");
			}
			// A friend message only refreshes the new-message marker while the main game view is
			// active.
			if (message.messageType == "tofriend" && SGManager._instance.sggame.activeInHierarchy)
			{
				SGGameManager._instance.CheckFriendNewTip();
			}
			// A team message goes to whichever team sub-panel is visible in the main view; outside
			// the main view it goes to the battle dialog, but only while in a team and in battle.
			if (message.messageType == "toteam")
			{
				if (SGManager._instance.sggame.activeInHierarchy)
				{
					if (SGGameManager._instance.team.activeInHierarchy)
					{
						if (TeamManager._instance.teamInter.activeInHierarchy)
						{
							TeamManager._instance.ShowDiaTeamInter(message);
						}
						else if (TeamManager._instance.choosewj.activeInHierarchy)
						{
							TeamManager._instance.ShowDiaChooseWj(message);
						}
						else if (TeamManager._instance.xielichoosewj.activeInHierarchy)
						{
							TeamManager._instance.ShowDiaXieliChooseWj(message);
						}
					}
				}
				else if (SGManager._instance.currenTeam != null && SGManager._instance.zhandou.activeInHierarchy)
				{
					ZhandouManager._instance.ShowDia(message);
				}
			}
			// tofriend, addfriend and fromsystem messages stop here once they are stored.
			if (!(message.messageType == "toteam") && !(message.messageType == "toworld") && !(message.messageType == "tolianmeng"))
			{
				return;
			}
			if (message.messageType == "toworld")
			{
				// World and lianmeng lines reach the ticker only when the ticker list is empty, so
				// busy chat does not pile up in it.
				if (AllSTipManager._intance.syslists.Count == 0)
				{
					AllSTipManager._intance.AddSys(message.fromUserName + ":" + message.content, "w");
				}
			}
			else if (message.messageType == "tolianmeng" && AllSTipManager._intance.syslists.Count == 0)
			{
				AllSTipManager._intance.AddSys(message.fromUserName + ":" + message.content, "yellow");
			}
			// Redraws the chat grid only if it is open on the same channel as this message.
			if (_instance.chatInter.activeInHierarchy && _instance.currentChatType == message.messageType)
			{
				_instance.UpdateShowChatByType(message.messageType);
			}
		}
		else if (message.messageType == "friendlogin")
		{
			Friend friend = SGManager._instance.userfriends.GetFriendByUid(message.fromUserId);
			if (friend != null)
			{
				AllSTipManager._intance.Add("您的好友" + friend.friendName + "上线了");
				friend.lastLoginTime = DateTime.Now;
			}
		}
		else if (message.messageType == "frienddiconnected")
		{
			Friend friend = SGManager._instance.userfriends.GetFriendByUid(message.fromUserId);
			if (friend != null)
			{
				friend.lastDisconnectedTime = DateTime.Now;
			}
		}
		else if (message.messageType == "agreeaddfriend")
		{
			// Builds the new friend record from the message itself.
			SGManager._instance.userfriends.friends.Add(new Friend(message));
		}
		else if (message.messageType == "removefriend")
		{
			SGManager._instance.userfriends.RemoveFriend(message.fromUserId);
		}
	}

	/// <summary>
	/// Sends the invite's sender id and content joined by a comma, then hides the invite; clearing
	/// isShowInvite lets Update show the next queued invite.
	/// </summary>
	public void AgreeInvite()
	{
		if (currentmsg.content[0] == 'j')
		{
			SGGameManager._instance.SetAction2000("agreezhandouinvite", currentmsg.fromUserId + "," + currentmsg.content);
		}
		else
		{
			SGGameManager._instance.SetAction2000("agreezhandouinvite", currentmsg.fromUserId + "," + currentmsg.content);
		}
		isShowInvite = false;
		inviteInter.SetActive(false);
	}

	/// <summary>
	/// Declining only hides the invite and sends nothing.
	/// </summary>
	public void DisAgreeInvite()
	{
		isShowInvite = false;
		inviteInter.SetActive(false);
	}

	/// <summary>
	/// Restarting the timer gives each invite its full 10 seconds.
	/// </summary>
	public void ShowInvite()
	{
		if (invitequeue.Count <= 0)
		{
			return;
		}
		Message message = invitequeue.Dequeue();
		invitequeue.TrimExcess();
		currentmsg = message;
		isShowInvite = true;
		inviteShowTimer = 0f;
		inviteInter.SetActive(true);
		inviteFromName.text = message.fromUserName + " Lv." + message.lv;
		inviteContent.text = GetZhongwenByZhandouType(message.content);
	}

	/// <summary>
	/// Turns invite content into display text. Content starting with 'j' has the form "&lt;place
	/// code&gt;|&lt;floor number&gt;": jh1 to jh4 and jx1 to jx4 map to place names, 1 to 12 to
	/// floor names, and an unknown code or floor adds nothing. Example: "jx2|5" gives the jx2 place
	/// name followed by the fifth-floor name. Three exact "xl0|n" strings have fixed names;
	/// anything else is returned unchanged.
	/// </summary>
	public string GetZhongwenByZhandouType(string zt)
	{
		string zhongwen = string.Empty;
		if (zt[0] == 'j')
		{
			string[] parts = zt.Split('|');
			string place = string.Empty;
			string floor = string.Empty;
			if (parts[0] == "jh1")
			{
				place = "火神殿";
			}
			else if (parts[0] == "jh2")
			{
				place = "娲皇宫";
			}
			else if (parts[0] == "jh3")
			{
				place = "蚩尤城";
			}
			else if (parts[0] == "jh4")
			{
				place = "盘古庙";
			}
			else if (parts[0] == "jx1")
			{
				place = "青龙祠";
			}
			else if (parts[0] == "jx2")
			{
				place = "白虎祠";
			}
			else if (parts[0] == "jx3")
			{
				place = "朱雀祠";
			}
			else if (parts[0] == "jx4")
			{
				place = "玄武祠";
			}
			if (parts[1] == "1")
			{
				floor = "第一层";
			}
			else if (parts[1] == "2")
			{
				floor = "第二层";
			}
			else if (parts[1] == "3")
			{
				floor = "第三层";
			}
			else if (parts[1] == "4")
			{
				floor = "第四层";
			}
			else if (parts[1] == "5")
			{
				floor = "第五层";
			}
			else if (parts[1] == "6")
			{
				floor = "第六层";
			}
			else if (parts[1] == "7")
			{
				floor = "第七层";
			}
			else if (parts[1] == "8")
			{
				floor = "第八层";
			}
			else if (parts[1] == "9")
			{
				floor = "第九层";
			}
			else if (parts[1] == "10")
			{
				floor = "第十层";
			}
			else if (parts[1] == "11")
			{
				floor = "第十一层";
			}
			else if (parts[1] == "12")
			{
				floor = "第十二层";
			}
			zhongwen = place + string.Empty + floor;
		}
		else if (zt == "xl0|1")
		{
			zhongwen = "协力初级";
		}
		else if (zt == "xl0|2")
		{
			zhongwen = "协力中级";
		}
		else if (zt == "xl0|3")
		{
			zhongwen = "协力高级";
		}
		else
		{
			zhongwen = zt;
		}
		return zhongwen;
	}

	/// <summary>
	/// Switches the friend panel to its add view and fetches recommendations; the request list is
	/// built from stored messages.
	/// </summary>
	public void InitAddInter()
	{
		chat.SetActive(false);
		add.SetActive(true);
		searchresultl.text = string.Empty;
		tuijianorsearchfriend.text = "推荐好友";
		shuaxintuijian.SetActive(true);
		ShuaxinTuijianList();
		Updaterequestlist();
	}

	public void ShuaxinTuijianList()
	{
		SGGameManager._instance.SetAction2000("shuaxintuijianfriend", string.Empty);
	}

	/// <summary>
	/// A null list only empties the grid, which SearchCallback relies on when nothing is found.
	/// </summary>
	public void UpdateShowTuijianOrSearchList(List<Friend> list)
	{
		Debug.Log("1");
		for (int i = tuijianorsearchGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(tuijianorsearchGrid.transform.GetChild(i).gameObject);
		}
		if (list == null)
		{
			return;
		}
		Debug.Log("2");
		foreach (Friend item in list)
		{
			Debug.Log(item.friendId);
			GameObject row = NGUITools.AddChild(tuijianorsearchGrid, tuijianorsearchPref);
			row.GetComponent<TuijianOrSearchFirenPref>().UpdateShow(item);
		}
		Debug.Log("3");
		tuijianorsearchGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// The input is sanitised with MsgStrReplace before sending and cleared at once.
	/// </summary>
	public void Search()
	{
		SGGameManager._instance.SetAction2000("searchfriend", SGManager.MsgStrReplace(input.value));
		input.value = string.Empty;
	}

	public void SearchCallback(List<Friend> list)
	{
		tuijianorsearchfriend.text = "搜索结果";
		shuaxintuijian.SetActive(false);
		UpdateShowTuijianOrSearchList(list);
		if (list == null)
		{
			searchresultl.text = "没有找到符合的玩家";
		}
		else
		{
			searchresultl.text = string.Empty;
		}
	}

	/// <summary>
	/// Opens the chat view of the friend panel on the list tab that matches currentFriend's type;
	/// any type other than friend or black lands on the zuijin tab.
	/// </summary>
	public void Init()
	{
		chat.SetActive(true);
		add.SetActive(false);
		if (currentFriend == null)
		{
			OnClickFriendList();
		}
		else
		{
			string type = SGManager._instance.userfriends.FriendType(currentFriend.friendId);
			if (type == "friend")
			{
				OnClickFriendList();
			}
			else if (type == "black")
			{
				OnClickBlackList();
			}
			else if (type == "zuijin")
			{
				OnClickzuijinList();
			}
			else
			{
				OnClickzuijinList();
			}
		}
		// Every stored message whose sender is neither a friend nor already in zuijinlist adds
		// that sender, whatever the message type. The list tab was drawn above, so these entries
		// appear only on the next refresh of that tab.
		foreach (Message message in SGManager._instance.userfriends.messages)
		{
			if (!SGManager._instance.userfriends.IsFriend(message.fromUserId) && !SGManager._instance.userfriends.IsZuijin(message.fromUserId))
			{
				SGManager._instance.userfriends.zuijinlist.Add(new Friend(message));
			}
		}
		// With no current friend, the send button is hidden and the pane loads with "0" as the
		// friend id filter.
		if (currentFriend == null)
		{
			chatFriendName.text = string.Empty;
			tofriendSengBtn.SetActive(false);
			UpdateShowChatMsg(currentFriend, true);
		}
		else
		{
			UpdateShowChatMsg(currentFriend);
		}
	}

	/// <summary>
	/// isnull true loads the private history filtered by "0" without setting currentFriend;
	/// otherwise f becomes currentFriend and its messages are shown.
	/// </summary>
	public void UpdateShowChatMsg(Friend f, bool isnull = false)
	{
		if (!isnull)
		{
			tofriendSengBtn.SetActive(true);
			currentFriend = f;
			chatFriendName.text = currentFriend.friendName + " Lv." + currentFriend.lv;
			SGManager._instance.JiazaiMsgStart(chatlistGrid, SGManager._instance.userfriends.messages, "tofriend", f.friendId);
		}
		else
		{
			SGManager._instance.JiazaiMsgStart(chatlistGrid, SGManager._instance.userfriends.messages, "tofriend", "0");
		}
	}

	/// <summary>
	/// The count is shown against a fixed 60; the black list label uses the same cap.
	/// </summary>
	public void OnClickFriendList()
	{
		friendListType.text = "好友(" + SGManager._instance.userfriends.friends.Count + "/60)";
		UpdateShowFriendList();
	}

	public void OnClickBlackList()
	{
		friendListType.text = "黑名单(" + SGManager._instance.userfriends.blacklist.Count + "/60)";
		UpdateShowBlackList();
	}

	public void OnClickzuijinList()
	{
		friendListType.text = "最近";
		UpdateShowzuijinlist();
	}

	/// <summary>
	/// SortFriends runs before drawing, so rows follow its order; the black list is drawn unsorted,
	/// the zuijin list after SortZuijin.
	/// </summary>
	public void UpdateShowFriendList()
	{
		for (int i = friendlistGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(friendlistGrid.transform.GetChild(i).gameObject);
		}
		SGManager._instance.userfriends.SortFriends();
		foreach (Friend friend in SGManager._instance.userfriends.friends)
		{
			GameObject row = NGUITools.AddChild(friendlistGrid, friendlistPref);
			row.GetComponent<FriendlistPref>().UpdateShow(friend, isfriend: true);
		}
		friendlistGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void UpdateShowBlackList()
	{
		for (int i = friendlistGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(friendlistGrid.transform.GetChild(i).gameObject);
		}
		foreach (Friend blacklist in SGManager._instance.userfriends.blacklist)
		{
			GameObject row = NGUITools.AddChild(friendlistGrid, friendlistPref);
			row.GetComponent<FriendlistPref>().UpdateShow(blacklist, isfriend: false);
		}
		friendlistGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void UpdateShowzuijinlist()
	{
		for (int i = friendlistGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(friendlistGrid.transform.GetChild(i).gameObject);
		}
		SGManager._instance.userfriends.SortZuijin();
		foreach (Friend zuijin in SGManager._instance.userfriends.zuijinlist)
		{
			GameObject row = NGUITools.AddChild(friendlistGrid, friendlistPref);
			row.GetComponent<FriendlistPref>().UpdateShow(zuijin, isfriend: false);
		}
		friendlistGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// One row for each stored addfriend message.
	/// </summary>
	public void Updaterequestlist()
	{
		for (int i = requestGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(requestGrid.transform.GetChild(i).gameObject);
		}
		foreach (Message message in SGManager._instance.userfriends.messages)
		{
			if (message.messageType == "addfriend")
			{
				GameObject row = NGUITools.AddChild(requestGrid, requestPref);
				row.GetComponent<FriendRequest>().UpdateShow(message);
			}
		}
		requestGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void RequestCancel()
	{
		requestInter.SetActive(false);
	}

	/// <summary>
	/// Payload is "friendId,text". With an empty input the greeting placed in defaultText by
	/// OnClickAddFriend is sent instead, and only typed text is cleared.
	/// </summary>
	public void RequestYes()
	{
		if (requestcontent.value == string.Empty)
		{
			SGGameManager._instance.SetAction2000("addfriend", clickFriend.friendId + "," + SGManager.MsgStrReplace(requestcontent.defaultText));
		}
		else
		{
			SGGameManager._instance.SetAction2000("addfriend", clickFriend.friendId + "," + SGManager.MsgStrReplace(requestcontent.value));
			requestcontent.value = string.Empty;
		}
		requestInter.SetActive(false);
	}

	/// <summary>
	/// The timestamp is updated before the content checks, so even an empty or too-long attempt
	/// restarts the 1-second wait. The echo goes straight into the message history and is redrawn
	/// at once instead of going through newmessage. It needs currentFriend, whose send button Init
	/// hides when there is none.
	/// </summary>
	public void SendmessageToFriend()
	{
		if ((DateTime.Now - lasttoFTsend).TotalSeconds < 1.0)
		{
			AllSTipManager._intance.Add("发言间隔时间不能少于1秒");
			return;
		}
		lasttoFTsend = DateTime.Now;
		if (sendInput.value != string.Empty)
		{
			if (sendInput.value.Length < 40)
			{
				SGGameManager._instance.SetAction2000("sendmessagetofriend", currentFriend.friendId + "," + SGManager.MsgStrReplace(sendInput.value));
				SGManager._instance.userfriends.messages.Add(new Message(SGManager._instance.id, SGManager._instance.GetWujiangByWjId("45").name, currentFriend.friendId, currentFriend.friendName, sendInput.value, "tofriend", SGManager._instance.userziyuan.lv));
				UpdateShowChatMsg(currentFriend);
			}
			else
			{
				AllSTipManager._intance.Add("不能超过40个字符");
			}
			sendInput.value = string.Empty;
		}
		else
		{
			AllSTipManager._intance.Add("不能为空");
		}
	}

	/// <summary>
	/// Clicks on the player's own entry are ignored.
	/// </summary>
	public void OpenPlayerFrame(Friend f)
	{
		if (!(f.friendId == SGManager._instance.id))
		{
			clickFriend = f;
			playerFrameInter.SetActive(true);
			UpdatePlayerFrame();
		}
	}

	/// <summary>
	/// The button captions set here also act as state: OnClickPfBtn1 to 3 choose their action by
	/// comparing these exact texts, so changing a caption changes what the button does.
	/// </summary>
	public void UpdatePlayerFrame()
	{
		if (clickFriend != null)
		{
			pfName.text = clickFriend.friendName;
			string type = SGManager._instance.userfriends.FriendType(clickFriend.friendId);
			if (type == "friend")
			{
				pfBtn1.SetActive(true);
				pfBtn2.SetActive(true);
				pfBtn3.SetActive(false);
				btn1l.text = "发送消息";
				btn2l.text = "删除好友";
			}
			else if (type == "black")
			{
				pfBtn1.SetActive(true);
				pfBtn2.SetActive(false);
				pfBtn3.SetActive(false);
				btn1l.text = "解除屏蔽";
			}
			else
			{
				pfBtn1.SetActive(true);
				pfBtn2.SetActive(true);
				pfBtn3.SetActive(true);
				btn1l.text = "发送消息";
				btn2l.text = "加为好友";
				btn3l.text = "屏蔽消息";
			}
		}
	}

	public void OnClickChakanmingpian()
	{
		playerFrameInter.SetActive(false);
		GetMingpian();
	}

	public void OnClickPfBtn1()
	{
		if (btn1l.text == "发送消息")
		{
			OnClickSendSmg();
		}
		else if (btn1l.text == "解除屏蔽")
		{
			OnCilckBackBlack();
		}
	}

	public void OnClickPfBtn2()
	{
		if (btn2l.text == "加为好友")
		{
			OnClickAddFriend();
		}
		else if (btn2l.text == "删除好友")
		{
			OnCilckRemoveFriend();
		}
	}

	public void OnClickPfBtn3()
	{
		if (btn3l.text == "屏蔽消息")
		{
			OnCilckToBlack();
		}
	}

	/// <summary>
	/// A stranger (empty type) is added to zuijinlist before Init; either way Init lands on the
	/// zuijin tab for a non-friend, and it shows this player's chat because currentFriend is set
	/// first.
	/// </summary>
	public void OnClickSendSmg()
	{
		playerFrameInter.SetActive(false);
		if (clickFriend != null)
		{
			string type = SGManager._instance.userfriends.FriendType(clickFriend.friendId);
			if (!friendInter.activeInHierarchy)
			{
				friendInter.SetActive(true);
			}
			chat.SetActive(true);
			add.SetActive(false);
			currentFriend = clickFriend;
			if (type == string.Empty)
			{
				SGManager._instance.userfriends.zuijinlist.Add(clickFriend);
			}
			Init();
		}
	}

	public void OnClickAddFriend()
	{
		playerFrameInter.SetActive(false);
		requestInter.SetActive(true);
		requestcontent.defaultText = "你好，我是" + SGManager._instance.GetWujiangByWjId("45").name;
	}

	public void OnCilckToBlack()
	{
		playerFrameInter.SetActive(false);
		SGGameManager._instance.SetAction2000("addblacklist", clickFriend.friendId);
	}

	public void OnCilckBackBlack()
	{
		playerFrameInter.SetActive(false);
		SGGameManager._instance.SetAction2000("removeblacklist", clickFriend.friendId);
	}

	public void OnCilckRemoveFriend()
	{
		playerFrameInter.SetActive(false);
		SGGameManager._instance.SetAction2000("removefriend", clickFriend.friendId);
	}

	public void OpenFriend()
	{
		friendInter.SetActive(true);
		Init();
	}

	/// <summary>
	/// Closes the friend panels and refreshes the new-message marker when the main game view is
	/// active.
	/// </summary>
	public void Fanhui()
	{
		friendInter.SetActive(false);
		requestInter.SetActive(false);
		playerFrameInter.SetActive(false);
		if (SGManager._instance.sggame.activeInHierarchy)
		{
			SGGameManager._instance.CheckFriendNewTip();
		}
	}

	/// <summary>
	/// Moves the highlight sprite to t's world position.
	/// </summary>
	public void OpenXiaoquanInter(Transform t)
	{
		xiaoquanInter.SetActive(true);
		xiaoquansprite.transform.position = t.position;
	}

	public void GetMingpian()
	{
		SGGameManager._instance.SetAction2000("getmingpian", clickFriend.friendId);
	}

	/// <summary>
	/// info is comma-separated: name, level, then three values shown as they are. One card slot is
	/// filled per wujiang and the rest hidden; with three wujiang, slots 0 to 2 show and 3 to 4
	/// hide.
	/// </summary>
	public void InitMingpian(string info, List<Wujiang> wjs)
	{
		string[] fields = info.Split(',');
		mpname.text = fields[0] + "Lv." + fields[1];
		mpjjcpoint.text = fields[2];
		mpzdpoint.text = fields[3];
		mp5power.text = fields[4];
		for (int i = 0; i < wjs.Count; i++)
		{
			mpwjs[i].gameObject.SetActive(true);
			mpwjs[i].Init(wjs[i]);
		}
		if (wjs.Count < 5)
		{
			for (int j = wjs.Count; j < 5; j++)
			{
				mpwjs[j].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The card stays open while the wujiang info panel is open over it, so that panel must be
	/// closed first.
	/// </summary>
	public void CloseMingpian()
	{
		if (!wujianginfoInter.activeInHierarchy)
		{
			mingpianInter.SetActive(false);
		}
	}

	public void CloseWujiangInfo()
	{
		wujianginfoInter.SetActive(false);
	}

	public void MapliuyanFanhui()
	{
		mapliuyanInter.SetActive(false);
	}

	/// <summary>
	/// liuyanType, set by the Get method that opened the board, picks the target: map sends the
	/// chapter id, zhanyi sends an id built from 2000 and piannow, and any other value posts to the
	/// selected wujiang. Text must be 10 to 120 characters inclusive. Any non-empty attempt clears
	/// the input, even when refused for length.
	/// </summary>
	public void SendMapliuyan()
	{
		if (liuyanType == "map")
		{
			if (mapliuyanInput.value != string.Empty)
			{
				if (mapliuyanInput.value.Length <= 120)
				{
					if (mapliuyanInput.value.Length >= 10)
					{
						SGGameManager._instance.SetAction2000("mapliuyan", SGManager._instance.currentMap.zhangjieId + "," + SGManager.MsgStrReplace(mapliuyanInput.value));
					}
					else
					{
						AllSTipManager._intance.Add("不能少于10个字");
					}
				}
				else
				{
					AllSTipManager._intance.Add("不能超过120个字");
				}
				mapliuyanInput.value = string.Empty;
			}
			else
			{
				AllSTipManager._intance.Add("不能为空");
			}
		}
		else if (liuyanType == "zhanyi")
		{
			if (mapliuyanInput.value != string.Empty)
			{
				if (mapliuyanInput.value.Length <= 120)
				{
					if (mapliuyanInput.value.Length >= 10)
					{
						SGGameManager._instance.SetAction2000("mapliuyan", 2000 + SGManager._instance.piannow + "," + SGManager.MsgStrReplace(mapliuyanInput.value));
					}
					else
					{
						AllSTipManager._intance.Add("不能少于10个字");
					}
				}
				else
				{
					AllSTipManager._intance.Add("不能超过120个字");
				}
				mapliuyanInput.value = string.Empty;
			}
			else
			{
				AllSTipManager._intance.Add("不能为空");
			}
		}
		else if (mapliuyanInput.value != string.Empty)
		{
			if (mapliuyanInput.value.Length <= 120)
			{
				if (mapliuyanInput.value.Length >= 10)
				{
					SGGameManager._instance.SetAction2000("wujiangliuyan", MyWujiangsManager._instance.selectedWJ.wujiangid + "," + SGManager.MsgStrReplace(mapliuyanInput.value));
				}
				else
				{
					AllSTipManager._intance.Add("不能少于10个字");
				}
			}
			else
			{
				AllSTipManager._intance.Add("不能超过120个字");
			}
			mapliuyanInput.value = string.Empty;
		}
		else
		{
			AllSTipManager._intance.Add("不能为空");
		}
	}

	/// <summary>
	/// A wujiang with an empty zhenying cannot be commented on; liuyanType is set only after the
	/// request goes out.
	/// </summary>
	public void GetWujiangliuyan()
	{
		if (MyWujiangsManager._instance.selectedWJ.zhenying == string.Empty)
		{
			AllSTipManager._intance.Add("此武将无法评价");
			return;
		}
		SGGameManager._instance.SetAction2000("getwujiangliuyan", MyWujiangsManager._instance.selectedWJ.wujiangid + string.Empty);
		liuyanType = "wujiang";
	}

	/// <summary>
	/// Campaign (zhanyi) boards take priority, from either the main view or a zhanyi battle. For
	/// maps, a non-empty ZhandouMapManager status returns silently, and chapters above 200 show a
	/// tip instead.
	/// </summary>
	public void GetMapliuyan()
	{
		if (SGManager._instance.sggame.activeInHierarchy && SGGameManager._instance.zhanyi.activeInHierarchy)
		{
			SGGameManager._instance.SetAction2000("getmapliuyanzhanyi", SGManager._instance.piannow + string.Empty);
			liuyanType = "zhanyi";
		}
		else if (SGManager._instance.zhandoutype == "zhanyi")
		{
			SGGameManager._instance.SetAction2000("getmapliuyanzhanyi", SGManager._instance.piannow + string.Empty);
			liuyanType = "zhanyi";
		}
		else
		{
			if (ZhandouMapManager._instance.status != string.Empty)
			{
				return;
			}
			if (SGManager._instance.currentMap.zhangjieId > 200)
			{
				AllSTipManager._intance.Add("此关卡没有评论");
				return;
			}
			SGGameManager._instance.SetAction2000("getmapliuyan", SGManager._instance.currentMap.zhangjieId + string.Empty);
			liuyanType = "map";
		}
	}

	/// <summary>
	/// The rank button only shows for wujiang boards. The exchange sort reorders msgs in place with
	/// most agreenum first and, on equal agreenum, later sendTime first.
	/// </summary>
	public void InitMapliuyan(List<Message> msgs)
	{
		_instance.mapliuyanInter.SetActive(true);
		if (liuyanType == "map" || liuyanType == "zhanyi")
		{
			wujiangrankbtn.SetActive(false);
		}
		else
		{
			wujiangrankbtn.SetActive(true);
		}
		for (int i = 0; i < msgs.Count; i++)
		{
			for (int j = 0; j < i; j++)
			{
				if (msgs[j].agreenum < msgs[i].agreenum)
				{
					Message tmp = msgs[i];
					msgs[i] = msgs[j];
					msgs[j] = tmp;
				}
				else if (msgs[j].agreenum == msgs[i].agreenum && msgs[j].sendTime < msgs[i].sendTime)
				{
					Message tmp = msgs[i];
					msgs[i] = msgs[j];
					msgs[j] = tmp;
				}
			}
		}
		for (int i = mapliuyanGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(mapliuyanGrid.transform.GetChild(i).gameObject);
		}
		foreach (Message item in msgs)
		{
			GameObject row = NGUITools.AddChild(mapliuyanGrid, mapliuyanPref);
			row.GetComponent<MapliuyanPref>().UpdateShow(item);
		}
		mapliuyanGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// The first pipe-separated record is the player's own entry and the rest are the list. If the
	/// player is already in the list, that copy is removed; the own entry is then placed before the
	/// first entry with lower power and every rank is renumbered from 1.
	/// </summary>
	public void InitWujiangrank(string info)
	{
		_instance.wujiangrankInter.SetActive(true);
		currentwujiangRank.text = MyWujiangsManager._instance.selectedWJ.name;
		string[] records = info.Split('|');
		List<Paihang> list = new List<Paihang>();
		Paihang paihang = new Paihang(records[0]);
		for (int i = 1; i < records.Length; i++)
		{
			Paihang entry = new Paihang(records[i]);
			list.Add(entry);
		}
		bool listed = false;
		foreach (Paihang entry in list)
		{
			if (listed)
			{
				entry.rank--;
			}
			if (entry.id == paihang.id)
			{
				listed = true;
			}
		}
		if (listed)
		{
			for (int j = 0; j < list.Count; j++)
			{
				if (list[j].id == paihang.id)
				{
					list.Remove(list[j]);
				}
			}
		}
		// Example: list powers 900, 700, 500 and own power 800 give ranks 1 to 4 with the player
		// at 2. Own power 400, or equal to the lowest, never triggers an insert, and the player is
		// shown as "999+".
		bool inserted = false;
		for (int k = 0; k < list.Count; k++)
		{
			if (paihang.power > list[k].power)
			{
				list.Insert(k, paihang);
				inserted = true;
				break;
			}
		}
		for (int l = 0; l < list.Count; l++)
		{
			list[l].rank = l + 1;
		}
		if (!inserted)
		{
			paihang.rank = 999;
		}
		for (int i = wujiangrankGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(wujiangrankGrid.transform.GetChild(i).gameObject);
		}
		// Draws at most the first 100 entries.
		for (int m = 0; m < 100; m++)
		{
			if (m >= list.Count)
			{
				break;
			}
			GameObject row = NGUITools.AddChild(wujiangrankGrid, wujiangrankPref);
			row.GetComponent<WujiangrankPref>().UpdateShow(list[m]);
		}
		wujiangrankGrid.GetComponent<UIGrid>().repositionNow = true;
		mywujiangrankname.text = paihang.name + string.Empty;
		if (paihang.rank == 999)
		{
			mywujiangrank.text = "999+";
		}
		else
		{
			mywujiangrank.text = paihang.rank + string.Empty;
		}
		mywujiangrankpower.text = paihang.power + string.Empty;
	}

	public void CloseWjrank()
	{
		wujiangrankInter.SetActive(false);
	}

	/// <summary>
	/// Needs level 10. Inside a 60-second window each query uses one of 10 spare tries and the next
	/// one is refused; the first query after the window ends starts a new window with a full budget
	/// and uses none of it. The window starts when the component is created, so the first minute
	/// allows 10 queries.
	/// </summary>
	public void GetWujiangrank()
	{
		if (SGManager._instance.userziyuan.lv < 10)
		{
			AllSTipManager._intance.Add("10级以下不能查询排行榜");
			return;
		}
		if ((DateTime.Now - lastgetpaihang).TotalSeconds < 60.0)
		{
			if (shengyupaihangtimes > 0)
			{
				shengyupaihangtimes--;
			}
			else
			{
				AllSTipManager._intance.Add("排行榜查询过于频繁");
				return;
			}
		}
		else
		{
			lastgetpaihang = DateTime.Now;
			shengyupaihangtimes = 10;
		}
		SGGameManager._instance.SetAction2000("getwujiangrank", MyWujiangsManager._instance.selectedWJ.wujiangid + string.Empty);
	}

	/// <summary>
	/// Closes the prompt, reports the choice and opens the store rating.
	/// </summary>
	public void GoPingjia()
	{
		CancelPingjia();
		SGGameManager._instance.SetAction2000("gopingjia", string.Empty);
		AppStore.Pingjia();
	}

	public void Jiaqun(string url)
	{
		AppStore.Jiaqun(url);
	}

	public void CancelPingjia()
	{
		pingjiaInter.SetActive(false);
	}

	public void OpenPingjia()
	{
		pingjiaInter.SetActive(true);
	}

	public void yaoqingqiecuo()
	{
		playerFrameInter.SetActive(false);
		SGGameManager._instance.SetAction2000("yaoqingqiecuo", clickFriend.friendId);
	}

	/// <summary>
	/// The main game view is hidden while this panel is open; ClosePvpJhtzInter and CloseJHTZInter
	/// both restore it.
	/// </summary>
	public void OpenPvpJhtzInter()
	{
		SGManager._instance.sggame.SetActive(false);
		pvpjianghuntiaozhengInter.SetActive(true);
		UpdatePvpJHTZwj();
	}

	public void ClosePvpJhtzInter()
	{
		SGManager._instance.sggame.SetActive(true);
		pvpjianghuntiaozhengInter.SetActive(false);
	}

	public void PvpTzChooseWj(Wujiang wj)
	{
		OpenPvpJhTzInter();
		UpdateShowCurrentTzWj(wj);
	}

	/// <summary>
	/// Lists only wujiang with a non-empty zhenying, the same test GetWujiangliuyan uses.
	/// </summary>
	public void UpdatePvpJHTZwj()
	{
		for (int i = pvpjhtzwjGrid.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(pvpjhtzwjGrid.transform.GetChild(i).gameObject);
		}
		foreach (Wujiang wujiang in SGManager._instance.wujiangs)
		{
			if (wujiang.zhenying != string.Empty)
			{
				GameObject row = NGUITools.AddChild(pvpjhtzwjGrid, pvpjhtzwjpref);
				row.GetComponent<MyWujiangPref>().UpdateShow(wujiang);
			}
		}
		pvpjhtzwjGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Payload: wujiang id, then the eight point values in the order str, def, hp, spd, crt, crtd,
	/// hit, resist, then the space-separated set names, all comma-joined.
	/// </summary>
	public void PvpJHTZSure()
	{
		string info = pvpjhtzstr.adshuxingpoint.text + "," + pvpjhtzdef.adshuxingpoint.text + "," + pvpjhtzhp.adshuxingpoint.text + "," + pvpjhtzspd.adshuxingpoint.text + ",";
		info = info + pvpjhtzcrt.adshuxingpoint.text + "," + pvpjhtzcrtd.adshuxingpoint.text + "," + pvpjhtzhit.adshuxingpoint.text + "," + pvpjhtzresist.adshuxingpoint.text + "," + pvpjhtztaozhuang.text;
		SGGameManager._instance.SetAction2000("pvpjhtzsure", currenttzwj.id + "," + info);
	}

	public void OpenPvpJhTzInter()
	{
		pvpjhtzInter.SetActive(true);
	}

	public void CloseJHTZInter()
	{
		SGManager._instance.sggame.SetActive(true);
		pvpjianghuntiaozhengInter.SetActive(false);
	}

	/// <summary>
	/// Loads a wujiang into the eight attribute rows. Free points are 66 minus its eight PvP
	/// allocations, so allocations totalling 50 show 16. Free set points are 6 minus the cost of
	/// the set names just placed in the label.
	/// </summary>
	public void UpdateShowCurrentTzWj(Wujiang wj)
	{
		currenttzwj = wj;
		choosewjname.text = wj.name;
		pvpjhtzstr.UpdateShuxing(wj.str, wj.pvpstr, wj.pvpjianghun);
		pvpjhtzdef.UpdateShuxing(wj.def, wj.pvpdef, wj.pvpjianghun);
		pvpjhtzhp.UpdateShuxing(wj.hp, wj.pvphp, wj.pvpjianghun);
		pvpjhtzspd.UpdateShuxing(wj.spd, wj.pvpspd, wj.pvpjianghun);
		pvpjhtzcrt.UpdateShuxing(wj.crt, wj.pvpcrt, wj.pvpjianghun);
		pvpjhtzcrtd.UpdateShuxing(wj.crtd, wj.pvpcrtd, wj.pvpjianghun);
		pvpjhtzhit.UpdateShuxing(wj.hit, wj.pvphit, wj.pvpjianghun);
		pvpjhtzresist.UpdateShuxing(wj.resist, wj.pvpresist, wj.pvpjianghun);
		pvpjhtztaozhuang.text = wj.pvpjianghun;
		shengyushuxingpoint.text = 66 - wj.pvpstr - wj.pvpdef - wj.pvphp - wj.pvpspd - wj.pvpcrt - wj.pvpcrtd - wj.pvphit - wj.pvpresist + string.Empty;
		shengyujianghunpoint.text = 6 - UseJhPoint() + string.Empty;
	}

	public void PvpJhChooseClear()
	{
		pvpjhtztaozhuang.text = string.Empty;
		shengyujianghunpoint.text = "6";
	}

	/// <summary>
	/// Adds up the cost of each space-separated set name in the label, skipping empty parts: one
	/// 4-cost name and one 2-cost name use 6.
	/// </summary>
	public int UseJhPoint()
	{
		int used = 0;
		string[] jhtypes = pvpjhtztaozhuang.text.Split(' ');
		foreach (string jhtype in jhtypes)
		{
			if (jhtype != string.Empty)
			{
				used += GetJhNeedP(jhtype);
			}
		}
		return used;
	}

	/// <summary>
	/// Appends the set only if the points left cover its cost, so with 4 used a 2-cost set fits and
	/// a 4-cost set is ignored without a tip. Names are not checked against the ones already in the
	/// label.
	/// </summary>
	public void PvpJhChoose(string jhtype)
	{
		int used = UseJhPoint();
		int left = 6 - used;
		if (left >= GetJhNeedP(jhtype))
		{
			if (pvpjhtztaozhuang.text == string.Empty)
			{
				pvpjhtztaozhuang.text = jhtype;
			}
			else
			{
				pvpjhtztaozhuang.text += " " + jhtype;
			}
			shengyujianghunpoint.text = 6 - (used + GetJhNeedP(jhtype)) + string.Empty;
		}
	}

	/// <summary>
	/// The eight listed set names cost 4; every other name, unknown ones included, costs 2.
	/// </summary>
	public int GetJhNeedP(string jhtype)
	{
		int result = 2;
		if (jhtype == "盘古" || jhtype == "白虎" || jhtype == "破军" || jhtype == "共工" || jhtype == "冢虎" || jhtype == "伏龙" || jhtype == "应龙" || jhtype == "贪狼")
		{
			result = 4;
		}
		return result;
	}

	/// <summary>
	/// Per-attribute point cap; any name not listed here, the empty string included, gets 20.
	/// </summary>
	public int GetMaxPointByType(string t)
	{
		int result = 20;
		if (t == "攻击")
		{
			result = 25;
		}
		else if (t == "兵力")
		{
			result = 33;
		}
		else if (t == "防御")
		{
			result = 30;
		}
		else if (t == "速度")
		{
			result = 22;
		}
		else if (t == "暴击")
		{
			result = 15;
		}
		else if (t == "暴伤")
		{
			result = 28;
		}
		else if (t == "命中")
		{
			result = 11;
		}
		else if (t == "抵抗")
		{
			result = 11;
		}
		return result;
	}
}
