using UnityEngine;

/// <summary>
/// One battle report row: a territory report (UpdateShow(Zhanbao)) or one fight of an arena series
/// (filled by PvpTeamManager.AddZB, its result by UpdateShow(winner, teamcode)).
/// </summary>
public class ZhanbaoPref : MonoBehaviour {
    public string initstr = string.Empty;
    public string actionstr = string.Empty;
    //获胜队伍 0 未结束
    public int wincode;
    public UILabel zbname;
    public UILabel zbtime;
    public UILabel vicordef;

    void Start()
    {

    }

    void Update()
    {

    }

    public void UpdateShow(Zhanbao z)
    {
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
}
