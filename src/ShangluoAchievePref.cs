/*
 * Fills one achievement row's labels and progress bar from an Achieve record.
 */
using UnityEngine;

public class ShangluoAchievePref : MonoBehaviour
{
    public Achieve achieve;
    public UILabel desc;
    public UILabel num;
    public UILabel isover;
    public UISlider jindubar;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(Achieve a)
    {
        achieve = a;
        desc.text = achieve.name;
        num.text = achieve.tasknum + "/" + achieve.tasknummax;
        isover.text = achieve.status == "2" ? "完成" : "未完成";
        // Both values are cast to float so the slider gets a fraction: 3 of 4 gives 0.75.
        jindubar.value = (float)achieve.tasknum / (float)achieve.tasknummax;
    }
}
