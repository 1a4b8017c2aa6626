/*
 * Runs the shop detail window opened from a list tile. UpdateShow fills window1 for ordinary
 * items, or window2 for soul items, where it chooses which picker groups to show and keeps the
 * remembered type within the item's category. Buy then sends either a store purchase for ids 301
 * to 306, a plain buy action with the id, or a buy action carrying the type and position read back
 * from window2. ZlAd/ZlDe and WzAd/WzDe cycle those two labels through wrapping indexes.
 */
using System;
using UnityEngine;

public class SGShopItemWindow : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and read by SGShopItem.OnClick, so the window must have been awakened before a
	/// tile is clicked; the last awakened instance wins.
	/// </summary>
	public static SGShopItemWindow _instance;

	public Task task;

	public GameObject window1;

	public GameObject window2;

	public UILabel window1Name;

	public UILabel window1Desc;

	public UILabel window1Needzy;

	public UILabel window1Zynum;

	public UILabel window2Name;

	public UILabel window2Needzy;

	public UILabel window2Zynum;

	public UILabel window2Zhonglei;

	public UILabel window2Weizhi;

	public GameObject jianghuntypeinter;

	public GameObject jianghunposinter;

	public GameObject jianghunpos246;

	public GameObject jianghuntaozhuanginterzhurong;

	public GameObject jianghuntaozhuanginternvwa;

	public GameObject jianghuntaozhuanginterchiyou;

	public GameObject jianghuntaozhuanginterpangu;

	/// <summary>
	/// Index into the type list and the six slot marks used by the cycle buttons; UpdateShow resets
	/// both to 0.
	/// </summary>
	public int zlindex;

	public int wzindex;

	/// <summary>
	/// Defaults shown in window2; the category branches in UpdateShow can overwrite morenzhonglei,
	/// and that value persists to later openings.
	/// </summary>
	public string morenzhonglei = "应龙";

	public string morenweizhi = "一";

	private void Awake()
	{
		SGShopItemWindow._instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Same price table as SGShopItem.GetNeedBaoshi, so the tile and the window show the same
	/// figure for these names.
	/// </summary>
	public int GetNeedBaoshi(int n)
	{
		if (n == 0)
		{
			return 40;
		}
		if (n == 1)
		{
			return 60;
		}
		if (n == 2)
		{
			return 100;
		}
		if (n == 3)
		{
			return 150;
		}
		return 200;
	}

	public void UpdateShow(Task t)
	{
		this.task = t;
		// Any bonus other than the soul value uses the plain panel; soul items use window2 with
		// the type and position pickers.
		if (t.bonus != "将魂")
		{
			this.window1.SetActive(true);
			this.window2.SetActive(false);
			this.window1Name.text = t.name;
			this.window1Desc.text = t.desc;
			string[] cost = t.status.Split(new char[]
			{
				'.'
			});
			this.window1Needzy.text = cost[0];
			// Comparing the label works because it was just set to t.name; these price overrides
			// match those in SGShopItem.
			if (this.window1Name.text == "粮草x120" || this.window1Name.text == "补充驻地卷")
			{
				this.window1Zynum.text = this.GetNeedBaoshi(t.tasknum) + string.Empty;
			}
			else if (this.window1Name.text == "粮仓扩建")
			{
				this.window1Zynum.text = (t.tasknum + 1) * 150 + string.Empty;
			}
			else
			{
				this.window1Zynum.text = cost[1];
			}
		}
		else
		{
			// Indexes restart at 0 while the labels show morenzhonglei and morenweizhi, so the
			// first ZlAd shows entry 1 of the type list whatever type was on screen.
			this.zlindex = 0;
			this.wzindex = 0;
			this.window1.SetActive(false);
			this.window2.SetActive(true);
			// Hidden first, so only the specified-position branch below turns it back on.
			this.jianghunpos246.SetActive(false);
			if (t.name == "随机五或六星将魂")
			{
				this.jianghuntypeinter.SetActive(false);
			}
			else
			{
				this.jianghuntypeinter.SetActive(true);
			}
			if (t.name == "稀有原魂" || t.name == "稀有将魂")
			{
				this.jianghunposinter.SetActive(true);
				this.jianghuntaozhuanginterzhurong.SetActive(true);
				this.jianghuntaozhuanginternvwa.SetActive(true);
				this.jianghuntaozhuanginterchiyou.SetActive(true);
				this.jianghuntaozhuanginterpangu.SetActive(true);
			}
			else if (t.name == "六星指定位置")
			{
				this.jianghunpos246.SetActive(true);
				this.jianghunposinter.SetActive(true);
				this.jianghuntaozhuanginterzhurong.SetActive(true);
				this.jianghuntaozhuanginternvwa.SetActive(true);
				this.jianghuntaozhuanginterchiyou.SetActive(true);
				this.jianghuntaozhuanginterpangu.SetActive(true);
			}
			else if (t.name == "六星将魂" || t.name == "随机五或六星将魂")
			{
				this.jianghunposinter.SetActive(false);
				this.jianghuntaozhuanginterzhurong.SetActive(true);
				this.jianghuntaozhuanginternvwa.SetActive(true);
				this.jianghuntaozhuanginterchiyou.SetActive(true);
				this.jianghuntaozhuanginterpangu.SetActive(true);
			}
			else if (t.name == "神火类将魂")
			{
				// A remembered type outside this category's five falls back to the category's
				// first; only this category's set group stays visible. The next three branches
				// follow the same pattern.
				if (this.morenzhonglei != "祝融" && this.morenzhonglei != "玄武" && this.morenzhonglei != "雏凤" && this.morenzhonglei != "神农" && this.morenzhonglei != "冢虎")
				{
					this.morenzhonglei = "祝融";
				}
				this.jianghunposinter.SetActive(false);
				this.jianghuntaozhuanginterzhurong.SetActive(true);
				this.jianghuntaozhuanginternvwa.SetActive(false);
				this.jianghuntaozhuanginterchiyou.SetActive(false);
				this.jianghuntaozhuanginterpangu.SetActive(false);
			}
			else if (t.name == "女娲类将魂")
			{
				if (this.morenzhonglei != "女娲" && this.morenzhonglei != "七杀" && this.morenzhonglei != "伏羲" && this.morenzhonglei != "贪狼" && this.morenzhonglei != "应龙")
				{
					this.morenzhonglei = "女娲";
				}
				this.jianghunposinter.SetActive(false);
				this.jianghuntaozhuanginterzhurong.SetActive(false);
				this.jianghuntaozhuanginternvwa.SetActive(true);
				this.jianghuntaozhuanginterchiyou.SetActive(false);
				this.jianghuntaozhuanginterpangu.SetActive(false);
			}
			else if (t.name == "魔血类将魂")
			{
				if (this.morenzhonglei != "蚩尤" && this.morenzhonglei != "青龙" && this.morenzhonglei != "朱雀" && this.morenzhonglei != "伏龙" && this.morenzhonglei != "共工")
				{
					this.morenzhonglei = "蚩尤";
				}
				this.jianghunposinter.SetActive(false);
				this.jianghuntaozhuanginterzhurong.SetActive(false);
				this.jianghuntaozhuanginternvwa.SetActive(false);
				this.jianghuntaozhuanginterchiyou.SetActive(true);
				this.jianghuntaozhuanginterpangu.SetActive(false);
			}
			else if (t.name == "鸿蒙类将魂")
			{
				if (this.morenzhonglei != "盘古" && this.morenzhonglei != "麒麟" && this.morenzhonglei != "破军" && this.morenzhonglei != "幼麟" && this.morenzhonglei != "白虎")
				{
					this.morenzhonglei = "盘古";
				}
				this.jianghunposinter.SetActive(false);
				this.jianghuntaozhuanginterzhurong.SetActive(false);
				this.jianghuntaozhuanginternvwa.SetActive(false);
				this.jianghuntaozhuanginterchiyou.SetActive(false);
				this.jianghuntaozhuanginterpangu.SetActive(true);
			}
			this.window2Name.text = t.name;
			// Soul items always show the stored amount; no count-based price applies.
			string[] cost = t.status.Split(new char[]
			{
				'.'
			});
			this.window2Needzy.text = cost[0];
			this.window2Zynum.text = cost[1];
			this.window2Zhonglei.text = this.morenzhonglei;
			this.window2Weizhi.text = this.morenweizhi;
		}
	}

	public void Buy()
	{
		// Ignored while a friend interaction is active, as in Cancel.
		if (FriendsManager._instance.IsFriendInterActive())
		{
			return;
		}
		if (this.task.bonus != "将魂")
		{
			// Each id from 301 to 306 maps to its own store product identifier; the wait notice is
			// shown before the store call starts. Other ids go through SetAction2000 with the id
			// as text.
			if (this.task.id >= 301 && this.task.id <= 306)
			{
				string id = string.Empty;
				switch (this.task.id)
				{
				case 301:
					id = "welridor.sanguoxing.hunshix6";
					break;
				case 302:
					id = "welridor.sanguoxing.hunshix30";
					break;
				case 303:
					id = "welridor.sanguoxing.hunshix68";
					break;
				case 304:
					id = "welridor.sanguoxing.hunshix128";
					break;
				case 305:
					id = "welridor.sanguoxing.hunshix328";
					break;
				case 306:
					id = "welridor.sanguoxing.hunshix648";
					break;
				}
				FriendsManager._instance.checkInter.SetActive(true);
				FriendsManager._instance.checkneigou.text = "正在发起购买，请不要关闭程序。。。";
				Debug.Log(id);
				AppStore.BuySomething(id, "AppStore", string.Empty, "1");
			}
			else
			{
				SGGameManager._instance.SetAction2000("buy", this.task.id + string.Empty);
			}
		}
		else
		{
			// Sends id, type and position joined by commas, taken from the window2 labels, so
			// whatever the cycle buttons left there is bought: id 12 with labels A and C gives
			// "12,A,C".
			SGGameManager._instance.SetAction2000("buy", string.Concat(new string[]
			{
				this.task.id.ToString(),
				",",
				this.window2Zhonglei.text,
				",",
				this.window2Weizhi.text
			}));
		}
	}

	public void Cancel()
	{
		if (FriendsManager._instance.IsFriendInterActive())
		{
			return;
		}
		SGGameManager._instance.shopWindow.SetActive(false);
	}

	public void ZlAd()
	{
		// The type list is re-split from SGManager.jianghuntypeinfo on each press; with 5 types,
		// index 4 steps to 0.
		string[] types = SGManager._instance.jianghuntypeinfo.Split(new char[]
		{
			','
		});
		this.zlindex++;
		if (this.zlindex > types.Length - 1)
		{
			this.zlindex = 0;
		}
		this.window2Zhonglei.text = types[this.zlindex];
	}

	public void ZlDe()
	{
		string[] types = SGManager._instance.jianghuntypeinfo.Split(new char[]
		{
			','
		});
		// Stepping below 0 wraps to the last entry.
		this.zlindex--;
		if (this.zlindex < 0)
		{
			this.zlindex = types.Length - 1;
		}
		this.window2Zhonglei.text = types[this.zlindex];
	}

	public void WzAd()
	{
		// Six fixed slot marks; index 5 steps to 0 here and 0 steps back to 5 in WzDe.
		string[] slots = "一,二,三,四,五,六".Split(new char[]
		{
			','
		});
		this.wzindex++;
		if (this.wzindex > slots.Length - 1)
		{
			this.wzindex = 0;
		}
		this.window2Weizhi.text = slots[this.wzindex];
	}

	public void WzDe()
	{
		string[] slots = "一,二,三,四,五,六".Split(new char[]
		{
			','
		});
		this.wzindex--;
		if (this.wzindex < 0)
		{
			this.wzindex = slots.Length - 1;
		}
		this.window2Weizhi.text = slots[this.wzindex];
	}
}
