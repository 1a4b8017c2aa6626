/*
 * Plain skill record; the empty constructor leaves every field at its default.
 */
using UnityEngine;
public class SkillInfo  {
	public string name;
	public string type;
	public string smalltype;
	public string needcp;
	public string desc;
	public int dmg;

	public SkillInfo () {
	}

}
