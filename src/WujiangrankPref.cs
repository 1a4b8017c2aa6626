using UnityEngine;

/// <summary>
/// One row in the ranking list.
/// </summary>
public class WujiangrankPref : MonoBehaviour
{
	public UILabel pname, point, rank;
	public Paihang ph;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void UpdateShow (Paihang paihang)
	{
		ph = paihang;
		pname.text = ph.name;
		// Concatenating with an empty string turns the number into text.
		point.text = ph.power + string.Empty;
		rank.text = ph.rank + string.Empty;
	}
}
