/*
 * Shows a 3D preview of a maid model with a context button and plays a sound while the view is
 * open. Init finds the widgets and passes CreateMode as the callback to
 * DisplayCreater.CreateMaidObj, which places the created object under the model container and
 * starts its animations. The button label depends on MaidMode.isOneDay and the state of daily goal
 * 17. It is set in Init and HandleAfterOpenView, then refreshed every half second in Update.
 * Update also hides the model container whenever VIPYueKaWuXianView is open, and OnDetail uses the
 * same flag and goal state to choose where a click goes.
 */
using Com.Game.Module.Maid;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.VIP;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using UnityEngine;

using com.game.module.DailyGoal;
using com.game.sound;
using com.elrinia.bases.display.character;
using com.game.module.test;


[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MaidPreView : com.game.module.test.BaseView<MaidPreView>
{
    /// <summary>
    /// The current model's display object and GameObject, kept so CreateMode can release them
    /// before replacing them and Destroy can release them on teardown.
    /// </summary>
    private Com.Game.Module.Role.RoleDisplay roleMode;
    private GameObject curMode;
    private GameObject Model;


    private SpinWithMouse spin;
    private UILabel desc;
    private UISprite diamicon;

    /// <summary>
    /// Time after which Update next refreshes the button label; it starts at 0, so the first Update
    /// refreshes at once.
    /// </summary>
    private float nextTime;
    public override string url
    {
        get
        {
            return "UI/OutLook/MaidPreView.assetbundle";
        }
    }



    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return false;
        }
    }


    public override int panelID
    {
        get
        {
            return 328;
        }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    private void CreateMode(GameObject go,Com.Game.Module.Role.RoleDisplay rm)
    {

        if (roleMode != null)
            roleMode.Dispose();


        if (curMode != null)
            GameObject.Destroy(curMode);

        // If the view is no longer open when the callback runs, the new object is destroyed and
        // not stored.
        if (IsOpened == false)
        {
            GameObject.Destroy(go);
            return;
        }


        roleMode = rm;
        curMode = go;
        go.transform.parent = Model.transform;
        go.transform.localPosition = Vector3.zero;
        // The model is scaled uniformly by 180 and turned half a turn about the vertical axis.
        go.transform.localScale = Vector3.one * 180;
        go.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

        if (go.GetComponent<Collider>() != null)
            go.GetComponent<Collider>().enabled = false;

        NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));

        Model.SetActive(true);
        // SpinWithMouse on the container now rotates this object.
        spin.target = go.transform;
        PlayAnimation(go);
    }

    /// <summary>
    /// Plays "show2" once, then uses vp_Timer to switch to "idel" after that clip's length; the
    /// null check skips the switch if the object was destroyed in the meantime.
    /// </summary>
    private void PlayAnimation(GameObject go)
    {
        Animation ani = go.GetComponent<Animation>();
        ani.Play("show2");
        vp_Timer.In(ani.GetClip("show2").length, delegate ()
        {
            if (go != null)
                go.GetComponentInChildren<Animation>().Play("idel");
        });
    }


    public override void Destroy()
    {
        base.Destroy();
        // Releases the model that CreateMode kept after the base teardown, and clears roleMode so
        // it is not disposed twice.
        if (curMode != null)
            GameObject.Destroy(curMode);

        if (roleMode != null)
        {
            roleMode.Dispose();
            roleMode = null;
        }
    }



    protected override void HandleAfterOpenView()
    {
        // Everything is muted before clip "3029" plays; HandleBeforeCloseView stops that clip and
        // unmutes, so the two must stay paired.
        SoundMgr.Instance.MuteAll();
        SoundMgr.Instance.PlayUIAudio("3029", 0, false);
        PCustomDataType.PDailyGoal pdaily = DailyGoalMode.Instance.GetPDailyGoal(17);
        if (null != pdaily)
        {
            // If isOneDay is false, the label uses "MaidPreView_300"; otherwise it uses "_100"
            // when the goal state is non-zero and "_200" when it is 0. If there is no goal record,
            // the text is left as it is.
            FindInChild<Button>("btn").label.text = MaidMode.Instance.isOneDay ? (pdaily.state != 0 ? LanguageManager.GetWord("MaidPreView_100"): LanguageManager.GetWord("MaidPreView_200")) : LanguageManager.GetWord("MaidPreView_300");
        }
    }
    protected override void HandleBeforeCloseView()
    {
        
        SoundMgr.Instance.Stop("3029", false);
        SoundMgr.Instance.NoMuteAll();
    }
    protected override void Init()
    {
        diamicon = FindInChild<UISprite>("diamicon");
        Model = FindChild("modelContianer");
        var btn = FindInChild<Button>("btn_close");
        btn.clickDelegate += CloseView;
        spin = Model.GetComponent<SpinWithMouse>();
        // Uses the first SysMaidSystemVo entry, so the list must not be empty.
        var  vo = BaseDataMgr.instance.GetDataListByType<SysMaidSystemVo>()[0];
        DisplayCreater.CreateMaidObj(vo,CreateMode);

        FindInChild<Button>("btn").onClick = OnDetail;
        PCustomDataType.PDailyGoal pdaily = DailyGoalMode.Instance.GetPDailyGoal(17);
        if (null != pdaily)
        {
            FindInChild<Button>("btn").label.text = MaidMode.Instance.isOneDay ? (pdaily.state != 0 ? LanguageManager.GetWord("MaidPreView_400") : LanguageManager.GetWord("MaidPreView_500")) : LanguageManager.GetWord("MaidPreView_600");
        }


        FindInChild<UILabel>("buy").SetActive(MaidMode.Instance.isOneDay);
    }


    public override void Update()
    {
        // Throttles the label refresh to at most once every 0.5 seconds of game time.
        if (Time.time > nextTime)
        {
            nextTime = Time.time + 0.5f;
            PCustomDataType.PDailyGoal pdaily = DailyGoalMode.Instance.GetPDailyGoal(17);

            if (null != pdaily)
            {
                FindInChild<Button>("btn").label.text = MaidMode.Instance.isOneDay ? (pdaily.state != 0 ? LanguageManager.GetWord("MaidPreView_1000") : LanguageManager.GetWord("MaidPreView_1100")) : LanguageManager.GetWord("MaidPreView_1200");
            }

        }

        //模型隐藏
        if (Singleton<VIPYueKaWuXianView>.Instance.IsOpened)
        {
            if (Model.activeSelf)
                Model.SetActive(false);
        }
        else
        {
            if (!Model.activeSelf)
                Model.SetActive(true);
        }
    }


    private void OnDetail(GameObject go)
    {
        if (OpenLevelLimitManager.CheckOpenState(325, true))
        {
            if (MaidMode.Instance.isOneDay)
            {
                PCustomDataType.PDailyGoal pdaily = DailyGoalMode.Instance.GetPDailyGoal(17);

                if (null != pdaily)
                {
                    // A state of 0 opens the VIP view and keeps this one open. Any other state
                    // closes this view, calls MaidControl.Get, and opens the maid page, which is
                    // the same path used when isOneDay is false. If there is no goal record, the
                    // click does nothing.
                    if (pdaily.state == 0)
                    {
                        Singleton<VIPYueKaWuXianView>.Instance.OpenView();
                    }
                    else
                    {
                        CloseView();
                        Singleton<MaidControl>.Instance.Get();
                        Singleton<OutLookView>.Instance.OpenMaid();
                    }
                }

            }
            else
            {
                CloseView();
                Singleton<MaidControl>.Instance.Get();
                Singleton<OutLookView>.Instance.OpenMaid();
            }
        }
    }
}
