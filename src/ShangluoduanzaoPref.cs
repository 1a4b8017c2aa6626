using UnityEngine;

public class ShangluoduanzaoPref : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        string name = transform.GetChild(0).GetComponent<UILabel>().text;
        SGGameManager._instance.UpdateDuanzaocailiao(name);
    }
}
