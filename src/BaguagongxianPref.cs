using UnityEngine;

/// <summary>
/// A row of the bagua array's contribution ranking: the same row as the expedition's, record
/// id,name,gongxian,jinri.
/// </summary>
public class BaguagongxianPref : YuanzhengGongxianPref
{
}
