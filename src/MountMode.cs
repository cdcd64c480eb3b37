/*
 * Keeps the client-side copy of the player's mounts and tells listeners when it changes.
 * Server-reply handlers such as OnMountList, OnGetMount, OnRide, OnFeed and OnMountEvolve write
 * into MountList, then send an UPDATE_* code through DataUpdate or DataUpdateWithParam. Red-dot
 * state comes from MountList and bag counts through three checks: activating an unowned mount,
 * raising a star, and training. Fight points are built from SysMount rows and from SysMountStar
 * rows keyed by mountId*100+star. OrgMountID and OrgMountGrade remember which mount to ride, and
 * MountReset uses them to mount the hero again, or picks the strongest owned mount when none is
 * remembered.
 */
using System;
using System.Collections.Generic;
using XLua;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using com.elrinia.bases.display.vo;

[Hotfix(HotfixFlag.Stateless)]
public class MountMode : BaseMode<MountMode>
{
	/// <summary>
	/// Byte codes passed to DataUpdate/DataUpdateWithParam to name which part of the mount data
	/// changed.
	/// </summary>
	public const byte UPDATE_MOUNTLIST = 1;
	public const byte UPDATE_MOUNT = 2;
	public const byte UPDATE_STAR = 3;
	public const byte UPDATE_REBORN = 4;
	public const byte UPDATE_TRAIN = 11;
	public const byte UPDATE_TRAINSAVE = 12;
	public const byte UPDATE_MOUNTFEED = 13;
	public const byte UPDATE_MOUNTFEEDBYMALLMODE = 122;
	/// <summary>
	/// These are static ints rather than consts but serve as the same kind of update code;
	/// SetRedTips sends CHECK_RED_TIPS_MOUNT.
	/// </summary>
	public static int CHECK_MOUNT_RED_POINT = 15;
	public static int UPDATE_MOUNTSTARANDRIDE = 16;
	public static int CHECK_RED_TIPS_MOUNT = 20;

	/// <summary>
	/// Level and exp of the mount last loaded by getPMount or last fed through OnFeed.
	/// </summary>
	public ushort MountLvl = 1;
	public uint MountExp = 1;

	/// <summary>
	/// Set by getPMount. The listTrain setter writes into it, so getPMount must have selected a
	/// mount before listTrain is assigned.
	/// </summary>
	public PCustomDataType.PMount CurrentMountInfo;

	public bool isShowRedTips;
	bool showCanAcitveMountTips;
	/// <summary>
	/// Each read rescans MountList and the bag through isCanStar and isCanTrain.
	/// showCanAcitveMountTips is only refreshed by checkCanAcitveMountTips.
	/// </summary>
	public override bool ShowTips
	{
		get
		{
			return showCanAcitveMountTips || isCanStar || isCanTrain;
		}
	}
	
	/// <summary>
	/// Returns without broadcasting while the mount system is not open. When the tip goes from off
	/// to on, it turns on the goods bubble effect. It then stores the new state and broadcasts
	/// CHECK_RED_TIPS_MOUNT.
	/// </summary>
	public void SetRedTips()
	{
		if (!OpenLevelLimitManager.CheckOpenState((int)SysModuleFunctionVo.eType.eMount,false))
		{
			isShowMount = false;
			return;
		}
		bool isShow = ShowTips;
		if(!isShowMount && isShow)
		{
            Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
        }
		isShowMount = isShow;
		DataUpdate(CHECK_RED_TIPS_MOUNT);
	}

	/// <summary>
	/// Null until OnMountList runs. Some handlers return early on null, while OnTrainSave, OnFeed,
	/// getPMount, IsOwn, IsTalentFull and GetMountFightPoint() use it directly and need the list to
	/// have arrived.
	/// </summary>
	private List<PCustomDataType.PMount> _mountList;
	public List<PCustomDataType.PMount> MountList
	{
		get { return _mountList; }
		private set { _mountList = value; }
	}

