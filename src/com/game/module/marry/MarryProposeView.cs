/*
 * Drives a marriage proposal dialog through OpenView(type, ...). With type 1, a married player
 * gets a divorce confirmation instead of the view. Otherwise the view opens with agree and refuse
 * hidden; the player picks a target from the name list, which is toggled by btn_list or its child
 * r, and Propose confirms the price and checks the friend's level before calling
 * MarryControl.CallPropose. With type 2 and requestType 2, a select-one alert answers with kind 2
 * and no view opens; otherwise the view shows agree and refuse, which answer with kind 1. When a
 * parent UIPanel is given, the view is reparented under it and its panels are re-depthed above it.
 */
namespace com.game.module.marry
{
using System;
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Confirm;
using PCustomDataType;
using com.game.module.Love;
using Com.Game.Module.Manager;
using Com.Game.Module.Friend;
using com.game.Public.Message;

    public class MarryProposeView : BaseView<MarryProposeView>
    {
        /// <summary>What the view is opened for: to propose (1), or to answer a request (2).</summary>
        public enum ProposeType : byte
        {
            PROPOSE = 1,
            REPLYREQUEST = 2,
        }

        public override string url
        {
            get
            {
                return "UI/Marry/MarryPropose.assetbundle";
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
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override  int panelID
        {
            get
            {
                return 110;
            }
        }

        Button btn_propose;
        Button btn_refuse;
        Button btn_agree;
        GameObject btn_list;
        GameObject btn_r;
        UIToggle ckb_list;
        Button btn_close;

        /// <summary>
        /// OpenView stores type, marryName and marryId before base.OpenView, so HandleAfterOpenView
        /// can read them. SetMarryName later replaces marryName and marryId.
        /// </summary>
        byte type;
        string marryName;
        ulong marryId;

        UILabel desc;
        UIPanel parent;

        UILabel Tiptxt;
        private UIPopupList pop_Select;
        public static GameObject marryNameListView;
        /// <summary>
        /// Tracks whether the name list is open. The btn_list and r handlers both flip it, so a
        /// click on either one keeps them in step.
        /// </summary>
        private bool isListOnClick;
        private Dictionary<string, ulong> m_PopItemList = new Dictionary<string, ulong>(); 
        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("btn_close");
            // Default close also shuts LoveView when it is open and closes MarryNameListView.
            // HandleAfterOpenView replaces this handler when a parent is given, and that
            // replacement does not close the name list.
            btn_close.onClick = (GameObject obj) =>
            {
                if (LoveView.Instance.IsOpened)
                {
                    LoveView.Instance.CloseView();
                }
                this.CloseView();
                MarryNameListView.Instance.CloseView();
            };
            btn_propose = this.FindInChild<Button>("btn_propose");
            btn_propose.onClick = Propose;

            btn_refuse = this.FindInChild<Button>("btn_refuse");
            btn_refuse.onClick = (GameObject obj) =>
            {
                AnwserRequest(false);
            };
            btn_agree = this.FindInChild<Button>("btn_agree");
            btn_agree.onClick = (GameObject obj) =>
            {
                AnwserRequest(true);
            };
            btn_list = FindChild("btn_list");
            btn_r = btn_list.FindChild("r").gameObject;
            ckb_list = this.FindInChild<UIToggle>("btn_list");
            // The flag is flipped first, then acted on. The first click sets it true, opens the
            // list against this view's gameObject and sets r's x scale to 1. The next click sets
            // it false, closes the list and mirrors r to x scale -1.
            btn_list.GetComponent<Button>().onClick = delegate (GameObject obj)
            {
                isListOnClick = !isListOnClick;
                if (isListOnClick)
                {
                    MarryNameListView.Instance.OpenviewPanel(this.gameObject);
                    btn_list.FindChild("r").gameObject.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    MarryNameListView.Instance.CloseView();
                    btn_list.FindChild("r").gameObject.transform.localScale = new Vector3(-1, 1, 1);
                }
            };
            btn_r.GetComponent<Button>().onClick = delegate (GameObject obc)
            {
                isListOnClick = !isListOnClick;
                if (isListOnClick)
                {
                    
                    MarryNameListView.Instance.OpenviewPanel(this.gameObject);
                    btn_list.FindChild("r").gameObject.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    MarryNameListView.Instance.CloseView();
                    btn_list.FindChild("r").gameObject.transform.localScale = new Vector3(-1, 1, 1);
                }
            };
            desc = this.FindInChild<UILabel>("desc");
            Tiptxt = this.FindInChild<UILabel>("desc/Label");
        }
        /// <summary>
        /// Opens or closes the name list from a toggle state. It uses OpenView rather than
        /// OpenviewPanel, and it does not touch isListOnClick or r's scale.
        /// </summary>
        private void onList(bool state)
        {
            Debug.Log(state);
            if (!state)
            {
                MarryNameListView.Instance.CloseView();
            }
            else
            {
                MarryNameListView.Instance.OpenView();
            }
        }
        /// <summary>
        /// Clears IsShowRequestTips before sending the answer with kind 1 and the stored marryId.
        /// The view then closes whatever the answer.
        /// </summary>
        private void AnwserRequest(bool isAgree)
        {
            MarryMode.Instance.IsShowRequestTips = false;
            MarryControl.Instance.AnwserRequest(1, marryId, isAgree);
            CloseView();
        }

        /// <summary>
        /// Does nothing while marryId is 0, which is the default from OpenView until SetMarryName
        /// supplies a target. The confirmation cost is diam[0] of price row 4501. On confirm, the
        /// target must still be a friend, or message 1200 is shown. Their level must also reach the
        /// level of guide limit 110: with that limit at 30, a friend at level 25 gets the level
        /// message and no proposal is sent.
        /// </summary>
        private void Propose(GameObject obj)
        {
            if (marryId > 0)
            {
                SysPriceVo data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4501u);
                uint[] gold = data.diam;
                // The third format argument joins the diamond amount and the word
                // MarryProposeView_200, each with its own color tag.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryProposeView_100"), string.Format("[0ea4cf]{0}[-]", marryName), string.Format("[1aba00]{0}[-]", gold[0] + string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("MarryProposeView_200")))), "OK_CANCEL", delegate ()
                {
                    PRelationInfo friend = Singleton<FriendMode>.Instance.findFriend(marryId);
                    if (friend != null)
                    {
                        int DateLvl = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(110).lvl;
                        if (friend.lvl < DateLvl)
                        {
                            MessageManager.Show(LanguageManager.GetWord("MarryProposeView_1000") + DateLvl + LanguageManager.GetWord("MarryProposeView_1100"));
                        }
                        else
                        {
                            MarryControl.Instance.CallPropose(marryId);
                        }
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("MarryProposeView_1200"));
                    }
                }, NGUIText.Alignment.Automatic);
            }
            
        }

        /// <summary>
        /// Updates the btn_list label and the target that Propose and AnwserRequest use.
        /// </summary>
        public void SetMarryName(string marryName, ulong marryId)
        {
            btn_list.FindChild("label").GetComponent<UILabel>().text = marryName;
            this.marryName = marryName;
            this.marryId = marryId;
        }

        /// <summary>
        /// Each open sends a two-way friend info request. It then hides desc, and only type 2 shows
        /// it again.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            FriendControl.Instance.SendRequestForFriendInfoTwoWay();
            NGUITools.SetActive(desc, false);
            if (parent != null)
            {
                FindChild("mask").SetActive(false);
                btn_close.onClick = delegate (GameObject obj)
                {
                    this.CloseView();
                    if (LoveView.Instance.IsOpened)
                    {
                        LoveView.Instance.CloseView();
                    }
                };
                gameObject.transform.parent = parent.transform;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localEulerAngles = Vector3.zero;
                // Panels, inactive ones included, are sorted by their current depth and renumbered
                // from parent.depth + 1, so their relative order is kept. For example, with parent
                // depth 10 and child depths 5, 2 and 8, the order 2, 5, 8 becomes 11, 12, 13.
                UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>(true);
                Array.Sort<UIPanel>(panels, delegate (UIPanel a, UIPanel b)
                {
                    return a.depth.CompareTo(b.depth);
                });
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].depth = parent.depth + i + 1;
                }
            }
            // Type 1 hides the answer buttons. Type 2 hides the propose and list buttons, shows
            // desc with the requester's name and hides the tip label. Any other type leaves every
            // button as the prefab set it.
            if (type == 1)
            {
                btn_agree.SetActive(false);
                btn_refuse.SetActive(false);
            }
            else if (type == 2)
            {
                btn_close.SetActive(true);
                btn_list.SetActive(false);
                btn_propose.SetActive(false);
                desc.text = string.Format("[0ea4cf]{0}[-]", marryName) + LanguageManager.GetWord("MarryProposeView_400");
                NGUITools.SetActive(desc, true);
                NGUITools.SetActive(Tiptxt, false);
            }
        }

        /// <summary>
        /// parent is stored before the early returns, so it is set even when the view does not
        /// open. For type 1 with a married player, the alert shows the divorce cost gold[0] from
        /// price row 4507 and, on confirm, calls CallDivorce(false, Normal); the view stays closed.
        /// For type 2 with requestType 2, the select-one alert answers through kind 2 with marryId,
        /// and the view also stays closed.
        /// </summary>
        public void OpenView(byte type, string marryName = null, ulong marryId = 0, byte requestType = 0, UIPanel parent = null)
        {
            this.parent = parent;
            if (type == 1)
            {
                if (MeVo.instance.IsMarry)
                {
                    SysPriceVo data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4507u);
                    uint[] gold = data.gold;
                    ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryProposeView_500"), string.Format("[FED600]{0}[-]", MeVo.instance.loveName), string.Format("[FED600]{0}[-]", gold[0] + LanguageManager.GetWord("MarryProposeView_600"))), "OK_CANCEL", delegate ()
                    {
                        MarryControl.Instance.CallDivorce(false, MarryControl.DivorceType.Normal);
                    }, NGUIText.Alignment.Automatic);
                    return;
                }
            }
            else if (type == 2)
            {
                if (requestType == 2)
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryProposeView_700"), string.Format("[4958c5]{0}[-]", MeVo.instance.loveName)), "SELECT_ONE", delegate ()
                    {
                        // Both choices clear IsShowRequestTips and send kind 2 for this marryId,
                        // differing only in the agree flag.
                        MarryControl.Instance.AnwserRequest(2, marryId, true);
                        MarryMode.Instance.IsShowRequestTips = false;
                    }, LanguageManager.GetWord("MarryProposeView_800"), delegate ()
                    {
                        MarryMode.Instance.IsShowRequestTips = false;
                        MarryControl.Instance.AnwserRequest(2, marryId, false);
                    }, LanguageManager.GetWord("MarryProposeView_900"));
                    return;
                }
            }
            this.type = type;
            this.marryName = marryName;
            this.marryId = marryId;
            base.OpenView();
        }
    }
}
