using UnityEngine;
using DG.Tweening;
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
