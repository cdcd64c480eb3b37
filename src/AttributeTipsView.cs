/*
 * Shows floating text for the player's attribute gains and an animated fight-point change on a
 * top-layer panel. Start snapshots the attributes and fight point from MeVo.instance. Each later
 * UpdateMeAttribute, while started, compares current values with that snapshot, queues one message
 * per positive gain through ShowAttributeTips, hands the fight-point change to ShowZhanLi, and
 * then takes a new snapshot. Queuing opens the view. Update then drains the queue into pooled
 * labels that rise and fade, runs the fight-point roll-up, and closes the view once nothing is
 * queued or animating.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AttributeTipsView : BaseView<AttributeTipsView>
{
    /// <summary>
    /// Parent transform for the effect that SetEffect loads when a fight-point change starts.
    /// </summary>
    private GameObject m_effobj;
    /// <summary>
    /// Pending AttributMsg items, filled by ShowAttributeTips and drained by Update.
    /// </summary>
    private Queue msgQueue = new Queue();
    /// <summary>
    /// Label pool: the first entry is the template label itself, and later entries are clones that
    /// Update makes when every pooled label is still active.
    /// </summary>
    private List<GameObject> msgObjs = new List<GameObject>();
    private GameObject attLabel;
    private UILabel zhanli;
    private UILabel tempZhanLi;
    /// <summary>
    /// Fight point last passed to ShowZhanLi as the new value; UpdateMeAttribute compares the
    /// current fight point against it.
    /// </summary>
    private ulong curZhanLi;
    /// <summary>
    /// Fight point before the change being shown; Update adds addZl to it for the total label.
    /// </summary>
    private ulong oldZhanLi;
    /// <summary>
    /// Signed change being shown; tempAddZl is the stepped counter that walks toward its absolute
    /// value before the delta label appears.
    /// </summary>
    private long addZl;
    private long tempAddZl;
    /// <summary>
    /// True while the fight-point animation runs, which keeps Update from closing the view.
    /// </summary>
    private bool showZl;
    private bool temp;
    /// <summary>
    /// Snapshot of MeVo attributes taken by setValue; every difference in UpdateMeAttribute is
    /// measured against these fields.
    /// </summary>
    private ulong Hp;
    private uint Att;
    private uint AttMin;
    private uint AttMax;
    private uint DefP;
    private uint DefM;
    private uint Luck;
    private uint DefRe;
    private uint Hit;
    private uint Dodge;
    private uint Crit;
    private uint Flex;
    private uint HurtReP;
    private uint HurtReM;
    private uint HurtP;
    private uint HurtM;
    private uint RatioFire;
    private uint RatioThunder;
    private uint RatioIce;
    private uint HurtFire;
    private uint HurtThunder;
    private uint HurtIce;
    /// <summary>
    /// Default label position used by the two-argument ShowAttributeTips.
    /// </summary>
    private Vector2 defPoint = new Vector2(-180f, -100f);
    /// <summary>
    /// Set on the first HandleAfterOpenView so that a fight-point change recorded before the labels
    /// existed is replayed once.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// Gate for UpdateMeAttribute, set by Start and cleared by Stop.
    /// </summary>
    private bool isStart;
    /// <summary>
    /// Earliest time the next queued message may be shown, giving a 0.5 s gap between messages.
    /// </summary>
    private float nextTime;
    /// <summary>
    /// Earliest time of the next counter step, 0.1 s apart.
    /// </summary>
    private float nextTime_zl;
    /// <summary>
    /// Time at which the finished fight-point labels start to rise and fade, 1 s after the counter
    /// completes.
    /// </summary>
    private float overTime;
    /// <summary>
    /// Current instance of the loaded effect; it is destroyed before each replacement, so the
    /// callbacks keep only one under m_effobj.
    /// </summary>
    private GameObject m_effectObj;

    public override bool waiting
    {
        get { return false; }
    }

    public override string url
    {
        get { return "UI/Tips/AttributeTips/AttributeTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    /// <summary>
    /// Stores the old and new fight point even when it returns early, so HandleAfterOpenView can
    /// replay a change that arrived before Init found the labels. When the two values differ, it
    /// resets the counter, shows the total label at its start position, starts the effect load and
    /// opens the view if needed.
    /// </summary>
    private void ShowZhanLi(ulong curZl, ulong newZl)
    {
        curZhanLi = newZl;
        oldZhanLi = curZl;
        if (curZl == newZl || zhanli == null)
        {
            return;
        }
        // Unsigned subtraction wraps, and the cast then yields a negative delta for a drop: old
        // 1000 and new 900 give -100.
        addZl = (long)(newZl - curZl);
        tempAddZl = 0L;
        showZl = true;
        NGUITools.SetActive(tempZhanLi, true);
        tempZhanLi.alpha = 1f;
        tempZhanLi.transform.localPosition = new Vector3(40f, -100f, 0f);
        SetEffect(m_effobj);
        zhanli.alpha = 1f;
        // Both labels are reset to their start positions because a previous run left them moved up
        // and faded.
        zhanli.transform.localPosition = new Vector3(65f, -60f, 0f);
        if (!IsOpened)
        {
            base.OpenView();
        }
    }

    protected override void HandleAfterOpenView()
    {
        // Replayed on the first open only, using the values ShowZhanLi stored.
        if (!isInit)
        {
            isInit = true;
            ShowZhanLi(oldZhanLi, curZhanLi);
        }
        base.HandleAfterOpenView();
        // Panel depth is forced high here, in Init and in every Update, to keep the tips above
        // other panels.
        gameObject.GetComponent<UIPanel>().depth = 100000;
    }

    public void ShowAttributeTips(PropertyConst type, long value)
    {
        ShowAttributeTips(type, value, defPoint);
    }

    /// <summary>
    /// Builds one message from a localized attribute name plus the signed value and queues it;
    /// opening the view is what lets Update display it. Zero and negative values queue nothing, and
    /// so do types not listed in the switch.
    /// </summary>
    public void ShowAttributeTips(PropertyConst type, long value, Vector2 point)
    {
        if (value <= 0L)
        {
            return;
        }
        string msg = null;
        switch (type)
        {
            case PropertyConst.hp:
                msg = LanguageManager.GetWord("AttributeTipsView_100");
                break;
            case PropertyConst.att_min:
                msg = LanguageManager.GetWord("Role.Attr32");
                break;
            case PropertyConst.att_max:
                msg = LanguageManager.GetWord("Role.Attr33");
                break;
            case PropertyConst.luck:
                msg = LanguageManager.GetWord("Role.Attr7");
                break;
            case PropertyConst.def_p:
                msg = LanguageManager.GetWord("Role.Attr8");
                break;
            case PropertyConst.def_m:
                msg = LanguageManager.GetWord("Role.Attr9");
                break;
            case PropertyConst.def_re:
                msg = LanguageManager.GetWord("Role.Attr10");
                break;
            case PropertyConst.hit:
                msg = LanguageManager.GetWord("AttributeTipsView_400");
                break;
            case PropertyConst.dodge:
                msg = LanguageManager.GetWord("AttributeTipsView_500");
                break;
            case PropertyConst.crit:
                msg = LanguageManager.GetWord("AttributeTipsView_600");
                break;
            case PropertyConst.flex:
                msg = LanguageManager.GetWord("AttributeTipsView_700");
                break;
            case PropertyConst.hurt_re_p:
                msg = LanguageManager.GetWord("Role.Attr15");
                break;
            case PropertyConst.hurt_re_m:
                msg = LanguageManager.GetWord("Role.Attr16");
                break;
            case PropertyConst.hurt_p:
                msg = LanguageManager.GetWord("Role.Attr18");
                break;
            case PropertyConst.hurt_m:
                msg = LanguageManager.GetWord("Role.Attr19");
                break;
            case PropertyConst.ratio_fire_wall:
                msg = LanguageManager.GetWord("Role.Attr24");
                break;
            case PropertyConst.ratio_thunder:
                msg = LanguageManager.GetWord("Role.Attr25");
                break;
            case PropertyConst.ratio_ice_frost:
                msg = LanguageManager.GetWord("Role.Attr26");
                break;
            case PropertyConst.hurt_fire_wall:
                msg = LanguageManager.GetWord("Role.Attr27");
                break;
            case PropertyConst.hurt_thunder:
                msg = LanguageManager.GetWord("Role.Attr28");
                break;
            case PropertyConst.hurt_ice_frost:
                msg = LanguageManager.GetWord("Role.Attr29");
                break;
            default:
                return;
        }
        AttributMsg attributMsg = new AttributMsg();
        if (value < 0L)
        {
            msg += value;
            attributMsg.color = Color.red;
        }
        else
        {
            // A gain of 25 on luck becomes the localized luck name followed by +25, in the high
            // green color.
            msg = msg + "+" + value;
            attributMsg.color = com.game.consts.ColorConst.GREEN_HIGH_COLOR;
        }
        attributMsg.msg = msg;
        attributMsg.point = point;
        msgQueue.Enqueue(attributMsg);
        if (!IsOpened)
        {
            base.OpenView();
        }
    }

    protected override void Init()
    {
        // attLabel is the template for every message label; it is hidden and added to the pool so
        // the first message reuses it before any clone is made.
        attLabel = FindChild("Label");
        zhanli = this.FindInChild<UILabel>("zhanli");
        m_effobj = FindChild("TempZhanLi/effobj");
        tempZhanLi = this.FindInChild<UILabel>("TempZhanLi");
        // Both fight-point labels start hidden; ShowZhanLi and Update turn them on.
        NGUITools.SetActive(tempZhanLi, false);
        NGUITools.SetActive(zhanli, false);
        attLabel.SetActive(false);
        msgObjs.Add(attLabel);
        gameObject.GetComponent<UIPanel>().depth = 100000;
    }

    /// <summary>
    /// Takes the baseline that UpdateMeAttribute compares against, so the first update shows only
    /// changes made since this call.
    /// </summary>
    public void Start()
    {
        isStart = true;
        setValue();
        curZhanLi = MeVo.instance.FightPoint;
    }

    public void Stop()
    {
        isStart = false;
    }

    private void setValue()
    {
        Hp = MeVo.instance.Hp;
        Att = MeVo.instance.Att;
        AttMin = MeVo.instance.AttMin;
        AttMax = MeVo.instance.AttMax;
        Luck = MeVo.instance.Luck;
        DefP = MeVo.instance.DefP;
        DefM = MeVo.instance.DefM;
        DefRe = MeVo.instance.DefRe;
        Hit = MeVo.instance.Hit;
        Dodge = MeVo.instance.Dodge;
        Crit = MeVo.instance.Crit;
        Flex = MeVo.instance.Flex;
        HurtReP = MeVo.instance.HurtReP;
        HurtReM = MeVo.instance.HurtReM;
        HurtP = MeVo.instance.HurtP;
        HurtM = MeVo.instance.HurtM;
        RatioFire = MeVo.instance.RatioFireWall;
        RatioThunder = MeVo.instance.RatioThunder;
        RatioIce = MeVo.instance.RatioIceFrost;
        HurtFire = MeVo.instance.HurtFireWall;
        HurtThunder = MeVo.instance.HurtThunder;
        HurtIce = MeVo.instance.HurtIceFrost;
    }

    /// <summary>
    /// Each attribute is compared as current minus snapshot. ShowAttributeTips drops losses, so
    /// only gains are queued, in this order. Only one of physical or magic hurt is reported, chosen
    /// by the player's attack type.
    /// </summary>
    public void UpdateMeAttribute()
    {
        if (!isStart)
        {
            return;
        }
        ShowZhanLi(curZhanLi, MeVo.instance.FightPoint);
        // Hp is unsigned, so a loss wraps and the cast gives a negative value: 500 minus 600
        // becomes -100, which ShowAttributeTips discards.
        ShowAttributeTips(PropertyConst.hp, (long)(MeVo.instance.Hp - Hp));
        ShowAttributeTips(PropertyConst.att_min, MeVo.instance.AttMin - (long)AttMin);
        ShowAttributeTips(PropertyConst.att_max, MeVo.instance.AttMax - (long)AttMax);
        ShowAttributeTips(PropertyConst.luck, MeVo.instance.Luck - (long)Luck);
        ShowAttributeTips(PropertyConst.def_p, MeVo.instance.DefP - (long)DefP);
        ShowAttributeTips(PropertyConst.def_m, MeVo.instance.DefM - (long)DefM);
        ShowAttributeTips(PropertyConst.def_re, MeVo.instance.DefRe - (long)DefRe);
        ShowAttributeTips(PropertyConst.hit, MeVo.instance.Hit - (long)Hit);
        ShowAttributeTips(PropertyConst.dodge, MeVo.instance.Dodge - (long)Dodge);
        ShowAttributeTips(PropertyConst.crit, MeVo.instance.Crit - (long)Crit);
        ShowAttributeTips(PropertyConst.flex, MeVo.instance.Flex - (long)Flex);
        ShowAttributeTips(PropertyConst.hurt_re_p, MeVo.instance.HurtReP - (long)HurtReP);
        ShowAttributeTips(PropertyConst.hurt_re_m, MeVo.instance.HurtReM - (long)HurtReM);
        if (MeVo.instance.AttType == AttType.phy)
        {
            ShowAttributeTips(PropertyConst.hurt_p, MeVo.instance.HurtP - (long)HurtP);
        }
        else
        {
            ShowAttributeTips(PropertyConst.hurt_m, MeVo.instance.HurtM - (long)HurtM);
        }
        ShowAttributeTips(PropertyConst.ratio_fire_wall, MeVo.instance.RatioFireWall - (long)RatioFire);
        ShowAttributeTips(PropertyConst.ratio_thunder, MeVo.instance.RatioThunder - (long)RatioThunder);
        ShowAttributeTips(PropertyConst.ratio_ice_frost, MeVo.instance.RatioIceFrost - (long)RatioIce);
        ShowAttributeTips(PropertyConst.hurt_fire_wall, MeVo.instance.HurtFireWall - (long)HurtFire);
        ShowAttributeTips(PropertyConst.hurt_thunder, MeVo.instance.HurtThunder - (long)HurtThunder);
        ShowAttributeTips(PropertyConst.hurt_ice_frost, MeVo.instance.HurtIceFrost - (long)HurtIce);
        // Takes a new snapshot so the next call reports only changes made after this one.
        setValue();
    }

    /// <summary>
    /// Runs every frame while open. canClose stays true only when the queue is empty, no label is
    /// active and no fight-point animation is running.
    /// </summary>
    public override void Update()
    {
        bool canClose = msgQueue.Count == 0;
        gameObject.GetComponent<UIPanel>().depth = 100000;
        // At most one message leaves the queue per 0.5 s, so a burst of gains appears staggered
        // one after another instead of overlapping at the same point.
        if (msgQueue.Count > 0 && Time.time >= nextTime)
        {
            canClose = false;
            nextTime = Time.time + 0.5f;
            AttributMsg attributMsg = msgQueue.Dequeue() as AttributMsg;
            GameObject msgObj = null;
            // Reuses the first hidden pooled label; only when all labels are active is a clone of
            // attLabel made and added to the pool.
            foreach (GameObject labelObj in msgObjs)
            {
                if (!labelObj.activeInHierarchy)
                {
                    msgObj = labelObj;
                    break;
                }
            }
            if (msgObj == null)
            {
                msgObj = NGUITools.AddChild(gameObject, attLabel);
                msgObjs.Add(msgObj);
            }
            UILabel label = msgObj.GetComponent<UILabel>();
            label.alpha = 1f;
            label.text = attributMsg.msg;
            label.color = attributMsg.color;
            msgObj.transform.localPosition = new Vector3(attributMsg.point.x, attributMsg.point.y);
            msgObj.SetActive(true);
        }
        // Each active label rises 3 units and loses 0.05 alpha per frame, so one that starts at
        // alpha 1 hides itself after about 20 frames and becomes reusable.
        for (int i = 0; i < msgObjs.Count; i++)
        {
            GameObject labelObj = msgObjs[i];
            if (labelObj.activeInHierarchy)
            {
                canClose = false;
                Vector3 pos = labelObj.transform.localPosition;
                pos.y += 3f;
                labelObj.transform.localPosition = pos;
                UILabel label = labelObj.GetComponent<UILabel>();
                float alpha = label.alpha - 0.05f;
                label.alpha = alpha;
                if (alpha <= 0f)
                {
                    labelObj.SetActive(false);
                }
            }
        }
        if (showZl)
        {
            canClose = false;
            // Counter finished: the delta label is shown and held until overTime. After that, both
            // labels rise 10 units and lose 0.1 alpha per frame, and the animation ends when the
            // delta label reaches 0.
            if (tempAddZl == System.Math.Abs(addZl))
            {
                NGUITools.SetActive(zhanli, true);
                if (Time.time >= overTime)
                {
                    Vector3 tempPos = tempZhanLi.transform.localPosition;
                    tempPos.y += 10f;
                    tempZhanLi.transform.localPosition = tempPos;
                    tempZhanLi.alpha = tempZhanLi.alpha - 0.1f;
                    Vector3 zlPos = zhanli.transform.localPosition;
                    zlPos.y += 10f;
                    zhanli.transform.localPosition = zlPos;
                    float zlAlpha = zhanli.alpha - 0.1f;
                    zhanli.alpha = zlAlpha;
                    if (zlAlpha <= 0f)
                    {
                        showZl = false;
                        NGUITools.SetActive(zhanli, false);
                        NGUITools.SetActive(tempZhanLi, false);
                    }
                }
            }
            else if (Time.time >= nextTime_zl)
            {
                nextTime_zl = Time.time + 0.1f;
                uint showValue = 0u;
                string sign = string.Empty;
                // A gain gets an explicit plus sign; a negative delta already prints its own
                // minus.
                if (addZl > tempAddZl)
                {
                    sign = "+";
                }
                // Moves each decimal digit of tempAddZl one step toward the matching digit of the
                // absolute delta, and stops at the first position where neither number has more
                // digits. For a delta of 352 starting from 0, the steps are 111, 222, 332, 342,
                // 352, so the number of steps equals the largest digit distance.
                for (int digit = 0; digit < 10; digit++)
                {
                    double unit = System.Math.Pow(10d, digit);
                    uint target = (uint)(System.Math.Abs(addZl) / unit);
                    uint shown = (uint)(tempAddZl / unit);
                    if (target == 0u && shown == 0u)
                    {
                        break;
                    }
                    target %= 10u;
                    shown %= 10u;
                    if (target == shown)
                    {
                        showValue += (uint)(target * unit);
                    }
                    else if (target > shown)
                    {
                        showValue += (uint)((shown + 1u) * unit);
                    }
                    else
                    {
                        showValue += (uint)((shown - 1u) * unit);
                    }
                }
                tempAddZl = showValue;
                // Both labels get final values: the total is old plus delta, which wraps back to
                // the new value for a drop. The stepped counter only decides when the delta label
                // is shown.
                tempZhanLi.text = (oldZhanLi + (ulong)addZl) + string.Empty;
                zhanli.text = sign + addZl;
                // Once the counter matches, the 1 s hold before fading starts now.
                if (System.Math.Abs(addZl) == tempAddZl)
                {
                    overTime = Time.time + 1f;
                }
            }
        }
        // Nothing is queued or moving, so the view closes; the next queued message or fight-point
        // change reopens it.
        if (canClose)
        {
            CloseView();
        }
    }

    /// <summary>
    /// Empties the pool list and any pending messages; the pooled label objects themselves are not
    /// destroyed here.
    /// </summary>
    public override void Destroy()
    {
        msgObjs.Clear();
        msgQueue.Clear();
    }

    /// <summary>
    /// Loads the UI effect asynchronously and attaches it under effobj. The callback does nothing
    /// if the view has closed in the meantime. Otherwise it destroys the previous instance first,
    /// so repeated fight-point changes keep only one effect.
    /// </summary>
    public void SetEffect(GameObject effobj)
    {
        string url = com.game.utils.UrlUtils.GetUIEffectUrl("20007");
        AssetManager.Instance.LoadAsset<GameObject>(url, new LoadAssetFinish<GameObject>((GameObject asset) =>
        {
            if (!IsOpened)
            {
                return;
            }
            if (asset != null)
            {
                if (m_effectObj != null)
                {
                    Object.Destroy(m_effectObj);
                    m_effectObj = null;
                }
                m_effectObj = Object.Instantiate<GameObject>(asset);
                com.game.module.effect.CommonEffectControler.DoGameObject(m_effectObj, url);
                m_effectObj.SetActive(false);
                // Scale is captured before reparenting and restored afterwards, because assigning
                // transform.parent keeps world scale and would change the local scale.
                Vector3 scale = m_effectObj.transform.localScale;
                m_effectObj.transform.parent = effobj.transform;
                m_effectObj.transform.localPosition = Vector3.zero;
                m_effectObj.transform.localScale = scale;
                m_effectObj.transform.localEulerAngles = Vector3.zero;
                m_effectObj.SetActive(true);
                m_effectObj.name = "r_effect";
                // The layer is copied from effobj so the effect is drawn on the same layer as the
                // tips.
                NGUITools.SetLayer(m_effectObj, effobj.layer);
            }
        }), null, true, true, false, false, true);
    }

    /// <summary>
    /// One queued floating message: its text, start position and color.
    /// </summary>
    private class AttributMsg
    {
        public string msg;
        public Vector2 point;
        public Color color;
    }
}
