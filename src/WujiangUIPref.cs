/*
 * Plays a frame-by-frame sprite animation of a Wujiang on a UI Image. Init picks frame counts,
 * facing and scale from the icon key, and Update calls WJAnim every frame. WJAnim advances a
 * timer, steps the frame index and loads the matching sprite from Resources. With animt "onlyidle"
 * only idle frames loop; any other value cycles three idle loops, then one attack loop.
 */
using UnityEngine;

public class WujiangUIPref : MonoBehaviour
{
	public UnityEngine.UI.Image image;
	private int index = 1;
	public Wujiang wujiang;
	public float bossdaxiao = 1f;
	public string animtype = string.Empty;
	public int mancount, atkcount, animtypeindex;
	public float spd = 1f;//播放动画的速度
	public string animt = "onlyidle";
	public float timer;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		WJAnim ();
	}

	public void Init (Wujiang wj, string _animt)
	{
		animt = _animt;
		animtype = "idle";
		wujiang = wj;
		// IsSp Wujiangs use their name as the sprite key and others use GetIcon; WJAnim repeats
		// the same choice when it builds paths.
		string icon = wj.IsSp () ? wj.name : wj.GetIcon ();
		index = 1;
		//各种人物的攻击动作帧数,基本都为6
		if (icon == "关羽" || icon == "张飞") {
			atkcount = 4;
		} else if (icon == "刘备" || icon == "刘备") {
			atkcount = 5;
		} else if (icon == "庞统" || icon == "孙坚" || icon == "张宝") {
			atkcount = 7;
		} else if (icon == "女娲" || icon == "朱雀" || icon == "盘古" || icon == "祝融" || icon == "于禁" || icon == "徐庶" || icon == "典韦" || icon == "黄巾策士") {
			atkcount = 8;
		} else if (icon == "蚩尤") {
			atkcount = 9;
		} else if (icon == "青龙") {
			atkcount = 10;
		} else if (icon == "玄武") {
			atkcount = 11;
		} else if (icon == "白虎") {
			atkcount = 14;
		} else {
			atkcount = 6;
		}
		if (icon == string.Empty) {
			mancount = 5;//山贼
		} else if (icon == "蚩尤" || icon == "祝融" || icon == "玄武" || icon == "女娲" || icon == "于禁") {
			mancount = 4;
		} else if (icon == "朱雀") {
			mancount = 6;
		} else {
			mancount = 3;//其他
		}
		// A 180 degree turn around Y mirrors the sprite horizontally.
		if (wujiang.isfan) {
			image.rectTransform.rotation = Quaternion.Euler (0, 180, 0);
		} else {
			image.rectTransform.rotation = Quaternion.Euler (0, 0, 0);
		}
		// This group defaults to scale 2.5, with four narrower overrides; every other icon uses
		// 1.5, which WJAnim applies each frame.
		if (icon == "青龙" || icon == "白虎" || icon == "朱雀" || icon == "玄武" || icon == "祝融" || icon == "女娲" || icon == "蚩尤" || icon == "盘古") {
			bossdaxiao = 2.5f;
			if (icon == "青龙" || icon == "白虎") {
				bossdaxiao = 1.5f;
			} else if (icon == "朱雀") {
				bossdaxiao = 1.3f;
			} else if (icon == "玄武") {
				bossdaxiao = 1.1f;
			}
			image.rectTransform.localScale = new Vector3 (bossdaxiao, bossdaxiao, bossdaxiao);
		} else {
			bossdaxiao = 1.5f;
		}
		WJAnim ();//立刻刷新一次图片
	}

	//计算人物动画
	public void WJAnim ()
	{
		// spd works as frames per second: the timer gains deltaTime*spd and steps one frame on
		// reaching 1, so 3 idle frames play one loop per second. Attack speed uses integer
		// division, e.g. atkcount 7 gives 3. The timer resets to 0, so any excess is dropped.
		if (animtype == "idle") {
			spd = mancount;		
		} else if (animtype == "attack") {
			spd = atkcount / 2;		
		}
		timer += Time.deltaTime * spd;
		if (timer >= 1f) {
			timer = 0;
			index++;
			if (animt == "onlyidle") {//只待机
				if (index > mancount) {
					index = 1;				
				}
			} else {
				// animtypeindex counts idle loops from 0 up to 3 and then switches to attack; the
				// attack loop raises it to 4, which returns to idle with the count reset. This
				// gives three idle loops per attack.
				if (animtype == "idle") {
					if (index > mancount) {
						index = 1;
						animtypeindex++;
						if (animtypeindex == 3) {
							animtype = "attack";
						}
					}
				} else if (animtype == "attack") {
					if (index > atkcount) {
						index = 1;
						animtypeindex++;
						if (animtypeindex > 3) {
							animtype = "idle";
							animtypeindex = 0;
						}
					}
				}
			}
		}
		if (animtype == "idle") {
			if (index <= mancount) {
				// Frame numbers below 10 are zero-padded, e.g. frame 3 loads "<key>_03" or
				// "<key>_melee_03". The sprite is reloaded every frame, not only when the index
				// steps.
				if (index >= 10) {
					image.sprite = Resources.Load ("Image/sanguoman/" + (wujiang.IsSp () ? wujiang.name : wujiang.GetIcon ()) + "_" + index, typeof(Sprite)) as Sprite;
				} else {
					image.sprite = Resources.Load ("Image/sanguoman/" + (wujiang.IsSp () ? wujiang.name : wujiang.GetIcon ()) + "_0" + index, typeof(Sprite)) as Sprite;
				}				
			}
			// SetNativeSize sizes the rect to the sprite's pixels before bossdaxiao scales it, so
			// frames of different sizes all keep the same scale.
			image.SetNativeSize ();
			image.rectTransform.localScale = new Vector3 (bossdaxiao, bossdaxiao, bossdaxiao);
		} else if (animtype == "attack") {
			if (index <= atkcount) {
				if (index >= 10) {
					image.sprite = Resources.Load ("Image/sanguoman/" + (wujiang.IsSp () ? wujiang.name : wujiang.GetIcon ()) + "_melee_" + index, typeof(Sprite)) as Sprite;
				} else {
					image.sprite = Resources.Load ("Image/sanguoman/" + (wujiang.IsSp () ? wujiang.name : wujiang.GetIcon ()) + "_melee_0" + index, typeof(Sprite)) as Sprite;
				}				
			}
			image.SetNativeSize ();

			image.rectTransform.localScale = new Vector3 (bossdaxiao, bossdaxiao, bossdaxiao);
		}
	}
}
