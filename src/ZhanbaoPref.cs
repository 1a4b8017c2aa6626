using UnityEngine;

/// <summary>
/// One battle report row: a territory report (UpdateShow(Zhanbao)) or one fight of an arena series
/// (filled by PvpTeamManager.AddZB, its result by UpdateShow(winner, teamcode)). Huifang replays
/// the row's battle.
/// </summary>
public class ZhanbaoPref : MonoBehaviour {
    public Zhanbao zb;
    public string initstr = string.Empty;
    public string actionstr = string.Empty;
    //获胜队伍 0 未结束
    public int wincode;
    public UILabel zbname;
    public UILabel zbtime;
    public UILabel vicordef;
    public GameObject fuchoubtn;

    void Start()
    {

    }

    void Update()
    {

    }

    public void UpdateShow(Zhanbao z)
    {
        zb = z;
        initstr = z.initstr;
        actionstr = z.actionstr;
        zbname.text = "Lv." + z.lv + " " + z.jingongname;
        zbtime.text = z.GetTimeInfo();
        if (z.isvic == 1)
        {
            vicordef.text = "胜利";
            vicordef.color = Color.green;
        }
        else
        {
            vicordef.text = "失败";
            vicordef.color = Color.red;
        }
        fuchoubtn.SetActive(z.iscanfuchou);
    }

    /// <summary>
    /// Result of an arena fight: the winning team's last general and the team code, read against
    /// the player's own team.
    /// </summary>
    public void UpdateShow(string winner, int teamcode)
    {
        wincode = teamcode;
        zbtime.text = winner;
        if (teamcode == PvpTeamManager._instance.GetTeamCode())
        {
            vicordef.text = "胜利";
            vicordef.color = Color.green;
        }
        else
        {
            vicordef.text = "失败";
            vicordef.color = Color.red;
        }
    }

    /// <summary>
    /// Replays the row's battle; not while an arena series is still being fought.
    /// </summary>
    public void Huifang()
    {
        if (initstr == string.Empty || SGManager._instance.currentPvpteam != null)
        {
            return;
        }
        SGManager._instance.OpenPvpZhandou(initstr, actionstr, true);
    }

    /// <summary>
    /// Revenge on the attacker of a territory report: opens the attacker's stronghold details,
    /// as attacking one from the enemy list does.
    /// </summary>
    public void Fuchou()
    {
        if (zb == null || !zb.iscanfuchou)
        {
            return;
        }
        SGManager._instance.zhandoutype = "gongdazhudi";
        SGManager._instance.targetid = zb.jingongid;
        SGGameManager._instance.SetAction2000("getzhudiinfo", zb.jingongid);
    }
}
