/*
 * Holds a combat figure's data: attributes in AllAtts keyed by PropertyConst and wrapped in
 * UlongMixer, current hp and mp, buffs, and the flags and end times the buff code sets. Every
 * typed attribute property reads through GetAttrValueById, which treats a missing key as 0. Writes
 * go through SetAttrValueById, which updates the existing mixer or adds one. The setAttr methods
 * fill the table from a server PBaseAttr, from another role (scaled or added), or from a computed
 * dictionary, and can reset current hp and mp to the new maxima. Listeners hear changes through
 * DataUpdate.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using com.game.data;
using com.game.module.test;
using com.game.module.Meditation;
using com.game.Public.Message;
using Com.Game.Module.Buff;
using PCustomDataType;

namespace com.game.vo
{
	/// <summary>
	/// 角色数据基类: 属性、血蓝、buff 与数据变化通知
	/// </summary>
	public class BaseRoleVo : DisplayVo
	{
		public const int DATA_HP_UPDATE = 1;

		public delegate void MeMonsterDataUpateHandler(int code);

		/// <summary>
		/// 显示对象监听数据变化
		/// </summary>
		public MeMonsterDataUpateHandler DataUpdatedHandler;

		/// <summary>
		/// 全部属性, 按属性id存放
		/// </summary>
		public Dictionary<PropertyConst, UlongMixer> AllAtts = new Dictionary<PropertyConst, UlongMixer>();

		public AttType AttType;

		public int Level;

		public uint FightPoint;

		public uint mapId;

		public ActionControler Controller;

		public uint StateFlag;

		public bool IsUnbeatable;

		public uint stiffOpp;

		public ulong CharmTargetID;

		public int CharmTargetType;

		/// <summary>
		/// Backs the virtual CurHp so subclasses can change what a set does. It is separate from
		/// Hp, which holds the full value from AllAtts.
		/// </summary>
		private ulong _curHp;

		/// <summary>
		/// Current mp is a plain field, unlike CurHp; resetHpMp sets it to Mp.
		/// </summary>
		public uint CurMp;

		/// <summary>
		/// AddBuff replaces any entry with the same id, so buffs added through it appear at most
		/// once per id.
		/// </summary>
		public List<BuffData> Buffer = new List<BuffData>();

		public Dictionary<uint, SysSkillRefineVo> refineDic = new Dictionary<uint, SysSkillRefineVo>();

		public float BuffAbsorbEndTime;
		public int BuffAbsorbValue;
		public uint buffAbsortId;
		public float BuffDamageShareEndTime;
		public float BuffDamageShareRate;
		public BaseRoleVo BuffDamageShareRole;
		public float BuffReflectEndTime;
		public bool BuffReflectHurtPercent;
		public int BuffReflectHurtValue;
		public float BuffSpreadEndTime;
		public uint BuffSpreadId;
		public uint BuffSpreadLvl;
		public int BuffSpreadPercent;
		public uint BuffSuckBloodBuffLevel;
		public float BuffSuckBloodEndTime;
		public float BuffSuckBloodRate;
		public float buffHurtMon;
		public float buffHurtMonEndTime;
		public uint buffHurtMonId;

		public virtual ulong CurHp
		{
			get
			{
				return _curHp;
			}
			set
			{
				_curHp = value;
			}
		}

		public ulong Hp
		{
			get { return GetAttrValueById(PropertyConst.hp); }
			set { SetAttrValueById(PropertyConst.hp, value); }
		}

		public uint Mp
		{
			// The uint cast keeps only the low 32 bits of the stored ulong.
			get { return (uint)GetAttrValueById(PropertyConst.mp); }
			set { SetAttrValueById(PropertyConst.mp, value); }
		}

		public uint AttPMin { get { return (uint)GetAttrValueById(PropertyConst.att_p_min); } }
		public uint AttPMax { get { return (uint)GetAttrValueById(PropertyConst.att_p_max); } }
		public uint AttMMin { get { return (uint)GetAttrValueById(PropertyConst.att_m_min); } }
		public uint AttMMax { get { return (uint)GetAttrValueById(PropertyConst.att_m_max); } }

		/// <summary>
		/// 按攻击类型取物攻或法攻
		/// </summary>
		public uint AttMin { get { return AttType == AttType.phy ? AttPMin : AttMMin; } }
		public uint AttMax { get { return AttType == AttType.phy ? AttPMax : AttMMax; } }
		public uint Att { get { return (uint)GetAttrValueById(PropertyConst.att); } }
		public uint Luck { get { return (uint)GetAttrValueById(PropertyConst.luck); } }
		public uint DefP { get { return (uint)GetAttrValueById(PropertyConst.def_p); } }
		public uint DefM { get { return (uint)GetAttrValueById(PropertyConst.def_m); } }
		public uint DefRe { get { return (uint)GetAttrValueById(PropertyConst.def_re); } }
		public uint Hit { get { return (uint)GetAttrValueById(PropertyConst.hit); } }
		public uint Dodge { get { return (uint)GetAttrValueById(PropertyConst.dodge); } }
		public uint Crit { get { return (uint)GetAttrValueById(PropertyConst.crit); } }
		public uint Flex { get { return (uint)GetAttrValueById(PropertyConst.flex); } }
		public uint HurtReP { get { return (uint)GetAttrValueById(PropertyConst.hurt_re_p); } }
		public uint HurtReM { get { return (uint)GetAttrValueById(PropertyConst.hurt_re_m); } }
		public uint HurtP { get { return (uint)GetAttrValueById(PropertyConst.hurt_p); } }
		public uint HurtM { get { return (uint)GetAttrValueById(PropertyConst.hurt_m); } }
		public uint HurtFireWall { get { return (uint)GetAttrValueById(PropertyConst.hurt_fire_wall); } }
		public uint HurtThunder { get { return (uint)GetAttrValueById(PropertyConst.hurt_thunder); } }
		public uint HurtIceFrost { get { return (uint)GetAttrValueById(PropertyConst.hurt_ice_frost); } }
		public uint RatioFireWall { get { return (uint)GetAttrValueById(PropertyConst.ratio_fire_wall); } }
		public uint RatioThunder { get { return (uint)GetAttrValueById(PropertyConst.ratio_thunder); } }
		public uint RatioIceFrost { get { return (uint)GetAttrValueById(PropertyConst.ratio_ice_frost); } }

		public ulong GetAttrValueById(PropertyConst id)
		{
			UlongMixer value;
			// A missing attribute reads as 0, so the typed properties never throw for an unset id.
			return AllAtts.TryGetValue(id, out value) ? value.Value : 0;
		}

		public ulong GetAttrValueById(int id)
		{
			// Int and uint ids are cast straight to PropertyConst; an id with no entry simply
			// reads 0.
			return GetAttrValueById((PropertyConst)id);
		}

		public ulong GetAttrValueById(uint id)
		{
			return GetAttrValueById((PropertyConst)id);
		}

		public void SetAttrValueById(PropertyConst id, ulong value)
		{
			UlongMixer mixer;
			// An existing mixer is updated in place, so the same object stays in AllAtts.
			if (AllAtts.TryGetValue(id, out mixer))
			{
				mixer.Value = value;
			}
			else
			{
				AllAtts.Add(id, new UlongMixer(value));
			}
		}

		/// <summary>
		/// 用服务器下发的属性覆盖本地属性; resetCur 为 true 时当前血蓝取属性里的值
		/// </summary>
		public void setAttrByPBase(PBaseAttr attr, bool resetCur)
		{
			// hp and mp take the full values; the current ones change only when resetCur is set.
			SetAttrValueById(PropertyConst.hp, attr.hpFull);
			SetAttrValueById(PropertyConst.mp, attr.mpFull);
			SetAttrValueById(PropertyConst.att_p_min, attr.attPMin);
			SetAttrValueById(PropertyConst.att_p_max, attr.attPMax);
			SetAttrValueById(PropertyConst.att_m_min, attr.attMMin);
			SetAttrValueById(PropertyConst.att_m_max, attr.attMMax);
			SetAttrValueById(PropertyConst.luck, attr.luck);
			SetAttrValueById(PropertyConst.def_p, attr.defP);
			SetAttrValueById(PropertyConst.def_m, attr.defM);
			SetAttrValueById(PropertyConst.def_re, attr.defRe);
			SetAttrValueById(PropertyConst.hit, attr.hit);
			SetAttrValueById(PropertyConst.dodge, attr.dodge);
			SetAttrValueById(PropertyConst.crit, attr.crit);
			SetAttrValueById(PropertyConst.flex, attr.flex);
			SetAttrValueById(PropertyConst.hurt_re_p, attr.hurtReP);
			SetAttrValueById(PropertyConst.hurt_re_m, attr.hurtReM);
			// hurt_re, hurt, hurt_final and speed have no typed property above and are read by id.
			SetAttrValueById(PropertyConst.hurt_re, attr.hurtRe);
			SetAttrValueById(PropertyConst.hurt_p, attr.hurtP);
			SetAttrValueById(PropertyConst.hurt_m, attr.hurtM);
			SetAttrValueById(PropertyConst.hurt, attr.hurt);
			SetAttrValueById(PropertyConst.hurt_final, attr.hurtFinal);
			SetAttrValueById(PropertyConst.speed, attr.speed);
			SetAttrValueById(PropertyConst.hurt_fire_wall, attr.hurtFireWall);
			SetAttrValueById(PropertyConst.hurt_thunder, attr.hurtThunder);
			SetAttrValueById(PropertyConst.hurt_ice_frost, attr.hurtIceFrost);
			FightPoint = (uint)attr.fightPoint;
			if (resetCur)
			{
				CurHp = attr.hpCur;
				CurMp = attr.mpCur;
			}
		}

		/// <summary>
		/// 以 src 的属性乘以 ratio 作为自己的属性 (镜像/分身)
		/// </summary>
		public void setAttrWithDiv(BaseRoleVo src, float ratio, bool resetCur)
		{
			AllAtts.Clear();
			foreach (KeyValuePair<PropertyConst, UlongMixer> item in src.AllAtts)
			{
				// Each value is scaled through float and truncated; for example (ulong)(1000 *
				// 0.5f) gives 500. New mixers are made, so no mixer is shared with src.
				AllAtts.Add(item.Key, new UlongMixer((ulong)(item.Value.Value * ratio)));
			}
			AttType = src.AttType;
			if (resetCur)
			{
				// Current hp and mp become the new full values.
				resetHpMp();
			}
		}

		/// <summary>
		/// 复制 src 的属性
		/// </summary>
		public void setAttr(BaseRoleVo src, bool resetCur)
		{
			setAttrWithDiv(src, 1f, resetCur);
		}

		/// <summary>
		/// 把 other 的属性加到自己身上
		/// </summary>
		public void setAttrByAdd(BaseRoleVo other)
		{
			foreach (KeyValuePair<PropertyConst, UlongMixer> item in other.AllAtts)
			{
				// Attributes only other has are added from 0; attributes only this role has stay
				// untouched.
				SetAttrValueById(item.Key, GetAttrValueById(item.Key) + item.Value.Value);
			}
		}

		/// <summary>
		/// 用计算好的属性表替换全部属性
		/// </summary>
		public void setAttrByDict(Dictionary<PropertyConst, int> dict)
		{
			AllAtts.Clear();
			foreach (KeyValuePair<PropertyConst, int> item in dict)
			{
				// Negative values are stored as 0 rather than going through the ulong cast.
				AllAtts.Add(item.Key, new UlongMixer((ulong)Math.Max(0, item.Value)));
			}
		}

		/// <summary>
		/// 属性 type 先按万分比 percent 增加, 再加 value
		/// </summary>
		public void AddAttrById(int type, int percent, int value)
		{
			PropertyConst id = (PropertyConst)type;
			ulong now = GetAttrValueById(id);
			// percent is in ten-thousandths. For example, now 2000, percent 500 and value 30 give
			// 2000 * 10500 / 10000 + 30 = 2130. The multiply comes before the divide, in long, and
			// a result below 0 is stored as 0.
			SetAttrValueById(id, (ulong)Math.Max(0L, (long)now * (10000 + percent) / 10000 + value));
		}

		/// <summary>
		/// 只按 ratio 缩放自身属性
		/// </summary>
		public void setAttrWithDiv(float ratio, bool resetCur)
		{
			setAttrWithDiv(this, ratio, resetCur);
		}

		public void resetHpMp()
		{
			// Hp and Mp are the full values held in AllAtts.
			CurHp = Hp;
			CurMp = Mp;
		}

		public virtual void DataUpdate(int code)
		{
			// Null while no one listens.
			if (DataUpdatedHandler != null)
			{
				DataUpdatedHandler(code);
			}
		}

		public int BufferCount
		{
			get { return Buffer.Count; }
		}

		public BuffData GetBuff(int index)
		{
			// An index outside 0 to BufferCount - 1 throws, as List indexing does.
			return Buffer[index];
		}

		public BuffData GetBuffForBuffId(uint id)
		{
			// Returns the first buff with this id, or null when there is none.
			return Buffer.Find(b => b.id == id);
		}

		public List<BuffData> FindtBuffAll(Predicate<BuffData> match)
		{
			return Buffer.FindAll(match);
		}

		public void AddBuff(BuffData buff)
		{
			// Removing same-id entries first makes re-adding a buff replace it, moved to the end
			// of the list.
			Buffer.RemoveAll(b => b.id == buff.id);
			Buffer.Add(buff);
		}

		public bool removeBuff(uint id)
		{
			// True when at least one entry was removed.
			return Buffer.RemoveAll(b => b.id == id) > 0;
		}

		/// <summary>
		/// 100033 魅惑
		/// </summary>
		public bool IsCharm()
		{
			return GetBuffForBuffId(100033) != null;
		}

		/// <summary>
		/// 100007 昏睡
		/// </summary>
		public bool isSleep()
		{
			return GetBuffForBuffId(100007) != null;
		}

		/// <summary>
		/// 眩晕、石化、定身、昏睡或冰冻 (state flag 16) 时不能移动
		/// </summary>
		public bool IsNoMove()
		{
			// Any of these attributes above 0, or the bit with value 16 in StateFlag, blocks
			// movement.
			return GetAttrValueById(PropertyConst.dizzy) > 0 || GetAttrValueById(PropertyConst.petrifact) > 0 || GetAttrValueById(PropertyConst.bondage) > 0
				|| GetAttrValueById(PropertyConst.sleep_bf) > 0 || (StateFlag & 16) != 0;
		}

		/// <summary>
		/// 无敌时不受 debuff
		/// </summary>
		public bool IsImmunity()
		{
			// Reports IsUnbeatable alone; SetUnbeatFlag sets it, and nothing in this class clears
			// it.
			return IsUnbeatable;
		}

		public void SetUnbeatFlag()
		{
			IsUnbeatable = true;
		}

		/// <summary>
		/// 隐身: the hidden state attribute is set while a hiding buff lasts
		/// </summary>
		public bool isHide()
		{
			return GetAttrValueById(PropertyConst.hidden) > 0;
		}

		/// <summary>
		/// 只有自己的打坐状态由服务器下发
		/// </summary>
		public bool IsMeditation()
		{
			// Only the own role, MeVo.instance, can count as meditating; every other role gives
			// false.
			return this == MeVo.instance && Singleton<MeditationMode>.Instance.IsOnMeditation;
		}
	}
}
