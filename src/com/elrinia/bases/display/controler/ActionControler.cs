/*
 * Moves a map entity toward a 2D target on the x/z plane, one step per frame. Move drives each
 * frame: it turns the entity gradually toward its heading, advances it through Forward, and when a
 * target is reached takes the next queued path node or stops. Targets are set by MoveTo,
 * SetMovePath (a queue of nodes in hundredths of a unit), MoveByAngle (one grid step in a
 * direction) or SetAutoRunEndPosition. StopWalk ends movement, fires the end callback and, for the
 * local player or a pet, sends the final position to the server. Render re-checks model
 * transparency whenever the position has changed since the last check.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using com.game;
using com.game.autoroad;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using Com.Game.Module.Copy;
using com.game.module.map;
using com.game.module.test;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.Convoy;
using com.game.module.marry;
using com.game.module.main;
using UnityEngine;
using com.net;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.character.State;
using com.elrinia.bases.display.vo;
using com.elrinia.bases.display;
using com.game.vo;
using PCustomDataType;
using System;

namespace com.elrinia.bases.display.controler {
	public class ActionControler : BaseControler {
		/// <summary>
		/// Current walk target: x holds world x and y holds world z, since movement ignores height.
		/// </summary>
		protected Vector2 Target;
		private MoveEndCallback _moveEndCallback;
		public MoveEndCallback EndCallback
        {
            get { return _moveEndCallback; }
            set { _moveEndCallback = value; }
        }

        /// <summary>
        /// Degrees turned per frame while smoothing a turn from SmoothAngleChange;
        /// SmoothAngleChangeByAngle turns at half this rate.
        /// </summary>
        private static readonly float SmoothSpeed = 12f;
        private int ice;
        //移动速度
        public int MoveSpeed
        {
            // Divided by 1000 in Forward to give units per second before multipliers; the default
            // 3888 gives 3.888 units per second at a ratio of 1 with no bonuses. Zero makes Move,
            // MoveTo and PathMoveto return at once.
            get { return ice; }
            set { ice = value; }
        }

        /// <summary>
        /// Base multiplier for speed; mount and buff rates are added to it, not multiplied.
        /// </summary>
        private float _moveSpeedRadio = 1f;

        public float MoveSpeedRadio
        {
            get { return _moveSpeedRadio; }
            set { _moveSpeedRadio = value; }
        }

        public ActionControler()
        {
            MoveSpeed = 3888;
        }

        /// <summary>
        /// 坐骑移动速度加成比例
        /// </summary>
        public float MountMoveSpeed
        {
            get
            {
                // Counts only when the current map shows mounts; otherwise it adds nothing to the
                // speed sum in Forward.
                if (MapParser.Instance.IsShowMount && Me != null)
                {
                    return Me.GetVo().MountSpeed;
                }
            return 0;
            }
        }

        /// <summary>
        /// buff移动速度加成比例
        /// </summary>
        public float BuffMoveSpeedRate
        {
            get
            {
                // The buff expires by comparing real time since startup with its end time, so it
                // stops counting without any reset.
                if (Me != null && Time.realtimeSinceStartup < Me.GetVo().BuffMoveSpeedEndTime)
                {
                    return Me.GetVo().BuffMoveSpeedRate;
                }
                return 0;
            }
        }

        private bool _isWalking;

        //移动状态
        public bool IsWalking
        {
            get { return _isWalking; }
            set { _isWalking = value; }
        }

        //自动走路设置
        private bool AutoRun;

        /// <summary>
        /// y is always 0; Move compares this against the transform position, so a nonzero model
        /// height also counts toward the arrival distance.
        /// </summary>
        private Vector3 AutoRunEndPosition;
		//移动路劲设置
		public Vector3 SetAutoRunEndPosition(float x,float z)
		{
			// Move only acts on this target while no other walk is running and isCanMove allows
			// it.
			AutoRunEndPosition.x=x;
			AutoRunEndPosition.y=0;
			AutoRunEndPosition.z=z;

            AutoRun = true;
            return AutoRunEndPosition;
		}

		Vector3 cVector3;
	    public bool IsSmoothAngle;
		private float _currentSmoothSpeed = SmoothSpeed;
		private float _moveAngle;
		private float _currentMovedAngle;
		private float _nowAngle;
		private float _destAngle;
        private bool _useRunAction =false;
		/// <summary>
		/// Runs once per frame. The smooth turn advances a fixed angle per call, not per second.
		/// For example, _moveAngle 30 with step 12 gives 12, 24, then 36, which passes 30, so the
		/// rotation snaps to _destAngle. Auto-run then picks a strategy from the squared distance:
		/// under 0.1 it ends, up to 10 it walks straight there, and beyond that it hands off to
		/// AutoRoad.
		/// </summary>
		protected override void Move()
		{
			if (MoveSpeed==0)
			{
				return;
			}
			if (IsSmoothAngle)
			{
                // The run animation is forced during a turn only when SmoothAngleChangeByAngle
                // marked the turn as wider than 75 degrees.
                if (GetMeVo()!=null && GetMeVo().Type != 200 && ACTControler != null && ACTControler.State != 1 && _useRunAction)
				{
					ACTControler.SetState(StateName.run);
				}
				_currentMovedAngle +=(_currentSmoothSpeed);
				transform.rotation = Quaternion.AngleAxis(_nowAngle + _currentMovedAngle, Vector3.up);
				if ((_currentMovedAngle < 0 && _currentMovedAngle <= _moveAngle) || (_currentMovedAngle > 0 && _currentMovedAngle >= _moveAngle))
				{
					IsSmoothAngle = false;
					transform.rotation = Quaternion.AngleAxis(_destAngle, Vector3.up);
				}
			}

			if (IsWalking&&ACTControler!=null)
			{
                MoveForward();
            }
			else if (ACTControler != null && ACTControler.State == StateName.run&&!IsSmoothAngle)
			{
				ACTControler.SetState(StateName.idel);
			}

			//自动寻路
			if (IsWalking == false && AutoRun && isCanMove ())
			{
				var sqr=(AutoRunEndPosition - transform.position).sqrMagnitude;
				if (sqr < 0.1)
				{
					AutoRun = false;
				}
				else if (sqr <= 10)
				{
					MoveTo(AutoRunEndPosition.x, AutoRunEndPosition.z, null, true);
				}
				else
				{
					AutoRoad.intance.moveTo(this, AutoRunEndPosition);
				}
			}


            // The low path is checked first. If it is in range, it sets tips and goodsId and
            // returns, which skips the high check. If it is out of range, it clears ShowTips, but
            // an in-range high path can set it again.
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_low != null)
            {
                if (IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_low))
                {
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 100021;
                    return;
                }
                else
                {
                    Singleton<DiggerModle>.Instance.ShowTips = false;
                }
            }

            if (Singleton<DiggerModle>.Instance.CurRunPathVo_High != null)
            {
                if (IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_High))
                {
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 100022;
                    return;
                }
                else
                {
                    Singleton<DiggerModle>.Instance.ShowTips = false;
                }
            }

		}

		/// <summary>
		/// Arrival is tested per axis with a 0.01 tolerance after the step. MoveFromPath then loads
		/// the next queued node, and only an empty queue ends the walk.
		/// </summary>
		protected virtual void MoveForward()
		{
			Forward();
            if (Math.Abs(transform.position.x-Target.x)<0.01f&& Math.Abs(transform.position.z - Target.y) < 0.01f)
            {
                if (!MoveFromPath(this))
                {
                    StopWalk();
                }
            }
        }

		/// <summary>
		/// Checks run in order and the first match wins. The states with code 1, fly or Mount
		/// always move, as do skills that allow movement. Elf and convoy AIs decide by their own
		/// flag. A floating entity is blocked. Otherwise, walk state moves only a PlayerVo whose
		/// job is 1.
		/// </summary>
		private bool isMoveOn()
		{
			if (ACTControler.State == 1)
			{
				return true;
			}
			if (ACTControler.State == StateName.fly || ACTControler.State == StateName.Mount)
			{
				return true;
			}
			//技能移动
			if (SkillController != null && SkillController.SkillCanMove)
			{
				return true;
			}

			var ec = AiController as ElfAiController;
			if (ec != null)
			{
				return ec.Move;
			}
			var cc = AiController as ConvoyAiController;
			if (cc != null)
			{
				return cc.Move;
			}

			var monster = Me.GetMeVoByType<MonsterVo>();

			if (this.MoveController != null && this.MoveController.IsFloating)
			{
				return false;
			}

			
			if (ACTControler.State != StateName.walk)
				return false;
			var playervo = Me.GetMeVoByType<PlayerVo>();
			if (playervo != null && playervo.job == 1)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Speed is scaled by |cos| of the angle between the facing and the vector from the target
		/// back to the entity. Facing the target gives 180 degrees, so the factor is 1. Facing 60
		/// degrees off gives 120 degrees, so the factor is 0.5.
		/// </summary>
		protected virtual void Forward()
		{
			if (isMoveOn() == false)
			{
				IsWalking = false;
				return;
			}
			var curvec2 = new Vector2(transform.position.x, transform.position.z);
			float angle = Vector3.Angle(transform.forward, new Vector3(curvec2.x - Target.x, 0.0f, curvec2.y - Target.y));
			// An exact zero cosine would give zero speed and stall the walk, so the angle is
			// replaced by 45 degrees, giving a factor of about 0.707.
			if (Math.Cos(angle * Math.PI / 180) == 0)
			{
				angle = 45;
			}
			var curSpeed = 0f;
			var playervo = Me.GetMeVoByType<PlayerVo>();
			if (playervo != null)
			{
				// Entities with a fairy value, and the local player while convoying, move at a
				// fixed 3 units per second times the cosine factor and ignore all multipliers.
				if (playervo.fairy != 0 || (playervo is MeVo && Singleton<ConvoyMode>.Instance.IsConvoying))
				{
					//精灵或者自己时 并且押送任务时
					curSpeed = (float)Math.Abs(3 * Math.Cos(angle * Math.PI / 180));
				}
				else
				{
					curSpeed = (float)Math.Abs((MoveSpeedRadio + MountMoveSpeed+ BuffMoveSpeedRate) * MoveSpeed/1000 * Math.Cos(angle * Math.PI / 180));
				}
			}
			else
			{
				curSpeed = (float)Math.Abs((MoveSpeedRadio + MountMoveSpeed + BuffMoveSpeedRate) * MoveSpeed / 1000 * Math.Cos(angle * Math.PI / 180));
			}	
			// MoveTowards never overshoots, so the per-axis arrival test in MoveForward is
			// eventually met. Height is forced to 0.
			var newv2 = Vector2.MoveTowards(curvec2, Target, Time.deltaTime * curSpeed);
			var nowPos = new Vector3(newv2.x, 0.0f, newv2.y);
			transform.position = nowPos;


        }
		/// <summary>
		/// Sets a single target and replaces any end callback. The entity turns toward the target
		/// when asked, and always when it is not the local player; the local player otherwise keeps
		/// its facing, for example one already set by MoveByAngle.
		/// </summary>
		public override void MoveTo(float x,float y, MoveEndCallback callback = null, bool isLookAt = false)
		{
			if (MoveSpeed == 0)
			{
				return;
			}
			Target.x = x;
			Target.y = y;

			if (isLookAt || Me.GetVo().Id != MeVo.instance.Id)
			{
				cVector3.x = x;
				cVector3.z = y;
                cVector3.y = transform.position.y;
				SmoothAngleChange(cVector3);
			}
            EndCallback = callback;
            if (ACTControler != null)
			{
				ACTControler.SetState(1);
			}
            IsWalking = true;
		}

		/// <summary>
		/// Normalises the current yaw into [-180, 180]. Differences under 6 degrees snap at once.
		/// Larger ones take the short way round at 6 degrees per frame: from 170 to -170 the raw
		/// -340 becomes +20.
		/// </summary>
		public void SmoothAngleChangeByAngle(int angle)
		{
			float i;
			var rotation = transform.rotation;
			var angles = rotation.eulerAngles;
			i = angles.y;
			while (i > 180)
			{
				i -= 360f;
			}
			while (i < -180)
			{
				i += 360f;
			}
			float angle2 = angle;
			if (Math.Abs(angle2 - i) < SmoothSpeed / 2)
			{
				transform.rotation = Quaternion.AngleAxis(angle2, Vector3.up);
				IsSmoothAngle = false;
				return;
			}
			_destAngle = angle2;
			_nowAngle = i;
			IsSmoothAngle = true;
			_currentMovedAngle = 0;
			_moveAngle = angle2 - i;
			if (_moveAngle < -180)
			{
				_moveAngle += 360;
			}
			else if (_moveAngle > 180)
			{
				_moveAngle -= 360;
			}
            // Wide turns use the run animation during the turn itself; Move reads this flag.
            _useRunAction = Math.Abs(_moveAngle)>75;
			_currentSmoothSpeed = _moveAngle > 0 ? SmoothSpeed / 2 : -SmoothSpeed / 2;
		}

		/// <summary>
		/// Turns toward a world point. Points closer than 0.01 units leave the facing unchanged.
		/// </summary>
		public void SmoothAngleChange(Vector3 target)
		{
			var heading = target - transform.position;
			if (heading.sqrMagnitude < 0.0001f)
			{
				IsSmoothAngle = false;
				return;
			}

            
            //玩家(非精灵、非护送NPC)直接转向
            var vo = Me.GetVo();
            // Ordinary players face the target instantly, and SkillController.moveAngle is kept
            // equal to the new yaw.
            if (vo is PlayerVo && !(vo is ElfVo) && !(vo is ConvoyTaskVo))
            {
                transform.LookAt(target);
                this.SkillController.moveAngle = this.transform.rotation.eulerAngles.y;
                this.IsSmoothAngle = false;
                return;
            }


          
		    var quaternion = transform.rotation;
			var euler = quaternion.eulerAngles;
			var curAngle = euler.y;
			while (curAngle > 180)
			{
				curAngle -= 360f;
			}
			while (curAngle < -180)
			{
				curAngle += 360f;
			}
			// Vector3.Angle is unsigned, so the cross product's y sign sets the direction, giving
			// a signed yaw measured from +z.
			float destAngle = Vector3.Angle(Vector3.forward, target - transform.position);
			Vector3 cross = Vector3.Cross(Vector3.forward, target - transform.position);
			if (cross.y <= 0)
			{
				destAngle = -destAngle;
			}
			// Within one step (12 degrees) the entity looks at the target directly instead of
			// smoothing.
			if (Math.Abs(destAngle - curAngle) < SmoothSpeed)
			{
                _destAngle = destAngle;
                transform.LookAt(target);
				IsSmoothAngle = false;
				return;
			}
			_destAngle = destAngle;
			_nowAngle = curAngle;
			IsSmoothAngle = true;
			_currentMovedAngle = 0;
			_moveAngle = destAngle - curAngle;
			if (_moveAngle < -180)
			{
				_moveAngle += 360;
			}
			else if (_moveAngle > 180)
			{
				_moveAngle -= 360;
			}
			_currentSmoothSpeed = _moveAngle > 0 ? SmoothSpeed : -SmoothSpeed;
		}

        /// <summary>
        /// Clears walking and auto-run. The callback is detached before it is invoked, so a
        /// callback that starts a new walk with its own callback keeps it. Pass false to drop the
        /// callback without calling it.
        /// </summary>
        public void StopWalk(bool callEndBack = true)
		{
			IsWalking = false;
            AutoRun = false;

			if (isMoveOn())
			{
				ACTControler.SetImmediately("idel");
            }
            var monster1 = Me.GetMeVoByType<MonsterVo>();
            // Monsters whose MonsterVO type is 6 keep their queued path nodes after stopping.
            if (monster1 == null || monster1.MonsterVO.type != 6)
            {
                paths.Clear();
            }
			if (callEndBack)
			{
				var callback = EndCallback;
				EndCallback = null;
				if (callback != null)
				{
					callback(this);
				}
			}
            else {
				EndCallback = null;
			}

            // For the local player only, pending copy-opening and auto-road flags end with the
            // walk.
            if (Me.GetVo().Id == MeVo.instance.Id)
            {
                Singleton<CopyMode>.Instance.IsRunOpenCopy = false;
                AutoRoad.intance.isRoading = false;
            }

            if (MapParser.Instance.NeedSyn)
            {
                if (Me.GetVo() == MeVo.instance)
                {
                    // Positions go to the server as hundredths of a unit truncated to ushort: x
                    // 12.345 is sent as 1234.
                    SendRoleMovePath((ushort)(transform.position.x * 100), (ushort)(transform.position.z * 100));
                }
                else if (Me.Type == EntityType.ELFMAN)
                {
                    var aipet = Me.Controller.AiController as PetAiController;
                    if (aipet != null && aipet.needSendPosition)
                    {
                        aipet.SendPosition(transform.position.x, transform.position.z);
                    }
                }
            }
		}
        

		public void ChangeSpeed(int speed)
		{
			MoveSpeed = speed;
		}

		public void SetMoveAvartarSpeed(float radio)
		{
			ACTControler.SetActionSpeed("run", radio);
		}

        public override void Dispose()
		{
			_moveEndCallback = null;
			base.Dispose();
		}


        //碰撞检测
        public void CheackAlpha()
        {
            // Only the listed entity types change transparency. The position is recorded so that
            // Render calls again only after movement.
            var vo = Me.GetVo();
            if (vo == null ||
                (vo.Type != 100
                && vo.Type != 101
                && vo.Type != EntityType.ELFMAN
                && vo.Type != 403
                && vo.Type != EntityType.ELFMAN_CONVOY
                && vo.Type != 705)
            )
            {
                return;
            }

            nowx = transform.position.x;
            nowz = transform.position.z;
            var alpha = 1.0f;
            // A model becomes 30 percent opaque on half-transparent tiles, or when it is the local
            // player and hidden.
            if (MapParser.Instance.isHalf_Transparent(nowx, nowz)
                || (AppMap.Instance.me == Me
                    && (Me.GetMeVoByType<BaseRoleVo>() != null && Me.GetMeVoByType<BaseRoleVo>().isHide())
                )
                )
            {
                alpha = 0.3f;
            }
            // The model effect is applied only when the value changes, not every frame.
            if (curAlpha != alpha)
            {
                curAlpha = alpha;
                ModelEffectManager.ChangeAlpha(gameObject, alpha);
            }
        }

        protected override void Render()
        {
            if (nowx != transform.position.x || nowz != transform.position.z)
            {
                CheackAlpha();
            }
        }

		#region 移动处理

		/// <summary>
		/// Entities flagged IsNoMove can never move. Otherwise idle, run, ridgag and none states
		/// allow movement, as do skills that permit it.
		/// </summary>
		public bool isCanMove()
		{
			var brvo = Me.GetMeVoByType<BaseRoleVo>();

			if (brvo != null && brvo.IsNoMove())
			{
				return false;
			}

			if (ACTControler.State == StateName.idel || ACTControler.State == StateName.run || ACTControler.State == StateName.ridgag || ACTControler.State == StateName.none)
			{
				return true;
			}
			if (SkillController != null && SkillController.SkillCanMove)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the skill angle even when movement is refused, so skills aim along the input
		/// direction regardless.
		/// </summary>
		public virtual void MoveByAngle(float angle, bool isButtonPress = false)
		{
			if (dismissMove || transform == null)
				return;
			SkillController.moveAngle = angle;
			if (isCanMove())
			{
				Singleton<MainView>.Instance.CloseRoleMenu();
				paths.Clear();
				//角色朝向角度
				var temp = transform.rotation;
				// The rotation is saved first; if the step ahead is blocked, the old facing is
				// restored.
				Me.ChangeAngle(angle);
				if (!checkMove(angle, !isButtonPress))
				{
					transform.rotation = temp;
				}

				if(Me.GetVo().Id == MeVo.instance.Id)
					AutoRoad.intance.ClearRoadPath();

				// Position sync for the local player is limited to once per 0.25 seconds, and it
				// sends the point one step ahead only if that point is walkable.
				if (Me.GetVo().Id == MeVo.instance.Id && MapParser.Instance.NeedSyn && Time.time - curTime > 0.25)
				{
					sendAngle = angle;
					curTime = Time.time;
					var v3 = this.transform.position + this.transform.forward * 0.62225395f;
					if (MapParser.Instance.isCanMove(v3.x, v3.z))
					{
						SendRoleMovePath((ushort)(v3.x * 100), (ushort)(v3.z * 100));
					}
				}

			}
		}

		/// <summary>
		/// nowx and nowz hold the position at the last transparency check; curTime is the time of
		/// the last throttled sync.
		/// </summary>
		float nowx, nowz;
		float curTime = 0;
		float sendAngle = 0;
		private bool checkMoveByTile(int x, int z)
		{
			if (MapParser.Instance.isCanMoveByTile(x, z))
			{
				MoveTo(x * 0.62225395f, z * 0.62225395f);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tests one fixed-length step along the current facing and starts a MoveTo there if the
		/// map allows it.
		/// </summary>
		private bool checkMove(float angle, bool arround = true)
		{
			var v3 = this.transform.position + this.transform.forward * 0.62225395f;

			if (MapParser.Instance.isCanMove(v3.x, v3.z))
			{
				MoveTo(v3.x, v3.z);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Last position sent to the server, used to drop repeated sends of the same point.
		/// </summary>
		PPath curPath = new PPath();
		public bool dismissMove = false;

		/// <summary>
		/// Records the final node so that a later single-point send of the same point is skipped.
		/// </summary>
		private void SendRoleMovePaths(List<PPath> list)
		{
			curPath.x = list[list.Count - 1].x;
			curPath.y = list[list.Count - 1].y;
			Singleton<MapMode>.Instance.SendRoleMovePath(list);
		}

		private void SendRoleMovePath(ushort x, ushort y)
		{
            if (Singleton<MarryMode>.Instance.IsOnMarryStroy)
            {
            return;
            }

			// Duplicates are skipped except for (0, 0), which is sent every time.
			if (curPath.x == x && curPath.y == y && (x != 0 || y != 0))
			{
				return;
			}

			curPath.x = x;
			curPath.y = y;
			Singleton<MapMode>.Instance.SendRoleMovePath(new PPath[] { curPath });
		}

		#endregion


		#region 自动寻路

		public BaseRoleVo GetMeVo()
		{
			return Me.GetVo() as BaseRoleVo;
		}

		public T GetMeVoByType<T>() where T : DisplayVo
		{
			return Me.GetVo() as T;
		}

		/// <summary>
		/// 自动寻路设置
		/// </summary>
		public List<PPath> paths = new List<PPath>();

		/// <summary>
		/// Copies the nodes into this.paths, syncs them according to entity type, then starts
		/// toward the first node.
		/// </summary>
		public void SetMovePath(List<PPath> paths, MoveEndCallback endCallback = null)
		{
			if (dismissMove)
				return;
			this.paths.Clear(); //为了解决第一个坐标点移动不了的问题
			this.paths.AddRange(paths);
			EndCallback = endCallback;
			// Node coordinates are hundredths of a unit passed through short, so x 1234 becomes
			// 12.34 and values above 32767 turn negative.
			if (paths != null && paths.Count > 0)
			{
                if (MapParser.Instance.NeedSyn)
                {
                    if (Me.GetVo() == MeVo.instance)
                    {
                        SendRoleMovePaths(paths);
                    }
                    else if (Me.Type == EntityType.ELFMAN)
                    {
                        var aipet = Me.Controller.AiController as PetAiController;
                        if (aipet != null && aipet.needSendPosition) aipet.SendPosition((short)paths[paths.Count - 1].x / 100f,
                         (short)paths[paths.Count - 1].y / 100f);
                    }
                    else if (Me.Type == EntityType.ELFMAN_CONVOY)
                    {
                        var elfVo = Me.GetMeVoByType<ElfVo>();
                        if (elfVo.Id == MeVo.instance.Id)
                        {
                            Singleton<MapMode>.Instance.SendElfPath(paths);
                        }
                        else
                        {
                            (AiController as ElfAiController).Move = true;
                        }
                    }
                }
                var path = paths[0];
				// Here paths is the parameter, so this removes the node from the caller's list;
				// this.paths keeps its own copy.
				paths.RemoveAt(0);
				PathMoveto((short)path.x / 100f, (short)path.y / 100f, true);
			}
		}

		/// <summary>
		/// Same as MoveTo, except the end callback is left alone, so the callback from SetMovePath
		/// survives every node hop.
		/// </summary>
		private void PathMoveto(float x, float y, bool isLookAt, bool sendMessage = true)
		{
			if (MoveSpeed == 0)
			{
				return;
			}
			Target.x = x;
			Target.y = y;

			if (isLookAt || Me.GetVo().Id != MeVo.instance.Id)
			{
				cVector3.x = x;
				cVector3.z = y;
                cVector3.y = transform.position.y;
				SmoothAngleChange(cVector3);
			}
			if (ACTControler != null)
			{
				ACTControler.SetState(1);
			}
			IsWalking = true;
		}

		/// <summary>
		/// Advances only this controller's own queue, and returns false when the queue is empty so
		/// the caller can stop.
		/// </summary>
		protected bool MoveFromPath(BaseControler bc)
		{
			if (bc == this && paths != null && paths.Count > 0)
			{
				var path = paths[0];
				paths.RemoveAt(0);
				PathMoveto((short)path.x / 100f, (short)path.y / 100f, true, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tests the local player's position, not this entity's, against the given point on the
		/// same map. The position is offset by 0.5 and scaled by 1.6070609f into the point's
		/// coordinates, then must be within 5 units.
		/// </summary>
		protected bool IsMoveTarget(RunPathVo curPathVo)
		{
			if (curPathVo.MapId == MeVo.instance.mapId && AppMap.Instance.me.Controller != null)
			{
				Mex = (AppMap.Instance.me.Controller.transform.position.x + 0.5f)* 1.6070609f;
				Mey = (AppMap.Instance.me.Controller.transform.position.z + 0.5f)* 1.6070609f;
				if (Vector3.Distance(new Vector3(curPathVo.x, 0, curPathVo.y), new Vector3(Mex, 0, Mey)) <= 5f)
				{
					return true;
				}
				return false;
			}
			return false;
		}
		
		/// <summary>
		/// Last converted local-player coordinates from IsMoveTarget; no other member reads them.
		/// </summary>
		private float Mex;
		private float Mey;
		#endregion
	}
}
