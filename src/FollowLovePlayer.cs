/*
 * Keeps a player display riding with its partner: every half second it finds the partner through
 * loveId and mirrors the partner's mount animation and clip, and every frame it snaps to the
 * partner's mount bone.
 */
using UnityEngine;
using com.game;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.game.vo;
using com.elrinia.bases.display.controler;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
class FollowLovePlayer : MonoBehaviour
{
	public PlayerDisplay player;

	private PlayerDisplay lover;

	private Transform to;

	private int state = -1;

	private float nextTime;

	private ActionControler TemControl;

	private void Update()
	{
		if (Time.time > this.nextTime)
		{
			// Half-second throttle: at Time.time 3.2 the next check comes after 3.7.
			this.nextTime = Time.time + 0.5f;
			if (this.lover == null)
			{
		        this.lover = AppMap.Instance.GetPlayer((this.player.GetVo() as PlayerVo).loveId.ToString());
				// Returning here also skips this frame's alpha check and positioning.
				return;
			}
			else if (this.lover.Controller && this.lover.Controller.ACTControler && this.state != this.lover.Controller.ACTControler.State && this.player.Controller && this.player.Controller.ACTControler)
			{
				// Reached only when the partner's state differs from the last recorded one; the
				// player's controller is disabled before its mount fields and clip are
				// overwritten.
				this.player.Controller.enabled = false;
				this.player.Controller.ACTControler.MountAnimation = this.lover.Controller.ACTControler.MountAnimation;
				this.player.Controller.ACTControler.MountType = this.lover.Controller.ACTControler.MountType;
				this.player.Controller.ACTControler.SetImmediately(this.lover.Controller.ACTControler.CurClipName);
				this.state = this.player.Controller.ACTControler.State;
			}
		}

		if(player != null && player.Controller != null)
		{
			if(TemControl == null)
			{
				TemControl = player.Controller as ActionControler;
			}
			if(TemControl != null)
			{
				TemControl.CheackAlpha();
			}
		}
		else
		{
			TemControl = null;
		}
		if (this.to)
		{
			base.transform.position = this.to.position;
			if (this.lover != null && this.lover.GoBase != null)
		    {
		        base.transform.eulerAngles = this.lover.GoBase.transform.eulerAngles;
		    }
		}
		else if (this.lover != null && this.lover.GoMount)
		{
			// Once found, the bone stays cached and only position and rotation are copied.
			this.to = this.lover.GoMount.transform.Find(this.lover.GetVo().mountBonePath1);
		}
	}
}
