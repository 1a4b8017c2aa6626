/*
 * Parses one grid node from a comma-separated line, tests whether its coordinates fall on a fixed
 * set of points, and can overwrite its own state from another node.
 */
using System;

public class BaguaNode
{
    public int x;
    public int y;
    public int pointmax;
    public int pointnow;
    public string nodetype;
    public string zhenrong;
    public string status;
    public BaguaNode(string info)
    {
        // Expects seven fields in declaration order, and the first four must be integers or
        // int.Parse throws.
        string[] strs = info.Split(',');
        x = int.Parse(strs[0]);
        y = int.Parse(strs[1]);
        pointmax = int.Parse(strs[2]);
        pointnow = int.Parse(strs[3]);
        nodetype = strs[4];
        zhenrong = strs[5];
        status = strs[6];
    }
    //是否是阴阳鱼坐标
    public bool IsShoulingZuobiao()
    {
        // True on both lines x+y==2 and x+y==22, such as (1,1) or (11,11), and at the four single
        // points below; (3,3) sums to 6 and returns false.
        if (x + y == 2 || x + y == 22)//中心点
            return true;
        if (x == 2 && y == 12)//阴鱼心
            return true;
        if (x == 12 && y == 2)//阳鱼心
            return true;
        if (x == 0 && y == 10)//阳鱼头
            return true;
        if (x == 10 && y == 0)//阴鱼头
            return true;

        return false;
    }

    /// <summary>
    /// Copies all seven fields, so the node takes bn's position as well as its state.
    /// </summary>
    public void UpdateShow(BaguaNode bn)
    {
        x = bn.x;
        y = bn.y;
        pointmax = bn.pointmax;
        pointnow = bn.pointnow;
        nodetype = bn.nodetype;
        zhenrong = bn.zhenrong;
        status = bn.status;
    }
}
