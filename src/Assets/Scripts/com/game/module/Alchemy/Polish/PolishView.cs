/*
 * Drives the equipment polish panel. After an equipment is picked from the equipment list, it
 * shows the chosen slot's five current attributes beside the pending rerolled ones. From there the
 * player can lock rows, reroll, save, break through to the next slot, or repeat rerolls
 * automatically. Button handlers check gold and items, sometimes through the mall's auto-buy view,
 * and end in a PolishControl request; model updates come back through DataUpdated, which redraws
 * via showEuqipInfo, SetCurSlot or UpdateItemCount. Auto rerolling is a per-frame loop in Update
 * that sends only while i_isSend shows no earlier request awaiting its answer. onEquipClicked must
 * set curSelectEquipPos and the slot before the drawing methods read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.RoleReborn;
using PCustomDataType;
using UnityEngine;
using com.game.module.Mall;
using com.game.utils;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
  /// <summary>
  /// Attribute rows reach this view through Singleton&lt;PolishView&gt;.Instance, so every lock
  /// click goes to that shared instance.
  /// </summary>
  internal class PolishView : BaseView<PolishView>
  {
    /// <summary>
    /// Number of attribute rows, and of entries read from a slot's polish and polishTmp lists; Init
    /// builds rows lock0 to lock4 from it.
    /// </summary>
    private int attributeNum = 5;
    /// <summary>
    /// Count of locked rows, kept by SetLockState and reset by ClearLock. It is the number of lock
    /// items a reroll needs, and the count of leading polishTmp indices the auto stop check skips.
    /// </summary>
    private int attrLockNum;
    private int i_ItemCount;
    private int i_LockCount;
    private PolishAttributeObj[] attrObjs;
    private GameObject m_zhiyinObj;
    private UIToggle ckbAutoBuyItem;
    private UIToggle ckbNoShow;
    private PEquipPos curSelectEquipPos;
    /// <summary>
    /// Slot number on display, matched against PPolish.slot; starts at 1.
    /// </summary>
    private byte m_CurSlot = 1;
    /// <summary>
    /// Position of the selected equipment, sent with every request; onEquipClicked ignores a click
    /// on the same position.
    /// </summary>
    private byte i_CurrPos;
    private PGoods curSelectEquip;
    private GameObject btnxilianObj;
    public Button btn_up;
    public Button btn_Stop;
    public Button btnPolish;
    public Button btn_PolishAbout;
    public Button btnPolishSave;
    public Button btn_UpPolish;
    public Button btn_DoPolish;
    private GameObject m_PolishXlObj;
    private GameObject m_PolishTpObj;
    private UISprite spr_PolishGold;
    private UISprite spr_PolishItem;
    private UISprite spr_PolishLock;
    private UISprite spr_PolishTpGold;
    private UISprite spr_PolishTpItem;
    private UILabel lab_PolishGold;
    private UILabel lab_PolishItem;
    private UILabel lab_PolishLock;
    private UILabel lab_lvltxt;
    private UILabel lab_PolishTpGold;
    private UILabel lab_PolishTpItem;
    /// <summary>
    /// Fixed reroll gold cost and the item ids of the reroll stone and the lock item, used for
    /// labels, bag counts and auto-buy.
    /// </summary>
    private ulong polishCostGold = 10000;
    private uint polishItemID = 100012;
    private uint polishLockID = 100013;
    private GameObject m_AutoWindObj;
    /// <summary>
    /// Values offered in the auto-stop popup; each maps to a colour name, and auto rerolling stops
    /// once a new attribute's color is at least the chosen value.
    /// </summary>
    private int[] PopList = new int[6]{1, 2, 3, 4, 5, 6};
    private UIGrid m_PopGrid;
    private GameObject m_PopItemObj;
    private Dictionary<string, int> PopItemList;
    private UIPopupList m_PopupList;
    private bool i_isAuto;
    /// <summary>
    /// True from RequestPolish until DataUpdated gets UPDATE_CODE_4 or auto mode is switched off;
    /// while true the auto loop in Update does not send.
    /// </summary>
    private bool i_isSend;
    private ItemContainer equipIcon;
    private UILabel attribnew;
    private GameObject m_xilianObj;
    private UILabel lab_txt;
    private UISprite polishIcon;
    private UILabel OpenLevel;
    private UILabel lab_fight1;
    private UILabel lab_fight2;
    private UISprite spr_jiantou;
    private UILabel buff1;
    private UILabel buff2;
    /// <summary>
    /// Delay before the next auto request, counted down by Time.deltaTime in Update.
    /// </summary>
    private float f_autoTime;
    /// <summary>
    /// Passed to ConfirmPolish by the auto loop; true for a request that follows an answered one,
    /// which keeps the item guide popup closed.
    /// </summary>
    private bool isContinue = true;
    /// <summary>
    /// Lazy cache of attribute price rows keyed by PropertyConst, built on the first CalcFight
    /// call.
    /// </summary>
    private Dictionary<PropertyConst, SysAttrPrice> m_CalcFightDic;
    /// <summary>
    /// Set by SetCurSlot when a control row exists for the slot after the current one; gates
    /// showing the next-slot button.
    /// </summary>
    private bool i_isSlotNext;

    public override ViewLayer layerType
    {
      get
      {
        return ViewLayer.NoneLayer;
      }
    }

    public override int panelID
    {
      get
      {
        return 54;
      }
    }

    public override bool isDestroy
    {
      get
      {
        return false;
      }
    }

    public byte CurSlot
    {
      get
      {
        return this.m_CurSlot;
      }
      set
      {
        this.m_CurSlot = value;
      }
    }

    /// <summary>
    /// Turning auto on hides the reroll, auto and save buttons and shows stop. Turning it off also
    /// clears i_isSend, so a request left unanswered does not block the next run. CheckItem and
    /// CheckLockItem write i_isAuto directly to pause without touching the buttons.
    /// </summary>
    private bool AutoPolish
    {
      get
      {
        return this.i_isAuto;
      }
      set
      {
        this.i_isAuto = value;
        this.btnPolish.SetActive(!this.i_isAuto);
        this.btn_PolishAbout.SetActive(!this.i_isAuto);
        this.btnPolishSave.SetActive(!this.i_isAuto);
        this.btn_Stop.SetActive(this.i_isAuto);
        if (this.i_isAuto)
          return;
        this.i_isSend = false;
      }
    }

    protected override void Init()
    {
      this.attribnew = FindInChild<UILabel>("left/equipInfo/attribute/attribnew");
      this.buff1 = FindInChild<UILabel>("buffTip");
      this.buff2 = FindInChild<UILabel>("buffTip2");
      NGUITools.SetActive(this.buff1, false);
      NGUITools.SetActive(this.buff2, false);
      FindInChild<UIWidgetContainer>("rule").onClick = o => RulesView.instance.ShowWindow(this.panelID, null);
      this.lab_fight1 = FindInChild<UILabel>("left/equipInfo/attribute/lab_fight1");
      this.lab_fight2 = FindInChild<UILabel>("left/equipInfo/attribute/lab_fight2");
      this.spr_jiantou = FindInChild<UISprite>("left/equipInfo/attribute/lab_fight2/spr_jiantou");
      // Each row must get its gameobject before isLock is set, because the isLock and Attribute
      // setters use the lock sprite that setter looks up.
      this.attrObjs = new PolishAttributeObj[this.attributeNum];
      for (int index = 0; index < this.attributeNum; ++index)
      {
        this.attrObjs[index] = new PolishAttributeObj();
        GameObject go = this.FindChild("left/equipInfo/attribute/xilian/lock" + index);
        this.attrObjs[index].gameobject = go;
        this.attrObjs[index].isLock = false;
      }
      this.m_zhiyinObj = this.FindChild("left/equipInfo/attribute/xilian/zhiyin");
      this.m_xilianObj = this.FindChild("left/equipInfo/attribute/xilian");
      this.lab_txt = FindInChild<UILabel>("left/equipInfo/attribute/lab_txt");
      NGUITools.SetActive(this.lab_txt, false);
      this.OpenLevel = FindInChild<UILabel>("left/OpenLevel");
      this.btnxilianObj = this.FindChild("left/btnxl");
      this.btnPolish = this.btnxilianObj.FindInChild<Button>("btn_polish");
      this.btnPolish.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnPolishClick);
      this.btn_PolishAbout = this.btnxilianObj.FindInChild<Button>("btn_polish_10");
      this.btn_PolishAbout.onClick = new UIWidgetContainer.VoidDelegate(this.OnAutoPolishClick);
      this.btnPolishSave = this.btnxilianObj.FindInChild<Button>("btn_polish_save");
      this.btnPolishSave.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnPolishSaveClick);
      this.btn_Stop = this.btnxilianObj.FindInChild<Button>("btn_stop");
      this.btn_Stop.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnStopClick);
      this.lab_lvltxt = FindInChild<UILabel>("left/equipInfo/attribute/lab_lvltxt");
      NGUITools.SetActive(this.lab_lvltxt, false);
      this.btn_UpPolish = FindInChild<Button>("left/equipInfo/upPolish");
      // Both arrows stop auto rerolling first, then move one slot up or down; SetCurSlot decides
      // whether that slot exists.
      this.btn_UpPolish.onClick = o =>
      {
        this.AutoPolish = false;
        this.SetCurSlot(this.m_CurSlot + 1);
      };
      this.btn_DoPolish = FindInChild<Button>("left/equipInfo/doPolish");
      this.btn_DoPolish.onClick = o =>
      {
        this.AutoPolish = false;
        this.SetCurSlot(this.m_CurSlot - 1);
      };
      this.m_PolishTpObj = this.FindChild("left/showItem/tupo");
      this.m_PolishXlObj = this.FindChild("left/showItem/xilian");
      this.ckbAutoBuyItem = this.m_PolishXlObj.FindInChild<UIToggle>("autoBuy");
      // Both toggles start from PolishMode and write back to it, so the choices are kept there
      // between openings.
      this.ckbAutoBuyItem.value = (Singleton<PolishMode>.Instance.autoBuyItem);
      EventDelegate.Add(this.ckbAutoBuyItem.onChange, () => Singleton<PolishMode>.Instance.autoBuyItem = (this.ckbAutoBuyItem.value));
      this.spr_PolishGold = this.m_PolishXlObj.FindInChild<UISprite>("gold/icon");
      this.spr_PolishItem = this.m_PolishXlObj.FindInChild<UISprite>("item");
      this.spr_PolishLock = this.m_PolishXlObj.FindInChild<UISprite>("lock");
      this.spr_PolishItem.gameObject.AddComponent<ItemContainer>().initContainer();
      this.spr_PolishItem.GetComponent<ItemContainer>().setGoods(this.polishItemID, 0U, true);
      this.spr_PolishItem.GetComponent<ItemContainer>().updateGoodsSprite(true);
      this.spr_PolishLock.gameObject.AddComponent<ItemContainer>().initContainer();
      this.spr_PolishLock.GetComponent<ItemContainer>().setGoods(this.polishLockID, 0U, true);
      this.spr_PolishLock.GetComponent<ItemContainer>().updateGoodsSprite(true);
      this.lab_PolishGold = this.m_PolishXlObj.FindInChild<UILabel>("gold/num");
      this.lab_PolishItem = this.m_PolishXlObj.FindInChild<UILabel>("item/num");
      this.lab_PolishLock = this.m_PolishXlObj.FindInChild<UILabel>("lock/num");
      this.spr_PolishTpGold = this.m_PolishTpObj.FindInChild<UISprite>("gold/icon");
      this.spr_PolishTpItem = this.m_PolishTpObj.FindInChild<UISprite>("item");
      this.spr_PolishTpItem.gameObject.AddComponent<ItemContainer>().initContainer();
      this.lab_PolishTpGold = this.m_PolishTpObj.FindInChild<UILabel>("gold/num");
      this.lab_PolishTpItem = this.m_PolishTpObj.FindInChild<UILabel>("item/num");
      this.btn_up = FindInChild<Button>("left/btn_up");
      this.btn_up.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnUpClick);
      this.m_AutoWindObj = this.FindChild("left/autowin");
      // Auto-reroll confirmation window. btn_ok starts auto mode, and once togshow is checked
      // OnAutoPolish skips the window.
      this.m_AutoWindObj.SetActive(false);
      this.ckbNoShow = FindInChild<UIToggle>("left/autowin/togshow");
      this.ckbNoShow.value = (Singleton<PolishMode>.Instance.autoShow);
      EventDelegate.Add(this.ckbNoShow.onChange, () => Singleton<PolishMode>.Instance.autoShow = (this.ckbNoShow.value));
      this.m_AutoWindObj.FindInChild<Button>("close").onClick = o => this.m_AutoWindObj.SetActive(false);
      this.m_AutoWindObj.FindInChild<Button>("btn_ok").onClick = o =>
      {
        this.AutoPolish = true;
        this.m_AutoWindObj.SetActive(false);
      };
      this.m_PopupList = this.m_AutoWindObj.FindInChild<UIPopupList>("btn_select");
      // Popup entries are rebuilt from PopList: each value's colour name becomes a key, and the
      // entry equal to the saved autoSelectStar is preselected. If two values share a name, the
      // later value replaces the earlier.
      this.m_PopupList.items.Clear();
      EventDelegate.Add(this.m_PopupList.onChange, new EventDelegate.Callback(this.OnPopCheck));
      this.PopItemList = new Dictionary<string, int>();
      foreach (int pop in this.PopList)
        this.PopItemList[ColorUtils.GetColorLanguage(pop)] = pop;
      foreach (KeyValuePair<string, int> popItem in this.PopItemList)
      {
        this.m_PopupList.items.Add(popItem.Key);
        if (popItem.Value == Singleton<PolishMode>.Instance.autoSelectStar)
          this.m_PopupList.value = popItem.Key;
      }
      this.equipIcon = FindChild("left/equipInfo/icon").AddMissingComponent<ItemContainer>().initContainer();
    }

    protected override void HandleAfterOpenView()
    {
      // Runs one frame of Update so the buff tips are drawn right away.
      this.Update();
    }

    protected override void HandleBeforeCloseView()
    {
      this.curSelectEquip = null;
      this.curSelectEquipPos = null;
      // Resetting i_CurrPos stops onEquipClicked from ignoring the first pick after reopening,
      // unless a position equals 250.
      this.i_CurrPos = 250;
    }

    private void OnPopCheck()
    {
      // The popup text is looked up in PopItemList, the reverse map built in Init, to get the
      // numeric value back.
      Singleton<PolishMode>.Instance.autoSelectStar = (this.PopItemList[this.m_PopupList.value]);
    }

    private void onBtnStopClick(GameObject go)
    {
      this.AutoPolish = false;
    }

    private void OnAutoPolishClick(GameObject o)
    {
      // Each pending attribute at star 12 is matched against a current attribute with the same id.
      // is_Update1 marks current rows already used, so two pending rows cannot claim one. The
      // first unmatched one ends the scan and shows the confirmation dialog, whose callback goes
      // on to OnAutoPolish. Example: pending ids A and A at star 12 with one current A leaves the
      // second unmatched.
      bool unpaired = false;
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
        attrObj.is_Update1 = attrObj.is_Update2 = false;
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
      {
        if (attrObj.Attribute2 != null && attrObj.Attribute2.star == 12U)
        {
          unpaired = true;
          foreach (PolishView.PolishAttributeObj polishAttributeObj in this.attrObjs)
          {
            if (!polishAttributeObj.is_Update1 && polishAttributeObj.Attribute1 != null && polishAttributeObj.Attribute1.id == attrObj.Attribute2.id)
            {
              unpaired = false;
              polishAttributeObj.is_Update1 = true;
              break;
            }
          }
        }
        if (unpaired)
          break;
      }
      if (unpaired)
        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("PolishView_2100"), "Polish", () => this.OnAutoPolish(), string.Empty, null, string.Empty);
      else
        this.OnAutoPolish();
    }

    /// <summary>
    /// If togshow was checked earlier, auto mode starts at once; otherwise the autowin window asks
    /// first.
    /// </summary>
    private void OnAutoPolish()
    {
      if (this.ckbNoShow.value)
        this.AutoPolish = true;
      else
        this.m_AutoWindObj.SetActive(true);
    }

    /// <summary>
    /// Unlocks every row; SetCurSlot calls it, so locks never carry across slots.
    /// </summary>
    private void ClearLock()
    {
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
        attrObj.isLock = false;
      this.attrLockNum = 0;
    }

    /// <summary>
    /// Toggles one row's lock and recounts. A change that would lock all rows is undone, so at
    /// least one row stays free. Locked attributes then move to the front: from the last row down,
    /// a locked row swaps its Attribute1 and lock with the first unlocked row before it. Example:
    /// locking row 3 while row 0 is free leaves row 0 holding that attribute locked, and row 3
    /// holding row 0's old one unlocked.
    /// </summary>
    private void SetLockState(PolishView.PolishAttributeObj po)
    {
      this.attrLockNum = 0;
      po.isLock = !po.isLock;
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
      {
        if (attrObj.isLock)
          ++this.attrLockNum;
      }
      if (this.attrLockNum >= this.attrObjs.Count<PolishView.PolishAttributeObj>())
      {
        po.isLock = false;
        --this.attrLockNum;
      }
      for (int index = this.attrObjs.Length - 1; index >= 0; --index)
      {
        if (this.attrObjs[index].isLock)
        {
          for (int i = 0; i < index; ++i)
          {
            if (!this.attrObjs[i].isLock)
            {
              SysPolishVo attribute1 = this.attrObjs[i].Attribute1;
              this.attrObjs[i].Attribute1 = this.attrObjs[index].Attribute1;
              this.attrObjs[index].Attribute1 = attribute1;
              this.attrObjs[i].isLock = true;
              this.attrObjs[index].isLock = false;
              break;
            }
          }
        }
      }
      // Refreshes the lock item label, whose required count is attrLockNum.
      this.UpdateItemCount();
    }

    /// <summary>
    /// Needs curSelectEquip set; the icon is keyed by the equipment's config id and its goods
    /// instance id.
    /// </summary>
    private void UpdateEquipInfo()
    {
      PGoods curSelectEquip = this.curSelectEquip;
      SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(curSelectEquip.goodsId);
      this.equipIcon.setGoods((uint) dataById.id, curSelectEquip.id, true);
      this.equipIcon.updateGoodsSprite(true);
    }

    /// <summary>
    /// Builds a level text from a table lvl, picking word keys by its form. Traces: 0 gives an
    /// empty string; 80 gives 80 then PolishView_2500; 250 gives 2, PolishView_2200, 50,
    /// PolishView_2300; 300 gives 2 then PolishView_2400, since a whole hundred shows one less.
    /// </summary>
    public string Changelvl(int lvl)
    {
      if (lvl != 0)
      {
        if (lvl > 100)
        {
          int hundreds = lvl / 100;
          int remainder = lvl % 100;
          if (remainder != 0)
            return hundreds.ToString() + LanguageManager.GetWord("PolishView_2200") + remainder.ToString() + LanguageManager.GetWord("PolishView_2300");
          int shownHundreds = hundreds - 1;
          return shownHundreds.ToString() + LanguageManager.GetWord("PolishView_2400");
        }
        if (lvl <= 100)
          return lvl.ToString() + LanguageManager.GetWord("PolishView_2500");
      }
      return string.Empty;
    }

    /// <summary>
    /// Redraws the selected slot: button state from OpenDic, current and pending attribute rows,
    /// the power of the current set, and the slot buttons. Returns at once when no equipment is
    /// chosen.
    /// </summary>
    private void showEuqipInfo()
    {
      if (this.curSelectEquip == null)
        return;
      this.UpdateItemCount();
      // Positions absent from OpenDic are enabled. Present ones are enabled only once
      // OpenLevelLimitManager reports the entry open; otherwise the required level is shown.
      if (Singleton<PolishMode>.Instance.OpenDic.ContainsKey(this.curSelectEquip.equip[0].pos))
      {
        if (!OpenLevelLimitManager.CheckOpenState((int) Singleton<PolishMode>.Instance.OpenDic[this.curSelectEquip.equip[0].pos], false))
        {
          this.btnPolish.isEnabled = false;
          this.btn_PolishAbout.isEnabled = false;
          this.btnPolishSave.isEnabled = false;
          this.OpenLevel.text = this.Changelvl(BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(Singleton<PolishMode>.Instance.OpenDic[this.curSelectEquip.equip[0].pos]).lvl) + LanguageManager.GetWord("PolishView_2600");
          NGUITools.SetActive(this.OpenLevel, true);
        }
        else
        {
          NGUITools.SetActive(this.OpenLevel, false);
          this.btnPolish.isEnabled = true;
          this.btn_PolishAbout.isEnabled = true;
          this.btnPolishSave.isEnabled = true;
        }
      }
      else
      {
        this.btnPolish.isEnabled = true;
        this.btn_PolishAbout.isEnabled = true;
        this.btnPolishSave.isEnabled = true;
      }
      int fullStarCount = 0;
      uint curPolishId = 0;
      uint newPolishId = 0;
      // The is_Update flags mark rows already filled in this pass; they are cleared first so every
      // row can take a new value.
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
        attrObj.is_Update1 = attrObj.is_Update2 = false;
      PPolish curSlot = this.GetCurSlot();
      for (int index = 0; index < this.attributeNum; ++index)
      {
        SysPolishVo curPolishVo = null;
        // Indices past the list or holding zero count as empty. An id not found in the table also
        // becomes 0, through GetPropertyString returning a null vo.
        if (index >= curSlot.polish.Count || (int) curSlot.polish[index] == 0)
        {
          curPolishId = 0U;
        }
        else
        {
          this.GetPropertyString(curSlot.polish[index], out curPolishVo);
          curPolishId = curPolishVo == null ? 0U : curSlot.polish[index];
          // fullStarCount counts current attributes at star 12. When all attributeNum rows reach it, the
          // upgrade button is shown fully, not greyed.
          if (curPolishVo != null && (int) curPolishVo.star == 12)
            ++fullStarCount;
        }
        if (index >= curSlot.polishTmp.Count || (int) curSlot.polishTmp[index] == 0)
        {
          newPolishId = 0U;
          NGUITools.SetActive(this.attribnew, false);
        }
        else
        {
          NGUITools.SetActive(this.attribnew, true);
          newPolishId = curSlot.polishTmp[index];
        }
        // A current attribute goes back into the row already holding the same id, so rows keep
        // their attributes in place; only if none does, the first unfilled row takes it.
        PolishView.PolishAttributeObj attrRow = null;
        foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
        {
          if (!attrObj.is_Update1 && attrObj.Attribute1 != null && curPolishVo != null && attrObj.Attribute1.id == curPolishVo.id)
          {
            attrRow = attrObj;
            attrRow.SetPolishVo1(curPolishId);
            attrRow.is_Update1 = true;
            break;
          }
        }
        if (attrRow == null)
        {
          foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
          {
            if (!attrObj.is_Update1)
            {
              attrRow = attrObj;
              attrRow.SetPolishVo1(curPolishId);
              attrRow.is_Update1 = true;
              break;
            }
          }
        }
        // Set on every pass, so its final state follows the last index.
        this.m_zhiyinObj.SetActive(curPolishId != 0);
        // Pending attributes fill rows in plain order, one per index, with no id matching.
        foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
        {
          if (!attrObj.is_Update2)
          {
            attrRow = attrObj;
            attrRow.SetPolishVo2(newPolishId);
            attrRow.is_Update2 = true;
            break;
          }
        }
        // Auto mode stops when a pending attribute past the first attrLockNum indices has a color
        // at or above autoSelectStar. Example: autoSelectStar 4 stops on color 4, 5 or 6, but not
        // on 3.
        if (this.AutoPolish && index >= this.attrLockNum && (int) newPolishId != 0)
        {
          SysPolishVo dataById = BaseDataMgr.instance.GetDataById<SysPolishVo>(newPolishId);
          if (Singleton<PolishMode>.Instance.autoSelectStar <= (int) dataById.color)
            this.AutoPolish = false;
        }
      }
      // Sums values per attribute type for the current set (attrDic1) and the pending set
      // (attrDic2), so rows of one type add up; two rows with values 30 and 20 give 50.
      Dictionary<PropertyConst, int> attrDic1 = new Dictionary<PropertyConst, int>();
      Dictionary<PropertyConst, int> attrDic2 = new Dictionary<PropertyConst, int>();
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
      {
        if (attrObj.Attribute1 != null)
        {
          if (attrDic1.ContainsKey((PropertyConst) (int) attrObj.Attribute1.attr))
          {
            Dictionary<PropertyConst, int> attrDic;
            uint attr;
            PropertyConst key;
            (attrDic = attrDic1)[key = (PropertyConst) (int) (attr = attrObj.Attribute1.attr)] = attrDic[key] + (int) attrObj.Attribute1.value;
          }
          else
            attrDic1[(PropertyConst) (int) attrObj.Attribute1.attr] = (int) attrObj.Attribute1.value;
        }
        if (attrObj.Attribute2 != null)
        {
          if (attrDic2.ContainsKey((PropertyConst) (int) attrObj.Attribute2.attr))
          {
            Dictionary<PropertyConst, int> attrDic;
            uint attr;
            PropertyConst key;
            (attrDic = attrDic2)[key = (PropertyConst) (int) (attr = attrObj.Attribute2.attr)] = attrDic[key] + (int) attrObj.Attribute2.value;
          }
          else
            attrDic2[(PropertyConst) (int) attrObj.Attribute2.attr] = (int) attrObj.Attribute2.value;
        }
      }
      // Only the current power is computed locally; the pending power is requested from the server
      // and drawn later by ShowFinalPower.
      uint curFight = this.CalcFight(attrDic1);
      this.lab_fight1.text = "[5e4541]" + curFight.ToString();
      NGUITools.SetActive(this.lab_fight2, false);
      NGUITools.SetActive(this.attribnew, false);
      if (attrDic2.Count != 0)
      {
        // Asks for the server power figure only outside auto mode, when the slot has pending
        // results, isShowEquipPolish is not yet set and no save is in progress. DataUpdated clears
        // the flag when the answer arrives.
        if (!this.i_isAuto && curSlot.polishTmp.Count > 0 && (!Singleton<GoodsMode>.Instance.isShowEquipPolish && !Singleton<PolishMode>.Instance.isSaving))
        {
          Singleton<GoodsMode>.Instance.isShowEquipPolish = true;
          Singleton<GoodsControl>.Instance.RequestCalcFight31(2, 1, this.curSelectEquip.id);
        }
      }
      if (this.m_CurSlot > 1)
        this.btn_DoPolish.SetActive(true);
      else
        this.btn_DoPolish.SetActive(false);
      // When all five current attributes are at star 12 the next-slot button shows normally, and
      // when only some are it shows greyed; either way it shows only if i_isSlotNext. With none at
      // star 12 it shows, not greyed, only while the current slot number is below the count of
      // polishAttrs.
      if (fullStarCount == this.attributeNum)
      {
        this.btn_UpPolish.SetActive(true && this.i_isSlotNext);
        this.btn_UpPolish.background.IsGray = false;
      }
      else if (fullStarCount > 0)
      {
        this.btn_UpPolish.SetActive(true && this.i_isSlotNext);
        this.btn_UpPolish.background.IsGray = true;
      }
      else
      {
        this.btn_UpPolish.SetActive(false || this.m_CurSlot < this.curSelectEquipPos.polishAttrs.Count);
        this.btn_UpPolish.background.IsGray = (this.m_CurSlot >= this.curSelectEquipPos.polishAttrs.Count);
      }
      this.lab_lvltxt.text = string.Format(LanguageManager.GetWord("PolishView_2700"), curSlot.slot);
      NGUITools.SetActive(this.lab_lvltxt, this.btn_UpPolish.enabled);
    }

    /// <summary>
    /// Draws the server's power answer as powerlist[0] minus the player's FightPoint: blue with the
    /// updown arrow when higher, red with updown1 when lower, no arrow when equal. Example: 12000
    /// against 11500 shows 500 in blue. An empty list hides the label and arrow.
    /// </summary>
    private void ShowFinalPower()
    {
      NGUITools.SetActive(this.attribnew, true);
      if (Singleton<GoodsMode>.Instance.powerlist.Count > 0)
      {
        NGUITools.SetActive(this.lab_fight2, true);
        UILabel labFight2 = this.lab_fight2;
        int powerDiff = (int) (Singleton<GoodsMode>.Instance.powerlist[0] - MeVo.instance.FightPoint);
        string diffText = powerDiff.ToString();
        labFight2.text = diffText;
        this.lab_fight2.color = Singleton<GoodsMode>.Instance.powerlist[0] > MeVo.instance.FightPoint ? ColorConst.BLUEItem_COLOR : ColorConst.RED_COLOR;
        NGUITools.SetActive(this.spr_jiantou, false);
        if (Singleton<GoodsMode>.Instance.powerlist[0] == MeVo.instance.FightPoint)
        {
          NGUITools.SetActive(this.spr_jiantou, false);
        }
        else if (Singleton<GoodsMode>.Instance.powerlist[0] > MeVo.instance.FightPoint)
        {
          NGUITools.SetActive(this.spr_jiantou, true);
          this.spr_jiantou.spriteName = ("updown");
          this.spr_jiantou.SetDimensions(16, 18);
          this.spr_jiantou.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 180f);
        }
        else
        {
          NGUITools.SetActive(this.spr_jiantou, true);
          this.spr_jiantou.spriteName = ("updown1");
          this.spr_jiantou.SetDimensions(16, 18);
          this.spr_jiantou.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 180f);
        }
      }
      else
      {
        NGUITools.SetActive(this.lab_fight2, false);
        NGUITools.SetActive(this.spr_jiantou, false);
      }
    }

    /// <summary>
    /// Each frame drives the auto loop and the buff tips. In auto mode, once f_autoTime has run
    /// down, a request goes out only while i_isSend is false. Frames spent waiting set isContinue,
    /// so the request after an answer passes true and ConfirmPolish opens no item guide. Outside
    /// auto mode isContinue is cleared, so a run's first request passes false.
    /// </summary>
    public override void Update()
    {
      if (this.AutoPolish)
      {
        if (this.f_autoTime > 0.0)
        {
          this.f_autoTime -= Time.deltaTime;
          return;
        }
        if (this.i_isSend)
        {
          this.isContinue = true;
        }
        else
        {
          this.f_autoTime = 0.0f;
          this.ConfirmPolish(true, this.isContinue);
          this.isContinue = false;
        }
      }
      else
        this.isContinue = false;
      // Tips are hidden each frame and shown again only for matching buffs. Type 19 shows its
      // remaining time while positive, and type 20 shows its value when above zero. The scan stops
      // after two matches.
      NGUITools.SetActive(this.buff1, false);
      NGUITools.SetActive(this.buff2, false);
      int seen = 0;
      foreach (BuffData buffData in MeVo.instance.Buffer)
      {
        if (buffData.buffVo.type == 19)
        {
          // endTime is compared with realtimeSinceStartup, and the remaining seconds are fed to
          // GetTimeHhmmss.
          float f = buffData.endTime - Time.realtimeSinceStartup;
          if ((double) f > 0.0)
          {
            this.buff2.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("PolishView_2800"), TimeUtil.GetTimeHhmmss((int) f)));
            NGUITools.SetActive(this.buff2, true);
          }
          ++seen;
        }
        if (buffData.buffVo.type == 20)
        {
          if (buffData.pBuff.val > 0U)
          {
            this.buff1.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("PolishView_2900"), buffData.pBuff.val));
            NGUITools.SetActive(this.buff1, true);
          }
          ++seen;
        }
        if (seen == 2)
          break;
      }
    }

    /// <summary>
    /// Turns summed attribute values into a power figure with SysAttrPrice rows: each value adds
    /// value times price divided by 100, truncated to uint. Example: value 250 with price 120 adds
    /// 300. A type with no price row is logged and adds its raw value.
    /// </summary>
    public uint CalcFight(Dictionary<PropertyConst, int> attrDic)
    {
      if (this.m_CalcFightDic == null)
      {
        this.m_CalcFightDic = new Dictionary<PropertyConst, SysAttrPrice>();
        foreach (SysAttrPrice listByType in BaseDataMgr.instance.GetDataListByType<SysAttrPrice>())
          this.m_CalcFightDic[(PropertyConst) (int) listByType.id] = listByType;
      }
      uint fight = 0;
      foreach (KeyValuePair<PropertyConst, int> attr in attrDic)
      {
        if (this.m_CalcFightDic.ContainsKey(attr.Key))
        {
          fight += (uint) (attr.Value * (float) this.m_CalcFightDic[attr.Key].price / 100f);
        }
        else
        {
          Debug.Log(("Polish Error:" + attr.Key));
          fight += (uint) attr.Value;
        }
      }
      return fight;
    }

    public override void Clear()
    {
      // Closes the equipment list used beside this view before the base cleanup.
      Singleton<SimpleEquipList>.Instance.CloseView();
      base.Clear();
    }

    public override void RegisterUpdateHandler()
    {
      // Every handler added here is removed in CancelUpdateHandler; the two lists must stay
      // matched so no stale handler keeps firing.
      Singleton<SimpleEquipList>.Instance.EquipSelectHandler += new SimpleEquipList.EquipNotification(this.onEquipClicked);
      Singleton<PolishMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
      Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
      Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
      Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= new SimpleEquipList.EquipNotification(this.onEquipClicked);
      Singleton<PolishMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
      Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
      Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
    }

    /// <summary>
    /// Routes model updates. From PolishMode: code 4 clears i_isSend, code 5 stops auto mode, code
    /// 6 redraws the current slot. Goods changes refresh costs, and role equipment changes redraw
    /// the slot. The last check looks only at the code from any sender: it draws the server's power
    /// answer, then clears isShowEquipPolish so showEuqipInfo may ask again.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
      if (sender == Singleton<PolishMode>.Instance)
      {
        Singleton<WaitingView>.Instance.CloseView();
        if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_4)
          this.i_isSend = false;
        else if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_5)
          this.AutoPolish = false;
        else if (code == Singleton<PolishMode>.Instance.UPDATE_CODE_6)
          this.SetCurSlot(this.m_CurSlot);
      }
      else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
        this.UpdateItemCount();
      else if (sender == Singleton<RoleMode>.Instance)
      {
        Singleton<WaitingView>.Instance.CloseView();
        if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
          this.showEuqipInfo();
        else if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
          this.UpdateItemCount();
      }
      if (code != Singleton<GoodsMode>.Instance.UPDATE_FINALPOWER_BY_POLISH)
        return;
      this.ShowFinalPower();
      Singleton<GoodsMode>.Instance.isShowEquipPolish = false;
    }

    /// <summary>
    /// Ignores empty picks and the position already shown. A new pick stops auto mode and stores
    /// the goods and its position's polish data, then SetCurSlot(0) opens the highest slot.
    /// </summary>
    private void onEquipClicked(PEquipPos equipPos, PGoods pGoods)
    {
      if (pGoods == null || equipPos.pos == this.i_CurrPos)
        return;
      this.AutoPolish = false;
      this.curSelectEquip = pGoods;
      this.curSelectEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(pGoods.pos);
      this.i_CurrPos = Convert.ToByte((int)equipPos.pos);
      this.UpdateEquipInfo();
      this.SetCurSlot(0);
      this.showEuqipInfo();
    }

    /// <summary>
    /// Loads the table row for id and formats a display string. Any failure while reading or
    /// formatting, such as a color outside ColorStrings, yields a null vo and a single space.
    /// showEuqipInfo uses only the vo.
    /// </summary>
    private string GetPropertyString(uint id, out SysPolishVo vo)
    {
      try
      {
        vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
        return string.Format(LanguageManager.GetWord("PolishView_3100"), ColorUtils.ColorStrings[(int) vo.color - 1], VoUtils.GetRoleAttr((int) vo.attr), VoUtils.GetAttrPercent(vo.value), vo.star);
      }
      catch
      {
        vo = null;
        return " ";
      }
    }

    /// <summary>
    /// Picks the shown slot. num 0 means the highest slot the equipment has, and maxSlot tracks that
    /// highest slot. If num is not one of the equipment's slots but a control row exists above the
    /// current slot, only a level hint is shown and the current slot is kept.
    /// </summary>
    private void SetCurSlot(int num)
    {
      this.i_isSlotNext = false;
      bool slotFound = false;
      byte maxSlot = 0;
      foreach (PPolish polishAttr in this.curSelectEquipPos.polishAttrs)
      {
        // maxSlot covers only slots seen before a match, since the loop breaks; when num matches
        // no slot the whole list is scanned.
        maxSlot = polishAttr.slot <= maxSlot ? maxSlot : polishAttr.slot;
        if (polishAttr.slot == num)
        {
          slotFound = true;
          this.m_CurSlot = (byte) num;
          break;
        }
      }
      if (num == 0)
      {
        slotFound = true;
        this.m_CurSlot = maxSlot;
      }
      if (slotFound)
      {
        // Control rows are looked up by slot number, so m_CurSlot + 1 reads the next slot's row.
        SysPolishControlVo dataById = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(this.m_CurSlot + 1U);
        if (dataById != null)
          this.i_isSlotNext = true;
      }
      else
      {
        // Example: slots 1 to 3 exist and num is 4. If a row for m_CurSlot + 1 exists, a message
        // gives its required level and the method returns with m_CurSlot and the panels unchanged.
        // Otherwise it falls back to slot 3.
        SysPolishControlVo dataById = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(this.m_CurSlot + 1U);
        if (dataById != null)
        {
          string msg = string.Format(LanguageManager.GetWord("PolishView_3200"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(dataById.lvl));
          this.i_isSlotNext = true;
          MessageManager.Show(msg);
          return;
        }
        this.i_isSlotNext = false;
        this.m_CurSlot = maxSlot;
      }
      PPolish curSlot = this.GetCurSlot();
      // isUpgrade 0 shows the breakthrough panel with costs from the slot's control row:
      // goods[0][1] is compared with gold, goods[1][0] is an item id and goods[1][1] its count.
      // Below the row's level, the attribute block is hidden, a level hint is shown and btn_up is
      // disabled.
      if (curSlot.isUpgrade == 0)
      {
        SysPolishControlVo dataById = BaseDataMgr.instance.GetDataById<SysPolishControlVo>((uint) this.m_CurSlot);
        if (dataById != null && MeVo.instance.Level < dataById.lvl)
        {
          this.m_xilianObj.SetActive(false);
          NGUITools.SetActive(this.lab_txt, true);
          this.lab_txt.text = string.Format(LanguageManager.GetWord("PolishView_3300"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(dataById.lvl));
          this.btn_up.isEnabled = false;
          this.btn_up.background.IsGray = true;
        }
        else
        {
          this.m_xilianObj.SetActive(false);
          NGUITools.SetActive(this.lab_txt, false);
          this.btn_up.isEnabled = true;
          this.btn_up.background.IsGray = false;
        }
        this.m_PolishTpObj.SetActive(true);
        this.m_PolishXlObj.SetActive(false);
        this.spr_PolishTpItem.gameObject.GetComponent<ItemContainer>().setGoods(dataById.goods[1][0], 0U, true);
        this.spr_PolishTpItem.gameObject.GetComponent<ItemContainer>().updateGoodsSprite(true);
        int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(dataById.goods[1][0], -1);
        // Large gold amounts are shortened: 250000 shows 25W, 125000 shows 12W by integer
        // division, and 99999 shows as is.
        if (dataById.goods[0][1] >= 100000U)
          this.lab_PolishTpGold.text = (ulong) (dataById.goods[0][1] / 10000U) + "W";
        else
          this.lab_PolishTpGold.text = dataById.goods[0][1].ToString();
        this.lab_PolishTpGold.color = MeVo.instance.gold >= (ulong) dataById.goods[0][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
        this.lab_PolishTpItem.text = string.Concat(goodsCountInBag, "/", dataById.goods[1][1].ToString());
        this.lab_PolishTpItem.color = goodsCountInBag >= dataById.goods[1][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
        this.btn_up.SetActive(true);
        this.btnxilianObj.SetActive(false);
      }
      else
      {
        this.m_PolishXlObj.SetActive(true);
        this.m_PolishTpObj.SetActive(false);
        this.m_xilianObj.SetActive(true);
        NGUITools.SetActive(this.lab_txt, false);
        this.btn_up.SetActive(false);
        this.btnxilianObj.SetActive(true);
      }
      // Locks are cleared on every slot change, then the slot is redrawn.
      this.ClearLock();
      this.showEuqipInfo();
    }

    /// <summary>
    /// Returns the polishAttrs entry whose slot equals m_CurSlot, or null.
    /// </summary>
    private PPolish GetCurSlot()
    {
      foreach (PPolish polishAttr in this.curSelectEquipPos.polishAttrs)
      {
        if (polishAttr.slot == this.m_CurSlot)
          return polishAttr;
      }
      return null;
    }

    /// <summary>
    /// Refreshes cost labels from bag counts and gold, and stores i_ItemCount and i_LockCount.
    /// Labels turn red when short; one lock item with two locked rows shows 1/2 in red.
    /// </summary>
    private void UpdateItemCount()
    {
      ulong gold = MeVo.instance.gold;
      this.i_ItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.polishItemID, -1);
      this.i_LockCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.polishLockID, -1);
      this.lab_PolishGold.text = this.polishCostGold.ToString();
      this.lab_PolishGold.color = gold >= this.polishCostGold ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
      // While the polish stone buff is active, the stone count is replaced by a fixed word in
      // green, since ConfirmPolish then needs no stone.
      if (Singleton<GlobalBuffMode>.Instance.HavPolishStoneBuff())
      {
        this.lab_PolishItem.text = LanguageManager.GetWord("StrengthenView_100") + "/1";
        this.lab_PolishItem.color = ColorConst.GREEN_COLOR;
      }
      else
      {
        this.lab_PolishItem.text = this.i_ItemCount.ToString() + "/1";
        this.lab_PolishItem.color = this.i_ItemCount > 0 ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
      }
      this.lab_PolishLock.text = string.Concat(this.i_LockCount, "/", this.attrLockNum.ToString());
      this.lab_PolishLock.color = this.i_LockCount >= this.attrLockNum ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
      // Breakthrough costs are refreshed only for slots above 1 that have a control row.
      if (this.m_CurSlot <= 1)
        return;
      SysPolishControlVo dataById = BaseDataMgr.instance.GetDataById<SysPolishControlVo>((uint) this.m_CurSlot);
      if (dataById == null)
        return;
      int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(dataById.goods[1][0], -1);
      if (dataById.goods[0][1] >= 100000U)
        this.lab_PolishTpGold.text = (ulong) (dataById.goods[0][1] / 10000U) + "W";
      else
        this.lab_PolishTpGold.text = dataById.goods[0][1].ToString();
      this.lab_PolishTpGold.color = MeVo.instance.gold >= (ulong) dataById.goods[0][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
      this.lab_PolishTpItem.text = string.Concat(goodsCountInBag, "/", dataById.goods[1][1].ToString());
      this.lab_PolishTpItem.color = goodsCountInBag >= dataById.goods[1][1] ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
    }

    private bool checkIsShengPin(PEquipPos equipPos)
    {
      return true;
    }

    /// <summary>
    /// Runs the same star-12 pairing check as OnAutoPolishClick, but the reroll is manual and runs
    /// once through ConfirmPolish(false, false).
    /// </summary>
    private void onBtnPolishClick(GameObject go)
    {
      if (this.curSelectEquip == null)
      {
        MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
      }
      else
      {
        bool unpaired = false;
        foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
          attrObj.is_Update1 = attrObj.is_Update2 = false;
        foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
        {
          if (attrObj.Attribute2 != null && attrObj.Attribute2.star == 12U)
          {
            unpaired = true;
            foreach (PolishView.PolishAttributeObj polishAttributeObj in this.attrObjs)
            {
              if (!polishAttributeObj.is_Update1 && polishAttributeObj.Attribute1 != null && polishAttributeObj.Attribute1.id == attrObj.Attribute2.id)
              {
                unpaired = false;
                polishAttributeObj.is_Update1 = true;
                break;
              }
            }
          }
          if (unpaired)
            break;
        }
        if (unpaired)
          ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("PolishView_3400"), "Polish", () => this.ConfirmPolish(false, false), string.Empty, null, string.Empty);
        else
          this.ConfirmPolish(false, false);
      }
    }

    /// <summary>
    /// The save request is sent only when some row holds a pending attribute.
    /// </summary>
    private void onBtnPolishSaveClick(GameObject go)
    {
      bool hasPending = false;
      foreach (PolishView.PolishAttributeObj attrObj in this.attrObjs)
      {
        if (attrObj.Attribute2 != null)
        {
          hasPending = true;
          break;
        }
      }
      if (!hasPending)
        return;
      Singleton<PolishControl>.Instance.Request14_12(this.i_CurrPos, this.m_CurSlot);
    }

    /// <summary>
    /// Breakthrough needs the slot's control row and enough gold, passed to isGoldEnough as int.
    /// Too few items opens the guide for that item; otherwise the request is sent.
    /// </summary>
    private void onBtnUpClick(GameObject go)
    {
      SysPolishControlVo dataById = BaseDataMgr.instance.GetDataById<SysPolishControlVo>((uint) this.m_CurSlot);
      if (dataById == null || !GoodsConst.isGoldEnough((int) dataById.goods[0][1], null))
        return;
      int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(dataById.goods[1][0], -1);
      if (goodsCountInBag < dataById.goods[1][1])
        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(dataById.goods[1][0], true);
      else
        Singleton<PolishControl>.Instance.Request14_10(this.i_CurrPos, this.m_CurSlot);
    }

    /// <summary>
    /// Checks costs before a reroll; without enough gold, auto mode stops. With auto-buy on,
    /// CheckItem handles shortages through the mall. Otherwise a lacking stone (unless the buff
    /// covers it) or too few lock items stops auto mode and, on a run's first request, opens the
    /// item guide. A lacking stone also asks for the server power of any pending results, as
    /// showEuqipInfo does.
    /// </summary>
    private void ConfirmPolish(bool isAuto = false, bool isContinue = false)
    {
      this.IsGuideClose = false;
      if (!GoodsConst.isGoldEnough((int) this.polishCostGold, null))
      {
        this.AutoPolish = false;
      }
      else
      {
        if (this.ckbAutoBuyItem.value)
        {
          this.CheckItem(isAuto);
        }
        else
        {
          this.i_ItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.polishItemID, -1);
          this.i_LockCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.polishLockID, -1);
          if (!Singleton<GlobalBuffMode>.Instance.HavPolishStoneBuff() && this.i_ItemCount <= 0)
          {
            if (!isContinue)
              Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.polishItemID, true);
            this.AutoPolish = false;
            PPolish curSlot = this.GetCurSlot();
            if (!this.i_isAuto && curSlot.polishTmp.Count > 0 && (!Singleton<GoodsMode>.Instance.isShowEquipPolish && !Singleton<PolishMode>.Instance.isSaving))
            {
              Singleton<GoodsMode>.Instance.isShowEquipPolish = true;
              Singleton<GoodsControl>.Instance.RequestCalcFight31(2, 1, this.curSelectEquip.id);
            }
          }
          else if (this.i_LockCount < this.attrLockNum)
          {
            if (!isContinue)
              Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.polishLockID, true);
            this.AutoPolish = false;
          }
          else
            this.RequestPolish(this.m_CurSlot);
        }
      }
    }

    /// <summary>
    /// With the buff active the stone is not needed. With no stone in the bag, i_isAuto is cleared
    /// without the setter, keeping the buttons but pausing the Update loop, and the auto-buy view
    /// opens. Confirming restores i_isAuto to iAuto and runs the lock check; cancelling stops auto
    /// mode. Returns true only when the request was sent directly.
    /// </summary>
    private bool CheckItem(bool iAuto = false)
    {
      if (Singleton<GlobalBuffMode>.Instance.HavPolishStoneBuff())
        return this.CheckLockItem(iAuto);
      this.i_ItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.polishItemID, -1);
      if (this.i_ItemCount <= 0)
      {
        this.i_isAuto = false;
        PLimitGoods plimitgoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, this.polishItemID);
        bool moneyIsMencent = plimitgoods.moneyType == 11;
        Singleton<MallMode>.Instance.ShowAutoBuyView(this.polishItemID, "POLISH_ITEM" + this.polishItemID, moneyIsMencent, () =>
        {
          this.i_isAuto = iAuto;
          this.CheckLockItem(iAuto);
        }, () => this.AutoPolish = false);
        return false;
      }
      return this.CheckLockItem(iAuto);
    }

    /// <summary>
    /// Lock items are checked only when rows are locked. A shortage pauses the same way and opens
    /// the auto-buy view for the lock item, and confirming sends the reroll.
    /// </summary>
    private bool CheckLockItem(bool iAuto = false)
    {
      if (this.attrLockNum != 0)
      {
        this.i_LockCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.polishLockID, -1);
        if (this.i_LockCount < this.attrLockNum)
        {
          this.i_isAuto = false;
          PLimitGoods plimitgoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, this.polishLockID);
          bool moneyIsMencent = plimitgoods.moneyType == 11;
          Singleton<MallMode>.Instance.ShowAutoBuyView(this.polishLockID, "POLISH_LOCK_ITEM" + this.polishLockID, moneyIsMencent, () =>
          {
            this.i_isAuto = iAuto;
            this.RequestPolish(this.m_CurSlot);
          }, () => this.AutoPolish = false);
          return false;
        }
      }
      this.RequestPolish(this.m_CurSlot);
      return true;
    }

    /// <summary>
    /// Sends the ids of the current attributes in locked rows along with the auto-buy flag;
    /// i_isSend then holds the auto loop until DataUpdated clears it.
    /// </summary>
    private void RequestPolish(byte slot)
    {
      List<uint> lockids = new List<uint>();
      for (int index = 0; index < this.attrObjs.Count<PolishView.PolishAttributeObj>(); ++index)
      {
        if (this.attrObjs[index].isLock && this.attrObjs[index].Attribute1 != null)
          lockids.Add(this.attrObjs[index].Attribute1.id);
      }
      this.IsGuideClose = true;
      Singleton<PolishControl>.Instance.Request14_11(this.i_CurrPos, slot, this.ckbAutoBuyItem.value, lockids);
      this.i_isSend = true;
    }

    public void AddPolishEffect()
    {
    }

    /// <summary>
    /// One attribute row: the current attribute (Attribute1), the pending one (Attribute2), their
    /// labels and a lock toggle. is_Update1 and is_Update2 are scratch flags for the view's
    /// matching passes.
    /// </summary>
    public class PolishAttributeObj
    {
      private GameObject m_GameObject;
      private bool is_Lock;
      public bool is_Update1;
      public bool is_Update2;
      private SysPolishVo m_PolishVo1;
      private SysPolishVo m_PolishVo2;
      public uint i_star1;
      public uint i_star2;
      public UISprite m_LockSprite;
      private UILabel m_attribute1;
      private UILabel m_attribute2;

      /// <summary>
      /// Setting the row object looks up its labels and lock sprite and binds the lock click to the
      /// view's SetLockState; it must come first, since the other setters use these.
      /// </summary>
      public GameObject gameobject
      {
        get
        {
          return this.m_GameObject;
        }
        set
        {
          this.m_GameObject = value;
          this.m_attribute1 = this.m_GameObject.FindInChild<UILabel>("attribute1");
          this.m_attribute2 = this.m_GameObject.FindInChild<UILabel>("attribute2");
          this.m_LockSprite = this.m_GameObject.FindInChild<UISprite>("lock");
          this.m_GameObject.FindInChild<UIWidgetContainer>("lock").onClick = o => Singleton<PolishView>.Instance.SetLockState(this);
        }
      }

      public bool isLock
      {
        get
        {
          return this.is_Lock;
        }
        set
        {
          // The sprite name follows the flag: suo2 when locked, suo3 when unlocked.
          this.is_Lock = value;
          if (this.is_Lock)
            this.m_LockSprite.spriteName = "suo2";
          else
            this.m_LockSprite.spriteName = "suo3";
        }
      }

      public SysPolishVo Attribute1
      {
        get
        {
          return this.m_PolishVo1;
        }
        // A null attribute clears the label and hides the lock sprite; a set one shows both.
        set
        {
          this.m_PolishVo1 = value;
          if (this.m_PolishVo1 == null)
          {
            this.m_attribute1.text = (string.Empty);
            NGUITools.SetActive(this.m_LockSprite, false);
          }
          else
          {
            NGUITools.SetActive(this.m_LockSprite, true);
            this.m_attribute1.text = (GetPropertyString(this.m_PolishVo1));
          }
        }
      }

      public SysPolishVo Attribute2
      {
        get
        {
          return this.m_PolishVo2;
        }
        set
        {
          this.m_PolishVo2 = value;
          if (this.m_PolishVo2 == null)
            this.m_attribute2.text = (string.Empty);
          else
            this.m_attribute2.text = (GetPropertyString(this.m_PolishVo2));
        }
      }

      public void SetPolishVo1(uint id)
      {
        this.Attribute1 = GetSysPolishVo(id);
      }

      public void SetPolishVo2(uint id)
      {
        this.Attribute2 = GetSysPolishVo(id);
      }

      private static SysPolishVo GetSysPolishVo(uint id)
      {
        return BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
      }

      /// <summary>
      /// color is a 1-based index into ColorStrings; a null vo gives an empty string.
      /// </summary>
      private static string GetPropertyString(SysPolishVo vo)
      {
        if (vo != null)
        {
          return string.Format(LanguageManager.GetWord("PolishView_3700"), VoUtils.RoleAttrFormat((PropertyConst) (int) vo.attr, vo.value, false, true, true, "：", string.Empty, string.Empty), vo.star, ColorUtils.ColorStrings[(int) vo.color - 1]);
        }
        return string.Empty;
      }
    }
  }
}
