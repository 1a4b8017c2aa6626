/*
 * Fills a panel with the stats of one ZhandouWujiang and lets its skill labels open that skill's
 * description.
 */
using UnityEngine;

public class JingcaiInfopref : MonoBehaviour
{
    public UILabel wjname;
    public UILabel hp;
    public UILabel str;
    public UILabel def;
    public UILabel spd;
    public UILabel crt;
    public UILabel crtd;
    public UILabel hit;
    public UILabel resist;
    public UILabel jianghun;
    public UILabel skill1;
    public UILabel skill2;
    public UILabel skill3;
    public UILabel skillsp;

    public ZhandouWujiang zdwj;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(ZhandouWujiang zw)
    {
        zdwj = zw;
        wjname.text = zw.name;
        hp.text = zw.hp + string.Empty;
        str.text = zw.str + string.Empty;
        def.text = zw.def + string.Empty;
        spd.text = zw.spd + string.Empty;
        // The four rate values are shown with a percent sign appended; hp, str, def and spd are
        // shown as plain numbers.
        crt.text = zw.crt+"%";
        crtd.text = zw.crtd + "%";
        hit.text = zw.hit + "%";
        resist.text = zw.resist + "%";
        skill1.text = zw.skill1.skillname ;
        skill2.text = zw.skill2.skillname ;
        skill3.text = zw.skill3.skillname;
        skillsp.text = zw.skillsp.skillname;
        // The soul gem field is shown as the raw string held by the warrior.
        jianghun.text = zw.jianghun;
    }

    /// <summary>
    /// The skill handlers use the warrior stored by Init, so Init must run before any of them; each
    /// passes one skill to JingcaiManager.ShowSkillDesc.
    /// </summary>
    public void ShowSkill1()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skill1);
    }
    public void ShowSkill2()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skill2);
    }
    public void ShowSkill3()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skill3);
    }
    public void ShowSkillsp()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skillsp);
    }
}
