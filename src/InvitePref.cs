/*
 * Shows one friend as "name Lv.n" on an invite row and keeps that Friend in fd.
 */
using UnityEngine;

public class InvitePref : MonoBehaviour
{

    public Friend fd;
    public UILabel fname;
    public UIToggle toggle;

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void UpdateShow(Friend f)
    {
        this.fd = f;
        fname.text = f.friendName+" Lv."+f.lv;

    }
}
