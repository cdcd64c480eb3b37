/*
 * Shows the double-seat mounts from config data in a toggle grid, with a preview of the player's
 * role model riding the selected mount and one button that buys, rides or dismounts. Init keeps
 * only mounts flagged isDouble, finds the widgets and starts the async model load;
 * LoadRoleCallBack then places the model under the model point. LoveMode events drive the rest:
 * code 18 sorts the list and rebuilds the grid, and code 19 refreshes the current selection. Each
 * selection goes through OnSlectMountChange, which stores curMountId; Buy, UpdateBtn and MountRide
 * all act on that shared id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Role;
using com.game;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.elrinia.bases.debug;
using XLua;
using Com.Game.Utils;
using PCustomDataType;
using Assets.Scripts.com.game.module.Love;
using Com.Game.Module.Manager;
using Com.Game.Module.Friend;


[Hotfix(HotfixFlag.Stateless)]
class DoubleMountView : BaseView<DoubleMountView>
{
    /// <summary>
    /// Filled once in Init, then re-sorted in place on every list update, so grid index i always
    /// maps to mountList[i].
    /// </summary>
    private List<SysMount> mountList;
    private UIGrid grid;
    private GameObject modelPoint;

    private UILabel labMoney;
    private UILabel labTxt;
    private UILabel labEnd;
    private Button btnBuy;
    private UILabel labelAttr;
    public RoleDisplay RoleModel;
    /// <summary>
    /// Zero means nothing is selected yet; the grid refresh then selects the first shown item.
    /// </summary>
    private uint curMountId;

    public DoubleMountView() { }

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    public override bool isDestroy
    {
        get { return false; }
    }

    protected override void Init()
    {
        mountList = BaseDataMgr.instance.GetDataListByType<SysMount>().FindAll(delegate(SysMount o) { return o.isDouble; });
        grid = FindInChild<UIGrid>("list/grid");
        modelPoint = FindChild("model");
        modelPoint.layer = LayerMask.NameToLayer("Mode");
        labMoney = FindInChild<UILabel>("btn_buy/value");
        btnBuy = FindInChild<Button>("btn_buy");
        labTxt = FindInChild<UILabel>("btn_buy/lab");
        labEnd = FindInChild<UILabel>("end");
        labelAttr = FindInChild<UILabel>("attr");
        loadRoleModel();
    }

    /// <summary>
    /// Each update arrives through UpdatedDataWithParam; CancelUpdateHandler removes the same
    /// delegate.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        LoveMode.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        LoveMode.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

    private int CompareMountData(SysMount md1,SysMount md2)
    {
        // Orders the currently ridden mount first, then owned mounts, then higher ids. Example:
        // ids 3 (ridden), 5 (owned), 7 (not owned) sort as 3, 5, 7.
        int res = ((md2.id == MeVo.instance.MountId) ? 1 : 0).CompareTo((md1.id == MeVo.instance.MountId) ? 1 : 0);
        if (res != 0)
            return res;
        res = (LoveMode.Instance.mountInfo.Contains(md2.id) ? 1 : 0).CompareTo((LoveMode.Instance.mountInfo.Contains(md1.id) ? 1 : 0));
        if(res!=0)
            return res;
        return (md2.id).CompareTo(md1.id);
    }
    /// <summary>
    /// 数据更新
    /// </summary>
    /// <param name="sender">EventHandleVo(点击模块系统的VO),数据模型VO</param>
    /// <param name="code">（事件）码Vo.eventCode---（事件）码</param>
    private void UpdatedDataWithParam(object sender, int code, object param)
    {

        switch (code)
        {
            // 骑乘与否
            case 19:
                // The param is the mount id; the view refreshes only when it matches the
                // selection, and then treats that mount as owned.
                uint mouid = (uint)param;
                if (curMountId == mouid)
                {
                    SysMount curMountData = mountList.Find(delegate(SysMount mu) { return mu.id == mouid; });
                    OnSlectMountChange(curMountData, true);
                }
                break;
            //双人坐骑列表
            case 18:
                // Marks the double-mount data as received, then refreshes whichever parent mount
                // view is open.
                MountMode.Instance.DoubleMountDataReps = true;

                if (MountView.Instance.IsOpened)
                    MountView.Instance.SetVisible();
                else if (LoveMountView.Instance.IsOpened)
                    LoveMountView.Instance.SetVisible();

                List<uint> havList = param as List<uint>;
                GameObject tempGo = null;

                // 根据vo排序刷新坐骑列表
                mountList.Sort(CompareMountData);
                // Runs to the larger of the child count and the list size, so grid children beyond
                // the list are hidden.
                for (int i = 0; i < grid.transform.childCount || i < mountList.Count; i++)
                {
                    GameObject item = FindChild("list/grid/" + i);
                    if (i < mountList.Count)
                    {
                        SysMount data = mountList[i];
                        if (GameConfig.IsDisplayClose(data.id, DisplayCloseType.Mount) == true)
                        {
                            // A config-hidden mount is skipped, and the grid item at that index
                            // keeps whatever state it had.
                            continue;
                        }
                        if(item==null)
                        {
                            // A missing item is cloned from the last existing item found earlier
                            // in this loop.
                            item = NGUITools.AddChild(grid.gameObject, tempGo);
                        }
                        else
                        {
                            tempGo = item;
                        }


                        item.SetActive(true);
                        // Naming the item by its index lets FindChild("list/grid/" + i) find it on
                        // the next refresh.
                        item.name = i.ToString();                        
                        var hav = havList.Contains(data.id);
                        UILabel lbl_m = NGUITools.FindInChild<UILabel>(item, "select/name");
                        lbl_m.text = data.name;
                        lbl_m.color = hav ? ColorConst.Color2_color : ColorConst.Color3_color;

                        lbl_m = NGUITools.FindInChild<UILabel>(item, "name");
                        lbl_m.text = data.name;
                        lbl_m.color = hav ? ColorConst.Color2_color : ColorConst.Color3_color;

                        UISprite icon = NGUITools.FindInChild<UISprite>(item, "head");
                        icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                        icon.spriteName = data.head_pic[0].ToString();
                        icon.IsGray = !hav;

                        UIToggle tg = item.GetComponent<UIToggle>();
                        // data and hav are captured per iteration; the UIToggle.current check
                        // makes only the toggle that actually changed react.
                        tg.onStateChange = (state) =>
                        {
                            if (state && UIToggle.current == tg)
                            {
                                OnSlectMountChange(data, hav);
                            }

                        };
                        // With curMountId 0, the first shown item is selected; OnSlectMountChange
                        // sets curMountId, so later items no longer match.
                        if (data.id == curMountId || curMountId == 0)
                        {
                            // Setting an already-on toggle to true raises no state change, so the
                            // selection is applied directly here.
                            if (tg.value)
                            {
                                OnSlectMountChange(data, hav);
                            }
                            tg.value = true;
                        }
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
                grid.Reposition();//重新排序
                
                break;

        }
    }

    /// <summary>
    /// Disposing and nulling the model makes loadRoleModel build a new one the next time Init runs.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    /// <summary>
    /// 加载显示模型
    /// </summary>
    private void loadRoleModel()
    {
        // A model is created only if none exists or its base object is gone; placement happens in
        // LoadRoleCallBack.
        if (RoleModel == null || RoleModel.GoBase == null)
        {
            RoleModel = new RoleDisplay();
            RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, LoadRoleCallBack, 1, false, false);
        }

    }
    public void LoadRoleCallBack(GameObject go)
    {
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            //父节点
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            //激活
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            // Turns the model 225 degrees about the vertical axis. The cloth collider and cloth
            // children are then turned off.
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
            RoleModel.GoBase.transform.localScale = Vector3.one;
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    // 切换按钮
    private void OnSlectMountChange(SysMount mountData, bool hav)
    {
        if (mountData == null)
        {
            return;
        }
        // The stored id is what Buy and MountRide send and what the grid refresh uses to reselect.
        curMountId = mountData.id;
        RoleModel.ChangeMount(curMountId, 1, 0, 0);
        labMoney.text = mountData.price.ToString();
        //属性显示
        if (labelAttr != null)
        {
            string attrTxt = string.Empty;
            // Each fixed_att entry becomes one line of the attribute label.
            foreach (uint[] item in mountData.fixed_att)
            {
                attrTxt += (VoUtils.GetAttrStr(item, false) + "\n");
            }
            labelAttr.text = attrTxt;
        }

        if (hav)//已拥有
        {
            // Runs UpdateBtn now and again after 0.1 s, first cancelling timers already set for
            // UpdateBtn so one delayed call stays pending.
            UpdateBtn();
            vp_Timer.CancelAll("UpdateBtn");
            vp_Timer.In(0.1f, UpdateBtn);
            NGUITools.SetActive(labMoney, false);
            labEnd.text = LanguageManager.GetWord("DoubleMountView_300");
            NGUITools.SetActive(labEnd, true);
            NGUITools.SetActive(labTxt, false);

        }
        else//未拥有
        {
            // An unowned mount shifts the button label 32 units left and wires the button to Buy;
            // UpdateBtn moves the label back to zero.
            btnBuy.label.transform.localPosition = new Vector3(-32, 0, 0);
            btnBuy.label.text = LanguageManager.GetWord("DoubleMountView_700");
            btnBuy.onClick = Buy;
            PRelationInfo pFriendInfo = FriendMode.Instance.findFriend(MeVo.instance.loveId);
            labEnd.text = LanguageManager.GetWord("DoubleMountView_600");
            NGUITools.SetActive(labEnd, true);
            NGUITools.SetActive(labMoney, true);
            NGUITools.SetActive(labTxt, false); 

        }
    }

    private void Buy(GameObject obj)
    {
        LoveControl.Instance.BuyMount(curMountId);
    }

    // 骑乘锁定坐骑
    private void UpdateBtn()
    {
        // The delayed timer call can fire after the view closes, so it does nothing then.
        if (!this.IsOpened)
        {
            return;
        }
        // isMy is fixed when UpdateBtn runs: the ridden mount gets grade 0 and any other mount
        // gets grade 1 in MountRide.
        bool isMy = MeVo.instance.MountId == curMountId;
        btnBuy.label.transform.localPosition = new Vector3(0, 0, 0);
        btnBuy.label.text = isMy ? LanguageManager.GetWord("DoubleMountView_100") : LanguageManager.GetWord("DoubleMountView_200");
        btnBuy.onClick = (o => MountRide(isMy ? (byte)0 : (byte)1));
    }

    private void MountRide(byte grade)
    {
        MountControl.Instance.MountRide(curMountId, grade);
    }

}
