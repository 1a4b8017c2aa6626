using UnityEngine;
using UnityEngine.UI;
using LitJson;

public partial class SGGameManager : MonoBehaviour {

    /// <summary>
    /// Asks the server for the player's generals; skipped entirely while a friend interaction is
    /// active, so no request is sent and no callback fires.
    /// </summary>
    public void MyWujiangs() {
        if (FriendsManager._instance.IsFriendInterActive()) {
            return;
        }
        ActionParam data = new ActionParam();
        data["testpa"] = "getmywujiangs";
        Net.Instance.Send(2000, TestCallBack, data,true);
    }

    /// <summary>
    /// Sends action 2000 with testpa "name,args" to TestCallBack and takes the isSending lock, which
    /// TestCallBack releases. Callers that must wait check isSending first; the polling actions send
    /// again while it is held. Returns whether the request went out. A polling action, whose reply
    /// TestCallBack leaves the lock alone for, does not take it: a poll that took it would hold it
    /// for good and block the player's own requests.
    /// </summary>
    public bool SetAction2000(string testpa, string pa) {
        if (System.Array.IndexOf(pollingActions, testpa) < 0) {
            isSending = true;
        }
        ActionParam data = new ActionParam();
        data["testpa"] = testpa + "," + pa;
        Net.Instance.Send(2000, TestCallBack, data,true);
        return true;
    }

    /// <summary>
    /// The actions for which TestCallBack does not release isSending.
    /// </summary>
    static readonly string[] pollingActions = { "zdzdjieguo", "sendcaozuojilu", "teamwaiting", "checkyuanzhengisfirst",
        "updateshangluo", "updatebaguazhen", "updateyuanzheng", "lianmengxuanzhan", "lianmengboss", "getlianmenginfo",
        "gongdajudianing", "posclick", "teamchoosing", "teammatching", "teamwaitfighting", "teamwaitexcuting",
        "listeningmsg", "shoucheng", "pvpmatching" };

    public void ChuzhengGo(string s) {
        SetAction2000("chuzheng", s);
    }

    public void Shoubeishezhi() {
        if (FriendsManager._instance.IsFriendInterActive()) {
            return;
        }
        // Cleared before the views swap.
        SGManager._instance.zhunbeiType = string.Empty;
        SGManager._instance.sggame.SetActive(false);
        SGManager._instance.chuzhan.SetActive(true);

    }
}
