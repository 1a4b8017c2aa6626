/*
 * Shows one recommended or searched player. UpdateShow stores the Friend in fd, and Add and
 * PlayerFrame later pass that same fd to FriendsManager.
 */
using UnityEngine;

public class TuijianOrSearchFirenPref : MonoBehaviour
{
    public Friend fd;
    public UILabel fname;
    public UILabel online;
    public UILabel shili;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(Friend f)
    {
        this.fd = f;
        this.fname.text = this.fd.friendName + " Lv." + this.fd.lv;
        this.online.text = f.GetOnlineInfo();
        // Fixed text, whatever the friend's data is.
        this.shili.text = "全服顶尖";
    }

    public void Add()
    {
        FriendsManager._instance.requestInter.SetActive(true);
        FriendsManager._instance.clickFriend = this.fd;
        // The default request text uses the name of the warrior with id "45".
        FriendsManager._instance.requestcontent.defaultText = "你好，我是" + SGManager._instance.GetWujiangByWjId("45").name;
    }

    public void PlayerFrame()
    {
        //打开个人框
        FriendsManager._instance.OpenPlayerFrame(this.fd);
    }
}