    #region MountInfo  data
    private List<PCustomDataType.PKeyValue> _listTrain;
	public List<PCustomDataType.PKeyValue> listTrain
	{
		get { return _listTrain; }
		set
		{
			// Stores the same list object in the selected mount's talentTmp, so that mount keeps
			// its unsaved training result.
			_listTrain = value;
			CurrentMountInfo.talentTmp = value;
		}
	}

	/// <summary>
	/// Talent values confirmed by the last OnTrainSave.
	/// </summary>
	private List<PCustomDataType.PKeyValue> _listTrainSave;
	public List<PCustomDataType.PKeyValue> listTrainSave
	{
		get { return _listTrainSave; }
		private set { _listTrainSave = value; }
	}

	public List<PCustomDataType.PKeyValue> ListAddRate;

	public bool isShowMount;
	public bool SingleMountDataReps;
	public bool DoubleMountDataReps;

    /// <summary>
    /// grade is 1-based: grade 1 reads model_ratio2[0], so grade must lie between 1 and the array
    /// length.
    /// </summary>
    public void DoMountRadio(uint mountId, DisplayVo vo, int grade)
    {
		var sysData = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
		int ratio = sysData.model_ratio2[grade-1];
        vo.MountRatio = (uint)ratio;
    }

	public bool isCanTrain
	{
		get { return AllMountCanTrain(); }
	}

    public bool isCanStar
    {
        get { return AllMountCanStar(); }
    }

