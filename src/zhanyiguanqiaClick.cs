using UnityEngine;

/// <summary>
/// Click handler for a campaign stage button whose GameObject name is the 1-based stage number.
/// </summary>
public class zhanyiguanqiaClick : MonoBehaviour {
    public int chuzhannum = 4;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void UpdateShow(int n)
    {
        chuzhannum = n;
    }

	public void OnClick()
	{
		SGManager._instance.zhangjienow = int.Parse(name);
        // The name is 1-based and the array is 0-based, so stage "3" reads zhanyiguanqiacznums[2].
        int n = SGGameManager._instance.zhanyiguanqiacznums[int.Parse(name) - 1];
        // The deploy limit must be set before Zhanyichuzhan runs.
        SGManager._instance.chuzhanmaxnum = n;
        SGManager._instance.Zhanyichuzhan();
	}
}
