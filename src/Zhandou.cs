using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state of a battle played on the client: its units and the kind of battle ("tansuo" for a
/// map exploration fight, as MapInfo.zhandoutypeinfo).
/// </summary>
public class Zhandou : MonoBehaviour
{
    public static Zhandou _instance;

    public List<ZhandouWujiang> wujiangs = new List<ZhandouWujiang>();
    public string zhandoutypeinfo = string.Empty;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The first unit at that position, or null.
    /// </summary>
    public ZhandouWujiang GetWJByPoscode(int poscode)
    {
        foreach (ZhandouWujiang w in wujiangs)
        {
            if (w.poscode == poscode)
            {
                return w;
            }
        }
        return null;
    }
}
