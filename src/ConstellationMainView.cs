/*
 * Runs a window with three tabs (star, soul and medicine) built on NGUI toggles, each of which
 * swaps the title and shows its own sub-view. Init finds the widgets, binds the SoulView and
 * MedicineView singletons to child objects of this window, sets the soul tab as checked and only
 * then attaches the state-change handlers. OpenViewByType stores the tab to show, and
 * HandleAfterOpenView checks that tab one frame later, which fires its handler. Each handler
 * checks the tab's open state and either records the tab in curTab and currentClickNavID or puts
 * the previous tab back. Update polls two modes once a second to show or hide each tab's hhhd
 * child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using com.game.module.test;
using com.game.module.Alchemy.Medicine;
using Com.Game.Module.Soul;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Role.Equip;

[Hotfix(HotfixFlag.Stateless)]
public class ConstellationMainView : BaseView<ConstellationMainView>
{
    public UIToggle chkStar;
    public UIToggle chkSoul;
    public UIToggle chkMedicine;
    private UIToggle curTab;
    /// <summary>
    /// Children named hhhd under each toggle, hidden in Init; Update later drives the soul and
    /// medicine ones, and the star one is only ever hidden in this class.
    /// </summary>
    private GameObject hhhd_star;
    private GameObject hhhd_soul;
    private GameObject hhhd_Medicine;


    public enum ToggleType
    {
        NAV_star = 1,
        NAV_SOUL = 2,
        NAV_Medicine = 3,
    }

    /// <summary>
    /// Written by OpenViewByType and by every tab handler that passes its check, so
    /// HandleAfterOpenView reselects whichever tab was set last.
    /// </summary>
    public ToggleType currentClickNavID = ToggleType.NAV_SOUL;
    private UILabel txtTitle;

    public Button btnClose;

    public override string url
    {
        get
        {
            return "UI/Constellation/ConstellationMainView.assetbundle";
        }
    }

    public override int panelID
    {
        get { return 177; }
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
        get { return true; }
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void CloseView()
    {
        base.CloseView();
    }

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        txtTitle = FindInChild<UILabel>("bg/title_bg/title");

        btnClose = FindInChild<Button>("btn_close");
        btnClose.onClick = (GameObject go) => { CloseView(); };

        chkStar = FindInChild<UIToggle>("function/chb_menu_constellview");
        chkSoul = FindInChild<UIToggle>("function/ckb_soul");
        chkMedicine = FindInChild<UIToggle>("function/ckb_Medicine");

        hhhd_star = NGUITools.FindChild(chkStar.gameObject, "hhhd");
        hhhd_soul = NGUITools.FindChild(chkSoul.gameObject, "hhhd");
        hhhd_Medicine = NGUITools.FindChild(chkMedicine.gameObject, "hhhd");
        hhhd_star.SetActive(false);
        hhhd_soul.SetActive(false);
        hhhd_Medicine.SetActive(false);
        // The soul and medicine views use children of this window as their root, so they must be
        // bound here before any tab handler calls their OpenView; both start hidden.
        Singleton<SoulView>.Instance.gameObject = FindChild("Soul");
        Singleton<SoulView>.Instance.gameObject.SetActive(false);

        Singleton<MedicineView>.Instance.gameObject = FindChild("Medicine");
        Singleton<MedicineView>.Instance.gameObject.SetActive(false);

        // Values are set before the handlers are attached, so this initial selection runs no
        // handler and opens no sub-view.
        chkSoul.value = true;
        curTab = chkSoul;
        chkStar.value = false;
        chkMedicine.value = false;
        chkStar.onStateChange = new UIToggle.OnStateChange(onStarStateChange);
        chkSoul.onStateChange = new UIToggle.OnStateChange(onSoulStateChange);
        chkMedicine.onStateChange = new UIToggle.OnStateChange(onMedicineStateChange);

    }
    /// <summary>
    /// Defaults to the medicine tab; the stored value is only acted on once the base OpenView
    /// reaches HandleAfterOpenView.
    /// </summary>
    public void OpenViewByType(ToggleType currentClickNavID = ToggleType.NAV_Medicine)
    {
        this.currentClickNavID = currentClickNavID;
        OpenView();

    }
    void onMedicineStateChange(bool state)
    {
        if (state)
        {
            // A locked tab reverts to the previous tab by checking curTab again, which unchecks
            // this one through the toggle group. curTab starts as the soul tab and is then set
            // after a tab passes its check.
            if (OpenLevelLimitManager.CheckOpenState(221, true))
            {
                // UIToggle.current is the toggle that is raising this event, here chkMedicine, so
                // a later lock falls back to it.
                curTab = UIToggle.current;
                currentClickNavID = ToggleType.NAV_Medicine;
                Singleton<MedicineView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("ConstellationMainView_100");
            }
            else
            {
                curTab.value = true;
            }
        }
        else
        {
            // The toggle group unchecks this tab when another is checked, which closes the
            // medicine sub-view.
            Singleton<MedicineView>.Instance.CloseView();
        }
    }

    protected override void HandleAfterOpenView()
    {
        switch (currentClickNavID)
        {
            case ToggleType.NAV_star:
               // Each coroutine runs on the toggle's own component and applies the choice a frame
               // later.
               chkStar.StartCoroutine(delayToChangeToggle(chkStar));
                break;
            case ToggleType.NAV_SOUL:
                chkSoul.StartCoroutine(delayToChangeToggle(chkSoul));
                break;
            case ToggleType.NAV_Medicine:
                chkMedicine.StartCoroutine(delayToChangeToggle(chkMedicine));
                break;
            default:
                break;
        }
        // Only the local y is reset to 0; x and z are kept as they are.
        Vector3 loc = gameObject.transform.localPosition;
        loc.y = 0;
        this.gameObject.transform.localPosition = loc;
    }
    protected override void HandleBeforeCloseView()
    {
        // Closes the equip list that the soul tab opens, and the medicine view, before asking
        // AlchemyMode to recheck its CHECK_RED_POINT_ALL state.
        Singleton<SimpleEquipList>.Instance.CloseView();
        Singleton<MedicineView>.Instance.CloseView();
        Singleton<AlchemyMode>.Instance.DataUpdate(AlchemyMode.CHECK_RED_POINT_ALL);
    }
    public override void Clear()
    {
        Singleton<MedicineView>.Instance.Clear();
        Singleton<MedicinePurificationView>.Instance.Clear();
    }

    /// <summary>
    /// Yields one frame, then sets startsActive and value; checking the toggle fires its
    /// onStateChange handler, which does the open-state check and opens the sub-view.
    /// </summary>
    private IEnumerator delayToChangeToggle(UIToggle toggle)
    {
        yield return 0;
        toggle.startsActive = true;
        toggle.value = true;
    }

    void onSoulStateChange(bool state)
    {
        if (state)
        {
            if (OpenLevelLimitManager.CheckOpenState(177, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = ToggleType.NAV_SOUL;
                Singleton<SoulView>.Instance.OpenView();
                // The equip list is attached to the soul view's UIPanel at a fixed offset;
                // HandleBeforeCloseView closes it.
                openSimpleEquipList(Singleton<SoulView>.Instance.gameObject);
                txtTitle.text = LanguageManager.GetWord("ConstellationMainView_200");
            }
            else
            {
                curTab.value = true;
            }
        }
        else
        {
            Singleton<SoulView>.Instance.CloseView();
        }
    }

    /// <summary>
    /// The star tab has no sub-view and no unchecked branch; it only changes the title and the
    /// stored tab.
    /// </summary>
    void onStarStateChange(bool state)
    {
        if (state)
        {
            if (OpenLevelLimitManager.CheckOpenState(228, true))
            {
                curTab = UIToggle.current;
                currentClickNavID = ToggleType.NAV_star;
                txtTitle.text = LanguageManager.GetWord("ConstellationMainView_300");
            }
            else
            {
                curTab.value = true;
            }
        }
    }
    void openSimpleEquipList(GameObject go)
    {
        Singleton<SimpleEquipList>.Instance.OpenView(go.GetComponent<UIPanel>(), new Vector3(-378, -61), SimpleEquipParentType.ConstellMainView);
    }

    float nextShowTipsTime = 0;
	public override void Update ()
	{
        // Throttles polling to once a second of game time: an update at Time.time 5.2 sets the
        // next one for after 6.2.
        if (Time.time > nextShowTipsTime)
        {
            nextShowTipsTime = Time.time + 1;
            hhhd_soul.SetActive(Singleton<SoulMode>.Instance.iSshowHHHD);
            hhhd_Medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
        }
    }
}
