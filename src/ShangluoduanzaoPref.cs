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

    /// <summary>
    /// Selects the row's item in the forge whose list holds the row: the Shangluo campaign's or the main screen's.
    /// </summary>
    public void OnClick()
    {
        // The item name is read from the label at child index 0, so the prefab must keep that
        // label first.
        string name = transform.GetChild(0).GetComponent<UILabel>().text;
        // Which forge handles the click depends only on which grid is the row's parent.
        if (transform.parent == TaofaManager._instance.duanzaogrid.transform)
        {
            TaofaManager._instance.UpdateDuanzaocailiao(name);
        }
        else
        {
            SGGameManager._instance.UpdateDuanzaocailiao(name);
        }
    }
}
