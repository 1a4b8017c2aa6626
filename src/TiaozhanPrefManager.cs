/*
 * Shows one challenge row that the player can toggle. Init sets the description and starts the row
 * off. OnClickMark flips between Jihuo (mark shown, yellow star, opaque text) and Close (mark
 * hidden, grey star, half-transparent text), and isjihuo records which state is current.
 */
using UnityEngine;

public class TiaozhanPrefManager : MonoBehaviour
{
    public GameObject mark;
    public UILabel tiaozhandesc;
    public UISprite star;

    public bool isjihuo = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(string desc)
    {
        this.tiaozhandesc.text = desc;
        this.mark.SetActive(false);
        this.star.spriteName = "气灰改";
        // Close sets isjihuo to false and dims the text, which the two lines above do not do.
        this.Close();
    }

    public void Jihuo()
    {
        this.isjihuo = true;
        this.mark.SetActive(true);
        this.star.spriteName = "气黄改";
        this.tiaozhandesc.color = new Color(1f, 1f, 1f, 1f);
    }

    public void Close()
    {
        this.isjihuo = false;
        this.mark.SetActive(false);
        this.star.spriteName = "气灰改";
        this.tiaozhandesc.color = new Color(1f, 1f, 1f, 0.5f);
    }

    public void OnClickMark()
    {
        if (this.isjihuo)
        {
            this.Close();
        }
        else
        {
            this.Jihuo();
        }
    }
}