	/// <summary>
	/// Config key is mountId*100+star; for example, mount 3 at star 5 reads row 305. goods[0] is
	/// the item id and goods[1] is the count needed. Returns true at the first mount below 12 stars
	/// whose bag count is at least that count.
	/// </summary>
	private bool AllMountCanStar()
	{
		if (MountList!=null)
		{
			foreach (var item in MountList)
			{
				SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(item.mountId * 100 + item.star);
				if (item.star < 12 && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysMountStar.goods[0]) >= sysMountStar.goods[1])
				{
					return true;
				}
			}
		}
        return false;
	}

	/// <summary>
	/// When talents are at their cap, training means rebirth, which needs more souls than
	/// rebirth_cost[transLvl]. For example, with costs {10,20} and transLvl 1, 21 souls gives true
	/// and 20 gives false. A transLvl at or past the cost table length never qualifies. When
	/// talents are below the cap, one soul is enough.
	/// </summary>
	private bool AllMountCanTrain()
	{
		if (MountList!=null)
		{
			foreach (var item in MountList)
			{
				var sysMountData = BaseDataMgr.instance.GetDataById<SysMount>(item.mountId);
				if (IsTalentFull(item.mountId))
				{
					if (item.transLvl < sysMountData.rebirth_cost.Length)
					{
						if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMountData.soul_id) > sysMountData.rebirth_cost[item.transLvl])
						{
							return true;
						}
					}
				}
				else
				{
					if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMountData.soul_id) > 0)
					{
						return true;
					}
				}
			}
		}
        return false;
	}

    public void OnMountList(List<PCustomDataType.PMount> list)
    {
        MountList = list;

		checkCanAcitveMountTips();

		// Takes the ride grade and id from the first mount whose state is 1.
		var find = list.Find(p => p.state == 1);
		if (find != null)
		{
			OrgMountGrade = find.grade;
			OrgMountID = find.mountId;
		}
		// Forgets a remembered mount that is no longer in the new list, so MountReset will not try
		// to ride it.
		if (OrgMountID != 0 && list.Find(p => p.mountId == OrgMountID) == null)
		{
			OrgMountID = 0;
			OrgMountGrade = 0;
		}
		DataUpdateWithParam(UPDATE_MOUNTLIST, list);
    }
    public void UpdateSoulIdByMallMode()
    {
        DataUpdate(UPDATE_MOUNTFEEDBYMALLMODE);
    }

    /// <summary>
    /// Same rule as AllMountCanTrain for a single MountData, using data.reborn in place of transLvl
    /// and data.sysMount as the config row.
    /// </summary>
    public bool checkMountCanTrain(MountData data)
    {
        var sysMountData = data.sysMount;
        if (IsTalentFull(data.mountId))
        {
            if (data.reborn < sysMountData.rebirth_cost.Length)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMountData.soul_id) > sysMountData.rebirth_cost[data.reborn])
                {
                    return true;
                }
            }
        }
        else
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMountData.soul_id) > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Single-mount form of the star check in AllMountCanStar.
    /// </summary>
    public bool checkMountCanStar(MountData data)
    {
        SysMountStar sysMountStar = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
			if (data.star < 12 && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysMountStar.goods[0]) >= sysMountStar.goods[1])
			{
				return true;
			}
        return false;
    }

    public void OnGetMount(PCustomDataType.PMount mount)
    {
        if (MountList == null)
        {
            return;
        }
        // A known id is replaced in place. A new id is appended and becomes the mount MountReset
        // rides, at the grade of its star but never below 1.
        var index = MountList.FindIndex(pm => pm.mountId == mount.mountId);
        if (index >= 0)
        {
            MountList[index] = mount;
        }
        else
        {
            MountList.Add(mount);
            OrgMountID = mount.mountId;
            OrgMountGrade = GetGradeFromStar(mount.mountId, mount.star);
            OrgMountGrade = OrgMountGrade >= 1 ? OrgMountGrade : 1;
        }
		// Owning the mount removes it from the activation candidates, so the activation tip is
		// recomputed.
		checkCanAcitveMountTips();
        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_MOUNT, mount.mountId);
    }

    public void OnTrainSave(uint mountId, List<PCustomDataType.PKeyValue> talent)
    {
        // Because the listTrain setter stored the same list object in CurrentMountInfo.talentTmp,
        // clearing _listTrain also empties it there. _listTrain must already have been set.
        listTrainSave = talent;
        _listTrain.Clear();
        // The broadcast goes out before the mount entry's talent is replaced below.
        Singleton<MountMode>.Instance.DataUpdate(MountMode.UPDATE_TRAINSAVE);

        var mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.talent = talent;
        }
    }

    /// <summary>
    /// A grade of 0 means dismount. The new mount is remembered as OrgMountID. The grade is stored
    /// only when it is nonzero, so dismounting keeps the last ride grade for MountReset.
    /// </summary>
    public void OnRide(uint mountId, byte grade, uint oldId)
    {
        if (MountList == null)
        {
            return;
        }

        var mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.grade = grade;
            Singleton<MountMode>.Instance.OrgMountID = mountId;
            if (grade != 0)
                Singleton<MountMode>.Instance.OrgMountGrade = grade;
        }
        // This also runs when mountId is not in MountList, so the ride grade is still remembered.
        if (grade != 0)
            Singleton<MountMode>.Instance.OrgMountGrade = grade;

        if (grade == 0)
        {
            IsRideMount = false;
        }
        else
        {
            IsRideMount = true;
            AppMap.Instance.me.DestoryChargerEffect();
        }
        // the hero sits on the mount at that grade (grade 0 gets him off)
        AppMap.Instance.me.ChangeMount(grade == 0 ? 0 : mountId, grade);

        // Clears the grade of the previous mount. When there was no previous mount (oldId 0),
        // setEffect is called instead.
        mount = MountList.Find(pm => pm.mountId == oldId);
        if (mount != null)
        {
            mount.grade = 0;
        }
        else
        {
            if (oldId == 0)
            {
                Singleton<MountControl>.Instance.setEffect();
            }
        }

        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
    }

    /// <summary>
    /// hasLvl is true only when a listed mount's level changed. In that case the list and mount
    /// broadcasts are skipped, and only UPDATE_MOUNTFEED goes out. For example, level 5 to 6 sends
    /// only the feed code.
    /// </summary>
    public void OnFeed(uint mountId, ushort lvl, uint exp)
    {
        MountLvl = lvl;
        MountExp = exp;
        DataUpdate(MountMode.UPDATE_MOUNTFEED);

        bool hasLvl = false;
        var mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            hasLvl = mount.lvl != lvl;
            mount.lvl = lvl;
            mount.exp = exp;
        }
        if (!hasLvl)
        {
            DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
            DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
        }
    }

    /// <summary>
    /// Broadcasts go out before the star is stored. UPDATE_MOUNT is sent only when the stored star
    /// already equals the incoming one, for example 4 and 4. A rise from 4 to 5 sends only the
    /// list, star and star-and-ride codes.
    /// </summary>
    public void OnMountEvolve(uint mountId, byte star)
    {
		if (MountList==null)
        {
			return;
        }
        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_STAR, star);
		PCustomDataType.PMount find = MountList.Find(pm => pm.mountId == mountId);
		if (find!=null)
        {
			DataUpdateWithParam(UPDATE_MOUNTSTARANDRIDE, star);
			if (find.star == star)
			{
				DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
			}
			find.star = star;
        }
    }

    /// <summary>
    /// Stores the server's fight point and attributes on the matching mount, then broadcasts even
    /// when no mount matched.
    /// </summary>
    public void OnAttrUpdate(uint mountId, ulong fightPoint, PCustomDataType.PBaseAttr attr)
    {
        if (MountList == null)
        {
            return;
        }
        var mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.fightPoint = fightPoint;
            mount.attr = attr;
        }
        DataUpdateWithParam(MountMode.UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(MountMode.UPDATE_MOUNT, mountId);
    }

    /// <summary>
    /// Falls back to grade 1 when no star row exists; for example, mount 7 at star 3 looks up key
    /// 703.
    /// </summary>
    public static byte GetGradeFromStar(uint mountId, byte star)
    {
        SysMountStar data = BaseDataMgr.instance.GetDataById<SysMountStar>(mountId * 100 + star);
        return data != null ? (byte)data.grade : (byte)1;
    }

    /// <summary>
    /// Each config att row holds a property id and a talent, converted by talentToAttr. A repeated
    /// property overwrites the earlier one.
    /// </summary>
    public static uint DefFightPoint(uint mountId)
    {
        Dictionary<PropertyConst, int> dicAttr = new Dictionary<PropertyConst, int>();
        SysMount d = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        foreach (var item in d.att)
        {
            dicAttr[(PropertyConst)item[0]] = talentToAttr(item[0], item[1]);
        }
        return GoodsConst.CalcFightPoint(dicAttr, false);
    }

    /// <summary>
    /// attrs rows hold [property, talent, cap, value]. plus is divided by 100 with integer
    /// division, then each value grows by ceil(value*plus/100). For example, plus 1500 gives 15, so
    /// a value of 200 becomes 230.
    /// </summary>
    public static uint GetMountFightPoint(MountData data)
    {
        uint id = data.mountId * 100 + data.star;
        SysMountStar star = BaseDataMgr.instance.GetDataById<SysMountStar>(id);
        int plus = star.plus / 100;
        Dictionary<PropertyConst, int> dicAttr = new Dictionary<PropertyConst, int>();
        for (int i = 0; i < data.attrs.Length; i++)
        {
            dicAttr[(PropertyConst)data.attrs[i][0]] = (int)(data.attrs[i][3] + Math.Ceiling(data.attrs[i][3] * plus / 100.0));
        }
        return GoodsConst.CalcFightPoint(dicAttr, false);
    }

    /// <summary>
    /// Same sum using the next star's row, as a preview. That row must exist.
    /// </summary>
    public static uint GetNextMountFightPoint(MountData data)
    {
        uint id = data.mountId * 100 + data.star + 1;
        SysMountStar nextStar = BaseDataMgr.instance.GetDataById<SysMountStar>(id);
        int plus = nextStar.plus / 100;
        Dictionary<PropertyConst, int> dicAttr = new Dictionary<PropertyConst, int>();
        for (int i = 0; i < data.attrs.Length; i++)
        {
            dicAttr[(PropertyConst)data.attrs[i][0]] = (int)(data.attrs[i][3] + Math.Ceiling(data.attrs[i][3] * plus / 100.0));
        }
        return GoodsConst.CalcFightPoint(dicAttr, false);
    }

	//算出战力
	System.Collections.Generic.List<SysMount> smList;
    /// <summary>
    /// Builds a MountData for each owned mount that is shown, then fills attribute rows for each
    /// shown config mount. Only owned entries (hav) are added to the total.
    /// </summary>
    public uint GetMountFightPoint()
    {
        List<MountData> loadList = new List<MountData>();
        uint fightPoint =  0;
        if (smList==null)
		{
			smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
			smList = smList.FindAll((SysMount o) => { return !o.isDouble; });
		}
		foreach (var item in MountList)
		{
			if(GameConfig.IsDisplayClose(item.mountId,DisplayCloseType.Mount))
				continue;

			MountData data = new MountData();
			data.hav = true;
			data.mountId = item.mountId;
			data.star = item.star;
			data.grade = item.grade;
			data.lvl = item.lvl;
			data.exp = item.exp;
			loadList.Add(data);
		}
		foreach (var sm in smList)
		{
			if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Mount))
				continue;

			var md = loadList.Find(mu => mu.mountId == sm.id);
			if (md == null)
			{
				md = new MountData();
				loadList.Add(md);
				md.mountId = sm.id;
				md.fightPoint = 0;
			}
			md.attrs = new uint[sm.att.Length][];
			for (int i = 0; i < md.attrs.Length; i++)
			{
				md.attrs[i] = new uint[4];
				sm.att[i].CopyTo(md.attrs[i], 0);
				md.attrs[i][3] = (uint)talentToAttr(md.attrs[i][0], md.attrs[i][1]);
			}
			if (md.hav)
			{
				var mt = MountList.Find(tmd => tmd.mountId == sm.id);
				for (int i = 0; i < md.attrs.Length; i++)
				{
					// A nonzero server attribute is used as it stands. Otherwise the value is
					// rebuilt as talent × level. mt.talent is indexed by position here, so it
					// needs at least as many entries as there are att rows.
					var attr = Singleton<SingleMountView>.Instance.GetAttr(md.attrs[i][0], mt.attr);
					if (attr == 0)
					{
						md.attrs[i][3] = (uint)GetMountAttrToTalentAndLvl(md.attrs[i][0], mt.talent[i].val, mt.lvl);
					}
					else
					{
						md.attrs[i][3] = Singleton<SingleMountView>.Instance.GetAttr(md.attrs[i][0], mt.attr);
					}
				}
                // This pass matches talent by property key rather than by position and writes it
                // into column 1.
                for (int i = 0; i < md.attrs.Length; i++)
                {

                    var mod = mt.talent.Find(tpk => tpk.key == md.attrs[i][0]);
                    if (mod != null)
                    {
                        md.attrs[i][1] = mod.val;
                    }
                }
            }
		}
        foreach (var item in loadList)
        {
            if (item.hav)
                fightPoint += MountMode.GetMountFightPoint(item);
        }
        return fightPoint;
    }

    /// <summary>
    /// hp gives talent × 5; for example, talent 40 becomes 200. Every other property returns the
    /// talent unchanged.
    /// </summary>
    public static int talentToAttr(uint property, uint talent)
    {
        switch ((PropertyConst)property)
        {
            case PropertyConst.hp:
                return (int)talent * 5;
            case PropertyConst.hurt_final://最终伤害
                return (int)talent;
            case PropertyConst.att_p_min:
            case PropertyConst.att_p_max:
            case PropertyConst.att_m_min:
            case PropertyConst.att_m_max:
            case PropertyConst.def_p:
            case PropertyConst.def_m:
            case PropertyConst.hurt_fire_wall:
            case PropertyConst.hurt_thunder:
            case PropertyConst.hurt_ice_frost:
            case PropertyConst.att_min:
            case PropertyConst.att_max:
                return (int)talent;
            default:
                return (int)talent;
        }
    }

    /// <summary>
    /// Scales the per-talent value by level; for example, hp talent 40 at level 3 gives 600.
    /// </summary>
    public static int GetMountAttrToTalentAndLvl(uint property, uint talent, uint lvl)
    {
        return talentToAttr(property, talent) * (int)lvl;
    }

	/// <summary>
	/// 0 means no mount is remembered, which makes MountReset pick one.
	/// </summary>
	public uint OrgMountID;//阶级玩家最高的阶级坐骑
	public int OrgMountGrade = 1;//阶级玩家最高的阶级坐骑
    public bool IsRideMount = false;
    public bool isUpdateMountList;     //更新成功，再去骑乘坐骑

    /// <summary>
    /// When the id is not found, the previous CurrentMountInfo is returned unchanged, which may be
    /// null.
    /// </summary>
    public PCustomDataType.PMount getPMount(uint id)
    {
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                CurrentMountInfo = MountList[i];
                listTrain = CurrentMountInfo.talentTmp;
                MountLvl = CurrentMountInfo.lvl;
                MountExp = CurrentMountInfo.exp;
            }
        }
        return CurrentMountInfo;
    }

    public bool IsOwn(uint id)
    {
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clones the config rows so callers can change them. reborn 0 returns the base caps. reborn n
    /// replaces column 2 with rebirth_limit[n-1]. Returns null for an unknown mount or a reborn
    /// past the table; for example, a table of length 3 with reborn 4 gives null.
    /// </summary>
    public uint[][] GetAtt(uint mountId, byte reborn)
    {
        SysMount data = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        if (data == null)
            return null;
        uint[][] att = new uint[data.att.Length][];
        for (int i = 0; i < att.Length; i++)
        {
            att[i] = (uint[])data.att[i].Clone();
        }
        if (reborn == 0)
            return att;
        if (reborn - 1 >= data.rebirth_limit.Length)
            return null;
        uint[] limit = data.rebirth_limit[reborn - 1];
        for (int i = 0; i < att.Length; i++)
        {
            att[i][2] = limit[i];
        }
        return att;
    }

    /// <summary>
    /// Colors are set only for reborn 1 to 5. Other values get an empty color string.
    /// </summary>
    public string GetRebornString(byte reborn, bool withColor = true)
    {
        string roman = reborn + LanguageManager.GetWord("MountMode_100");

        string color = string.Empty;
        if (withColor)
        {
            switch (reborn)
            {
                case 1:
                    color = "[1aba00]";
                    break;
                case 2:
                    color = "[0ea4cf]";
                    break;
                case 3:
                    color = "[c400e1]";
                    break;
                case 4:
                    color = "[f96900]";
                    break;
                case 5:
                    color = "[ee0001]";
                    break;
            }
        }
        return withColor ? ColorUtils.GetColorText(color, roman) : roman;
    }

	/// <summary>
    /// 该玩家是否有坐骑
	/// </summary>
    public bool HasMountAdd()
    {
        return MeVo.instance.MountId != 0;
    }

    /// <summary>
    /// The timer is reset before the mounted check, so MountReset waits 2 seconds even when the
    /// hero was not mounted.
    /// </summary>
    public void MountDown(bool force = false)
    {
        MountResetTime();

        if (!HasMountAdd())
        {
            return;
        }
        Singleton<MountControl>.Instance.MountRide(MeVo.instance.MountId, 0);
		AppMap.Instance.me.ChangeMount(0, 0, 0, 0, force, false);
    }

	/// <summary>
	/// Time.time of the last MountResetTime call. MountReset waits until 2 seconds have passed
	/// since then.
	/// </summary>
	float m_MountTime = -1;
	public void MountResetTime()
	{
		m_MountTime = UnityEngine.Time.time;
	}

	public bool isAutoRideMount=true;
    /// <summary>
    /// Does nothing while a FightSpirit is present, within 2 seconds of MountResetTime, or while
    /// already mounted. Otherwise it rides the remembered mount, or requests mount info when the
    /// list has not loaded and isUpdateMountList is false.
    /// </summary>
    public void MountReset()
    {
		if (MeVo.instance.FightSpirit != null)
		{
			return;
		}

        if (UnityEngine.Time.time - m_MountTime < 2.0f)
        {
            return;
        }

        if (HasMountAdd())
        {
            return;
        }
        
        if (OrgMountID > 0)
        {
            Singleton<MountControl>.Instance.MountRide(OrgMountID, (byte)OrgMountGrade);
        }
        else
        {
            if (!isUpdateMountList)
            {
                if (MountList == null || MountList.Count == 0)
                {
                    Singleton<MountControl>.Instance.GetMountInfo();
                    return;
                }
            }
            if (MountList != null && MountList.Count >0)
            {
                // Picks the shown mount with the highest fight point, built from config talent
                // only. For example, fight points 120, 340 and 200 give index 1. With one mount,
                // or when none scores above 0, index 0 is used.
                int findIndex = 0;
                uint max = 0;
                if (MountList.Count > 1)
                {
                    for (int i = 0; i < MountList.Count; i++)
                    {
                        var mount = MountList[i];
                        if (GameConfig.IsDisplayClose(mount.mountId, DisplayCloseType.Mount))
                            continue;
                        var sm = BaseDataMgr.instance.GetDataById<SysMount>(mount.mountId);
                        MountData data = new MountData();
                        data.hav = true;
                        data.mountId = mount.mountId;
                        data.star = mount.star;
                        data.grade = mount.grade;
                        data.lvl = mount.lvl;
                        data.exp = mount.exp;
                        data.reborn = mount.transLvl;
                        data.attrs = new uint[sm.att.Length][];
                        for (int j = 0; j < sm.att.Length; j++)
                        {
                            data.attrs[j] = new uint[4];
                            sm.att[j].CopyTo(data.attrs[j], 0);
                            data.attrs[j][3] = (uint)talentToAttr(data.attrs[j][0], data.attrs[j][1]);
                        }
                        uint temp = GetMountFightPoint(data);

                        if (temp > max)
                        {
                            max = temp;
                            findIndex = i;
                        }
                    }
                }
                OrgMountID = MountList[findIndex].mountId;
                OrgMountGrade = GetGradeFromStar(MountList[findIndex].mountId, MountList[findIndex].star);
                OrgMountGrade = OrgMountGrade >= 1 ? OrgMountGrade : 1;
                Singleton<MountControl>.Instance.MountRide(OrgMountID, (byte)OrgMountGrade);
            }
        }
    }

    /// <summary>
    /// True when any unowned, non-double mount has a bag soul count of at least compound_soul. The
    /// scan stops at the first such mount.
    /// </summary>
    public void checkCanAcitveMountTips()
    {
        showCanAcitveMountTips =false;
        if (MountList == null)
        {
            return;
        }

        if (smList==null)
        {
			smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
			smList = smList.FindAll((SysMount o) => { return !o.isDouble; });
        }
        foreach (var item in smList)
        {
            var find = MountList.Find(j => j.mountId == item.id);
            if (find != null)
            {
                continue;
            }

            int haveSoulNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.soul_id);
            if (haveSoulNum>=item.compound_soul)
            {
                showCanAcitveMountTips =true;
                break;
            }
        }
    }

    internal void UpdateAddRate(List<PCustomDataType.PKeyValue> list)
    {
        ListAddRate = list;
    }

    /// <summary>
    /// Broadcasts only when the mount is in MountList.
    /// </summary>
    internal void UpdateReborn(uint mountId, byte reborn, List<PCustomDataType.PKeyValue> talent)
    {
        if (MountList != null)
        {
            var mount = MountList.Find(o => o.mountId == mountId);
            if (mount != null)
            {
                mount.talent = talent;
                mount.transLvl = reborn;

                DataUpdateWithParam(UPDATE_REBORN, mountId);
                DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
            }
        }
    }

    /// <summary>
    /// Full when no attribute's talent is below the cap for the mount's current rebirth; for
    /// example, cap 100 with talent 100 counts as full. An unowned mount is not full. The talent
    /// list must hold every att property, and transLvl must be within the rebirth table.
    /// </summary>
    internal bool IsTalentFull(uint mountId)
    {
        bool result = true;
        SysMount sm = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        var mount = MountList.Find(o => o.mountId == mountId);
        if (mount != null)
        {
            byte reborn = mount.transLvl;
            uint[][] att = GetAtt(mountId, reborn);
            foreach (var item in att)
            {
                if (item[2] > mount.talent.Find(o => o.key == item[0]).val)
                {
                    result = false;
                }
            }
        }
        else
        {
            result = false;
        }
        return result;
    }
#endregion

}
