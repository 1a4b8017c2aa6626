/*
 * Fills one shop list tile from a Task: it colors the name label by rarity, splits the
 * dot-separated status into cost type, amount and optional limit data, and writes a purchase-limit
 * or countdown line. Clicking the tile opens the shared shop window and hands the same Task to
 * SGShopItemWindow.UpdateShow, which parses the same status itself.
 */
using System;
using UnityEngine;

public class SGShopItem : MonoBehaviour
{
	public Task task;

	public UILabel itemname;

	public UILabel tebiedesc;

	public UILabel needzy;

	public UILabel zynum;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void UpdateShow(Task t)
	{
		this.task = t;
		this.itemname.text = this.task.name;
		// A matching fragment colors the name by its ur value first; the fixed name lists below
		// run afterwards and, on a match, call ChangeColor again with a fixed tier.
		Suipian suipianByName = SGManager._instance.GetSuipianByName(this.task.name);
		if (suipianByName != null)
		{
			SGManager.ChangeColor(this.itemname, suipianByName.ur, false);
		}
		if (this.task.name == "粮草x120" || this.task.name == "将印" || this.task.name == "封印卷" || this.task.name == "将印*蜀" || this.task.name == "将印*魏" || this.task.name == "将印*吴" || this.task.name == "将印*群" || this.task.name == "将印x10" || this.task.name == "金币120万" || this.task.name == "残魂x50" || this.task.name == "百炼校尉碎片" || this.task.name == "4星精英校尉" || this.task.name == "5星将魂" || this.task.name == "随机五或六星将魂" || this.task.name == "将魄x10")
		{
			SGManager.ChangeColor(this.itemname, "SR", false);
		}
		else if (this.task.name == "兵符" || this.task.name == "兵符x10" || this.task.name == "校尉")
		{
			SGManager.ChangeColor(this.itemname, "N", false);
		}
		else if (this.task.name == "精英校尉" || this.task.name == "年迈校尉" || this.task.name == "兵符x10" || this.task.name == "金币11万" || this.task.name == "校尉" || this.task.name == "黄鬃马")
		{
			SGManager.ChangeColor(this.itemname, "R", false);
		}
		else if (this.task.name == "金魂x50" || this.task.name == "金魂x10" || this.task.name == "关羽碎片" || this.task.name == "5星精英校尉" || this.task.name == "百炼校尉" || this.task.name == "六星将魂" || this.task.name == "王魄x10")
		{
			SGManager.ChangeColor(this.itemname, "SSR", false);
		}
		else if (this.task.name == "原魂x50" || this.task.name == "稀有将魂" || this.task.name == "稀有原魂" || this.task.name == "劫魂x25" || this.task.name == "王魂x50" || this.task.name == "帝魄x10")
		{
			SGManager.ChangeColor(this.itemname, "SP", false);
		}
		// Fields are cost type, amount, then extras: "A.500" shows A and 500; a third field picks
		// a limit style, and seven fields carry a deadline.
		string[] fields = this.task.status.Split(new char[]
		{
			'.'
		});
		this.needzy.text = fields[0];
		this.zynum.text = fields[1];
		if (this.task.name == "粮草x120" || this.task.name == "补充驻地卷")
		{
			// For these names the stored amount is replaced by a price that grows with tasknum,
			// the count already bought.
			this.zynum.text = this.GetNeedBaoshi(t.tasknum) + string.Empty;
		}
		if (this.task.name == "粮仓扩建")
		{
			// Linear price: tasknum 3 gives (3 + 1) * 150 = 600.
			this.zynum.text = (t.tasknum + 1) * 150 + string.Empty;
		}
		if (t.tasknummax > 0)
		{
			// Only three or seven fields write tebiedesc; any other count leaves the label as it
			// was.
			if (fields.Length == 3)
			{
				if (fields[2] == string.Empty)
				{
					this.tebiedesc.text = string.Concat(new object[]
					{
						"限购(",
						t.tasknum,
						"/",
						t.tasknummax,
						")"
					});
				}
				else if (fields[2] == "日" || fields[2] == "月" || fields[2] == "周")
				{
					this.tebiedesc.text = string.Concat(new string[]
					{
						"本",
						fields[2],
						"限购(",
						t.tasknum.ToString(),
						"/",
						t.tasknummax.ToString(),
						")"
					});
				}
				else if (fields[2] == "年")
				{
					this.tebiedesc.text = string.Concat(new object[]
					{
						"限购(",
						t.tasknum,
						"/",
						t.tasknummax,
						")"
					});
				}
			}
			else if (fields.Length == 7)
			{
				// Deadline is year, month, day and hour from fields 2 to 5, plus fields[6] extra
				// hours, so 48 moves it two days later.
				DateTime dateTime = new DateTime(int.Parse(fields[2]), int.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5]), 0, 0).AddHours(int.Parse(fields[6]));
				TimeSpan timeSpan = dateTime - SGManager.GetNowTime();
				// Computed once when UpdateShow runs; the empty Update does not refresh it, and a
				// passed deadline gives negative parts.
				this.tebiedesc.text = string.Concat(new object[]
				{
					"余",
					timeSpan.Days,
					"天",
					timeSpan.Hours,
					"时",
					timeSpan.Minutes,
					"分"
				});
			}
		}
		else
		{
			this.tebiedesc.text = string.Empty;
		}
	}

	/// <summary>
	/// Price by purchase count: 0→40, 1→60, 2→100, 3→150, any other value (negatives included) 200.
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

	public void OnClick()
	{
		// While the window is open, clicks on other tiles are ignored so the shown item is not
		// swapped.
		if (SGGameManager._instance.shopWindow.activeInHierarchy)
		{
			return;
		}
		SGGameManager._instance.shopWindow.SetActive(true);
		SGShopItemWindow._instance.UpdateShow(this.task);
	}
}
