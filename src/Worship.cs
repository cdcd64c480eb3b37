/*
 * Shows the two monument role models side by side and lets the player choose one side (1 = left, 2
 * = right) and then one of three buttons to send a worship request for that side and button
 * number. Opening the view asks RoleControl for worship info. When RoleMode raises dataUpdated
 * with code 700, the view refreshes the buttons and builds the models from
 * m_WorshipInfo.monumentList. Button icons and prices come from the SysWorship table, looked up by
 * side and button number. The models are disposed before the view closes, so reopening it builds
 * them again.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.consts;
using com.game.vo;
using com.game;
using com.net;
using Com.Game.Module.Waiting;
using com.game.Public.Rules;

/// <summary>
/// 膜拜
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class Worship : BaseView<Worship>
{
    //左边模型显示
    public RoleDisplay RoleModel1;
    //右边模型显示
    public RoleDisplay RoleModel2;
    /// <summary>
    /// Anchor objects ("modelpos") under each side; the loaded role model of that side is parented
    /// here.
    /// </summary>
    GameObject model1;
    GameObject model2;
    public UILabel labName1;
    public UILabel labName2;

    /// <summary>
    /// Filled in order btn_ok1..btn_ok3, so list index i stands for worship type i + 1.
    /// </summary>
    public List<Button> btns;
    /// <summary>
    /// 0 means no side selected, 1 the left monument, 2 the right one; set by OpenView's argument
    /// or by clicking a model area.
    /// </summary>
    int m_CurSelect;
    /// <summary>
    /// SysWorship rows, loaded from BaseDataMgr on the first GetWorshipData call and kept
    /// afterwards.
    /// </summary>
    List<SysWorship> m_datas;

    public override string url
    {
        get
        {
            return "UI/Worship/WorshipView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override int panelID
    {
        get
        {
            // Also passed to RulesView when the rule button is clicked.
            return 366;
        }
    }

    protected override void Init()
    {
        FindInChild<Button>("rule").onClick = delegate(GameObject o) { RulesView.instance.ShowWindow(this.panelID); };
        FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };

        model1 = FindChild("model1/modelpos");
        model2 = FindChild("model2/modelpos");
        labName1 = FindInChild<UILabel>("model1/labname");
        labName2 = FindInChild<UILabel>("model2/labname");

        // Names stay blank until the monument data arrives in CreateModel.
        labName2.text = labName1.text = string.Empty;
        labName1.transform.localScale = labName2.transform.localScale = Vector3.one;

        btns = new List<Button>();
        for (int i = 1; i <= 3; i++)
        {
            // A per-iteration copy: a C# for-loop variable is shared by all iterations, so
            // closures capturing i would all see 4 after the loop.
            byte temType = (byte)i;
            Button btn = FindInChild<Button>("btn_ok" + i);
            btns.Add(btn);
            btn.onClick = delegate(GameObject o)
            {
                // Clicks do nothing while no side is selected; otherwise they send (side, button
                // number) and open the waiting overlay.
                if (m_CurSelect == 0)
                    return;
                Singleton<RoleControl>.Instance.Request3_63((byte)m_CurSelect, temType);
                Singleton<WaitingView>.Instance.OpenView();
            };
        }

        FindInChild<UIWidgetContainer>("model1").onClick = delegate(GameObject o)
        {
            // A side can be selected only if the received info holds a monument of that type.
            if (GetMonument(1) == null)
                return;
            m_CurSelect = 1;
            UpdateButton();
        };

        FindInChild<UIWidgetContainer>("model2").onClick = delegate(GameObject o)
        {
            if (GetMonument(2) == null)
                return;
            m_CurSelect = 2;
            UpdateButton();
        };
    }

    /// <summary>
    /// Nulls each display after disposing it, which lets CreateModel's guard pass again on the next
    /// open.
    /// </summary>
    public void DisposeModel()
    {
        if (RoleModel1 != null)
        {
            RoleModel1.Dispose();
            RoleModel1 = null;
        }
        if (RoleModel2 != null)
        {
            RoleModel2.Dispose();
            RoleModel2 = null;
        }
    }

    void CreateModel()
    {
        // Returns if either display exists, so repeated code-700 updates while the view is open do
        // not build the models again.
        if (RoleModel1 != null || RoleModel2 != null)
        {
            return;
        }

        if (Singleton<RoleMode>.Instance.m_WorshipInfo == null)
        {
            return;
        }

        // Entries of a type other than 1 or 2 are skipped; type decides the side, not the list
        // position.
        foreach (PMonument monument in Singleton<RoleMode>.Instance.m_WorshipInfo.monumentList)
        {
            // Declared inside the loop so each CreateRole callback captures its own display and
            // anchor.
            RoleDisplay RoleModel = null;
            GameObject model = null;
            if (monument.type == 1)
            {
                labName1.text = monument.name;

                RoleModel1 = new RoleDisplay();
                RoleModel = RoleModel1;
                model = model1;
            }
            else if (monument.type == 2)
            {
                labName2.text = monument.name;

                RoleModel2 = new RoleDisplay();
                RoleModel = RoleModel2;
                model = model2;
            }
            else
            {
                continue;
            }
            RoleModel.CreateRole(monument.job, monument.weapon, monument.weaponStar,
                monument.fashion, monument.fashionStar, monument.wing, monument.wingAwakeLevel, (GameObject gameObject) =>
                {
                    // A null created object ends the callback without placing anything.
                    if (gameObject == null)
                    {
                        return;
                    }

                    if (RoleModel != null && RoleModel.GoBase != null)
                    {
                        // Parents the model under its side's anchor, sets scale 150, centres it,
                        // turns it 180 degrees about Y and moves it to the "Mode" layer.
                        RoleModel.GoBase.transform.parent = model.transform;
                        NGUITools.SetActive(RoleModel.GoBase, true);
                        RoleModel.GoBase.transform.localScale = new Vector3(150f, 150f, 150f);
                        RoleModel.GoBase.transform.localPosition = Vector3.zero;
                        RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                        NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                        RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                    }
                });
        }
    }

    /// <summary>
    /// Linear search for the row whose id is the side and whose type is the button number, e.g.
    /// right side, third button gives id 2, type 3; returns null if no row matches.
    /// </summary>
    public SysWorship GetWorshipData(int id, int type)
    {
        if (m_datas == null)
        {
            m_datas = BaseDataMgr.instance.GetDataListByType<SysWorship>();
        }
        foreach (SysWorship data in m_datas)
        {
            if (data.id == id && data.type == type)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Highlights the selected side's name at 1.2 scale, fills each button's cost and enables the
    /// buttons only for a selected side that is not yet in the worshipped list.
    /// </summary>
    void UpdateButton()
    {
        if (m_CurSelect == 1)
        {
            labName1.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            labName2.transform.localScale = Vector3.one;
        }
        else if (m_CurSelect == 2)
        {
            labName1.transform.localScale = Vector3.one;
            labName2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        if (m_CurSelect != 0)
        {
            for (int i = 0; i < btns.Count; i++)
            {
                // Reads the first cost entry: money[0][0] is the money type shown as the icon,
                // money[0][1] the amount shown as the label.
                SysWorship data = GetWorshipData(m_CurSelect, i + 1);
                NGUITools.FindInChild<UISprite>(btns[i].gameObject, "icon").spriteName =
                    StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)data.money[0][0]);
                btns[i].label.text = data.money[0][1].ToString();
            }
            // A side already worshipped disables all three buttons; a side not yet worshipped
            // enables all three.
            if (IsMonument(m_CurSelect))
            {
                foreach (Button button in btns)
                {
                    button.isEnabled = false;
                }
            }
            else
            {
                foreach (Button button in btns)
                {
                    button.isEnabled = true;
                }
            }
        }
        else
        {
            // With no selection every button stays disabled.
            foreach (Button button in btns)
            {
                button.isEnabled = false;
            }
        }
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Paired with the removal in CancelUpdateHandler so the handler is not left on the
        // RoleMode singleton.
        Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The reply to this request is expected to arrive through updateDataHandler.
        Singleton<RoleControl>.Instance.Request3_62();
    }


    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        // Dispose runs before close so the next open builds the models again.
        DisposeModel();
    }

    void updateDataHandler(object sender, int code)
    {
        // Reacts only to RoleMode updates with code 700. UpdateButton applies the side preselected
        // through OpenView, then CreateModel builds the models.
        if (sender == Singleton<RoleMode>.Instance && code == 700)
        {
            UpdateButton();
            CreateModel();
        }
    }

    public void OpenView(int type = 0)
    {
        // Stored before the base open; it takes effect on the next code-700 data update.
        m_CurSelect = type;
        base.OpenView();
    }

    /// <summary>
    /// 根据type类型获取数据
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public PMonument GetMonument(int type)
    {
        // Returns null until worship info has arrived, else the first monument whose type matches.
        if( Singleton<RoleMode>.Instance.m_WorshipInfo == null)
            return null;

        foreach (PMonument monument in Singleton<RoleMode>.Instance.m_WorshipInfo.monumentList)
        {
            if (monument.type == type)
                return monument;
        }
        return null;
    }

    /// <summary>
    /// 是否已经膜拜
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsMonument(int type)
    {
        // Before any worship info arrives, every side counts as not worshipped.
        if (Singleton<RoleMode>.Instance.m_WorshipInfo == null)
            return false;

        foreach (byte tpye in Singleton<RoleMode>.Instance.m_WorshipInfo.list)
        {
            if (tpye == type)
                return true;
        }
        return false;
    }
}
