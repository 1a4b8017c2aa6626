using UnityEngine;

public class ZhuxianjiangliPref : MonoBehaviour {
    public UILabel jiangli;
    public UILabel star;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A reward tier is shown fully opaque once sta reaches s, and at half opacity before that.
    /// </summary>
    public void UpdateShow(string jl,int s,int sta)
    {
        jiangli.text = jl;
        star.text = s + string.Empty;
        if (s <= sta)
        {
            jiangli.color = new Color(1, 1, 1, 1);
        }
        else
        {
            jiangli.color = new Color(1, 1, 1, 0.5f);
        }
    }
}
