using System.Collections.Generic;

//技能的一段效果
public class ZhandouAttack
{
    public string shiji;
    public List<string> xiaoguos = new List<string>();

    /// <summary>
    /// Record is shiji*xiaoguo*xiaoguo…: when the part takes effect (e.g. 主将技), then its effects,
    /// each read by its user (a 主将技 effect is effect>percent>range, e.g. 攻击>10>全体). It sits in a
    /// skill's '.'-separated attack field, so it holds no '+', '.', ',', '_', '=', '|', '#' or '$'.
    /// </summary>
    public ZhandouAttack(string info)
    {
        string[] ss = info.Split('*');
        shiji = ss[0];
        for (int i = 1; i < ss.Length; i++)
        {
            xiaoguos.Add(ss[i]);
        }
    }
}
