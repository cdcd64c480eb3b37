/*
 * Shows a list of wedding room time slots from MarryMode, lets the player pick a free slot and
 * book it, or cancel a booking they already hold. Init wires the buttons and asks MarryControl for
 * the room list. DataUpdated, run when MarryMode raises dataUpdated with code 1, builds one grid
 * row per room from a template row and decides which buttons show. Selection is kept in the static
 * selectId, which DataUpdated seeds, OnRoomSelect changes and OnOrder reads. OnOrder hands the
 * chosen free room to UpdateDiyongquan, which counts certain bag items, shows a confirm dialog,
 * and on OK calls MarryControl.OrderRoom with either an item id or 0.
 */
using System;
using Com.Game.Module.Role;
using com.net;
using com.game.manager;
using UnityEngine;
using com.game.data;
using com.elrinia.bases.display.controler;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.consts;
using com.game.module.map;
using com.elrinia.bases.debug;
using com.game.module.fight;
using com.game.vo;

namespace com.game.module.marry

{
    public class MarryOrderRoomView : BaseView<MarryOrderRoomView>
    {
        UIGrid grid;
        Button btnOk;
        Button btnCancel;
        Button btn_type;

        GameObject none;
        /// <summary>
        /// Static, so the selection outlives a closed view and is shared by every instance. 0 means
        /// nothing is chosen yet, and only then does DataUpdated fill in the first free room.
        /// </summary>
        static ushort selectId = 0;


        public override string url
        {
            get { return "UI/Marry/MarryOrderRoom.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        override protected bool IsNeedGC
        {
            get { return true; }
        }

        /// <summary>
        /// After the base cleanup, removes the _MainTex texture from the material of the atlas used
        /// by the title sprite, so that material no longer holds the texture.
        /// </summary>
        protected override void GC()
        {
            base.GC();

            UIAtlas atlas = FindInChild<UISprite>("bg/biaoti/jh_biaoti_right").atlas;
            atlas.spriteMaterial.SetTexture("_MainTex", null);
        }

        public override int panelID
        {
            get { return 111; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Both action buttons start hidden; DataUpdated shows them once room data exists. The
            // room list is requested last, after every control it will update has been found.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };


            grid = FindInChild<UIGrid>("timeList/grid");
            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnOrder;
            btnOk.SetActive(false);

            btnCancel = FindInChild<Button>("btn_cancel");
            btnCancel.SetActive(false);
            btnCancel.onClick = onCancel;

            none = FindChild("none");

            btn_type = FindInChild<Button>("btn_type");
            btn_type.onClick = o =>
            {
                Singleton<MarryOrderTypeView>.Instance.OpenView();
                CloseView();
            };
            Singleton<MarryControl>.Instance.GetRoomInfo();
        }


        /// <summary>
        /// Looks up the player's own room by MyRoomId. If the list is null or holds no matching
        /// room, nothing happens. Otherwise the dialog shows that room's start time, and CancelRoom
        /// is sent only if the player presses OK.
        /// </summary>
        void onCancel(GameObject go)
        {
            PCustomDataType.PMarryRoom mr = null;
            if (Singleton<MarryMode>.Instance.MarryRoomList != null)
                mr = Singleton<MarryMode>.Instance.MarryRoomList.Find(o =>
                {
                    return o.roomId == Singleton<MarryMode>.Instance.MyRoomId;
                });
            if (mr != null)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryOrderRoomView_800"), extoTime(mr.time)), "OK_CANCEL", () =>
                {
                    Singleton<MarryControl>.Instance.CancelRoom();
                });
            }
        }

        /// <summary>
        /// Refreshes the four item counts from the bag, then takes the first matching branch. For
        /// type 2, item 100334 is offered if any is held, otherwise 100333. For type 3, 100336 is
        /// offered first, then 100335. Any other case pays the normal cost and passes 0. Example:
        /// type 2 with langmanFree = {3, 0} falls to the second branch and books with 100333. Each
        /// OK callback reads selectId, theme and type when it runs, not when the dialog opens.
        /// </summary>
        void UpdateDiyongquan(PCustomDataType.PMarryRoom marryRoom)
        {
            Singleton<MarryMode>.Instance.haohuaFree[0] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100335, -1);
            Singleton<MarryMode>.Instance.haohuaFree[1] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100336, -1);

            Singleton<MarryMode>.Instance.langmanFree[0] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100333, -1);
            Singleton<MarryMode>.Instance.langmanFree[1] = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100334, -1);

            if (Singleton<MarryMode>.Instance.m_MarryType == 2 && Singleton<MarryMode>.Instance.langmanFree[1] > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryOrderRoomView_900"), "OK_CANCEL", () =>
                {
                    Singleton<MarryControl>.Instance.OrderRoom(selectId, (byte)Singleton<MarryMode>.Instance.m_MarryTheme,
                        Singleton<MarryMode>.Instance.m_MarryType, 100334);
                });
            }
            else if (Singleton<MarryMode>.Instance.m_MarryType == 2 && Singleton<MarryMode>.Instance.langmanFree[0] > 0 &&
                     Singleton<MarryMode>.Instance.langmanFree[1] == 0)
            {
                SysItemVo sys = BaseDataMgr.instance.GetDataById<SysItemVo>(100333);
                ConfirmMgr.Instance.ShowOkCancelAlert(
                    string.Format(LanguageManager.GetWord("MarryOrderRoomView_1000"), int.Parse(sys.value) / 100f), "OK_CANCEL", () =>
                    {
                        Singleton<MarryControl>.Instance.OrderRoom(selectId, (byte)Singleton<MarryMode>.Instance.m_MarryTheme,
                            Singleton<MarryMode>.Instance.m_MarryType, 100333);
                    });
            }

            else if (Singleton<MarryMode>.Instance.m_MarryType == 3 && Singleton<MarryMode>.Instance.haohuaFree[1] > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryOrderRoomView_1100"), "OK_CANCEL", () =>
                {
                    Singleton<MarryControl>.Instance.OrderRoom(selectId, (byte)Singleton<MarryMode>.Instance.m_MarryTheme,
                        Singleton<MarryMode>.Instance.m_MarryType, 100336);
                });
            }
            else if (Singleton<MarryMode>.Instance.m_MarryType == 3 && Singleton<MarryMode>.Instance.haohuaFree[0] > 0 &&
                     Singleton<MarryMode>.Instance.haohuaFree[1] == 0)
            {
                SysItemVo sys = BaseDataMgr.instance.GetDataById<SysItemVo>(100335);
                ConfirmMgr.Instance.ShowOkCancelAlert(
                    string.Format(LanguageManager.GetWord("MarryOrderRoomView_1200"), int.Parse(sys.value) / 100f), "OK_CANCEL", () =>
                    {
                        Singleton<MarryControl>.Instance.OrderRoom(selectId, (byte)Singleton<MarryMode>.Instance.m_MarryTheme,
                            Singleton<MarryMode>.Instance.m_MarryType, 100335);
                    });
            }
            else
            {
                // cost[0] is cast to a money type for its display name, and cost[1] is the amount.
                // Type 1 uses one message text and every other type uses another. The first
                // placeholder gets the colored price and the second gets the room's start time.
                SysLove love = Singleton<MarryMode>.Instance.GetMarryLoveData((uint)Singleton<MarryMode>.Instance.m_MarryTheme, Singleton<MarryMode>.Instance.m_MarryType);

                string tipFormat = string.Empty;
                if (Singleton<MarryMode>.Instance.m_MarryType == 1)
                {
                    tipFormat = LanguageManager.GetWord("MarryOrderRoomView_100");
                }
                else
                {
                    tipFormat = LanguageManager.GetWord("MarryOrderRoomView_700");
                }
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(tipFormat, string.Format("[4958c5]{0}[-]", love.cost[1] + StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)love.cost[0])), string.Format("[1aba00]{0}[-]", extoTime(marryRoom.time))), "OK_CANCEL", () =>
                {
                    Singleton<MarryControl>.Instance.OrderRoom(selectId, (byte)Singleton<MarryMode>.Instance.m_MarryTheme,
                        Singleton<MarryMode>.Instance.m_MarryType, 0);
                });
            }
        }



        /// <summary>
        /// If theme or type is still 0, the player is sent to the type view instead. Only a room in
        /// the list whose id equals selectId and whose state is 0 goes on to booking; any other
        /// case is silently ignored.
        /// </summary>
        void OnOrder(GameObject obj)
        {
            if (Singleton<MarryMode>.Instance.m_MarryTheme == 0 || Singleton<MarryMode>.Instance.m_MarryType == 0)
            {
                Singleton<MarryOrderTypeView>.Instance.OpenView();
                CloseView();
                return;
            }

            PCustomDataType.PMarryRoom marryRoom = null;
            foreach (var pMarryRoom in Singleton<MarryMode>.Instance.MarryRoomList)
            {
                if (pMarryRoom.roomId == selectId)
                {
                    marryRoom = pMarryRoom;
                    break;
                }
            }
            if (marryRoom != null && marryRoom.state == 0)
            {
                UpdateDiyongquan(marryRoom);
            }
        }

        /// <summary>
        /// Adds an ItemContainer to the child if it has none, shows the goods sprite, and sets the
        /// child "name" label's text and color from GoodsConst.
        /// </summary>
        void SetItem(string path, uint goodsId)
        {
            ItemContainer vc = FindChild(path).AddMissingComponent<ItemContainer>().initContainer();
            vc.setGoods(goodsId);
            vc.updateGoodsSprite();
            UILabel nameLabel = vc.gameObject.FindInChild<UILabel>("name");
            string name;
            Color color;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            nameLabel.text = name;
            nameLabel.color = color;
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler, which removes the same delegate so a closed
        /// view stops receiving updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Runs only for code 1 with a non-null list. The player's own room is forced to state 8. A
        /// room still at 8 that is no longer the player's is reset to 0, so the mark follows
        /// MyRoomId between updates. The local none stays true only when no room is the player's
        /// own, free, or at state 8.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 1 && Singleton<MarryMode>.Instance.MarryRoomList != null)
            {
                bool none = true;
                GameObject go = null;
                int count = 0;

                foreach (var data in Singleton<MarryMode>.Instance.MarryRoomList)
                {
                    if (data.roomId == Singleton<MarryMode>.Instance.MyRoomId)
                    {
                        data.state = 8;//自己选过的房间
                        none = false;
                    }
                    else if (data.state == 0)
                    {
                        none = false;
                        if (selectId == 0)
                            selectId = data.roomId;
                    }
                    else if (data.state == 8)
                    {
                        none = false;
                        data.state = 0;
                        if (selectId == 0)
                            selectId = data.roomId;
                    }


                    // Rows are named by roomId, so an existing row is reused. For the first room
                    // with no row, the template child named "0" is taken; SetRoom renames it, so
                    // later missing rooms clone go, which is the last row handled.
                    GameObject it = NGUITools.FindChild(grid.gameObject, data.roomId.ToString());
                    if (it == null)
                    {
                        if (go == null)
                        {
                            go = NGUITools.FindChild(grid.gameObject, "0");
                            it = go;
                        }
                        else
                        {
                            it = NGUITools.AddChild(grid.gameObject, go);
                        }
                    }
                    else
                    {
                        go = it;
                    }

                    SetRoom(it, data);
                    // Every row and its "height" child are forced to 160 by 40, clones included.
                    it.GetComponent<UISprite>().SetDimensions(160, 40);
                    NGUITools.FindChild(it.gameObject, "height").GetComponent<UISprite>().SetDimensions(160, 40);

                    // count numbers only visible rows, because SetRoom hides rooms in unknown
                    // states. Rows form blocks of four, and the two backgrounds swap from block to
                    // block. Example: counts 1 and 2 give liebiaodi1 and liebiaodi2, while count 5
                    // starts block two and gives liebiaodi2.
                    if (it.activeSelf)
                    {
                        count++;
                       
                        if (((count - 1) / 4 + 1) % 2 == 0)
                        {
                            if ((count - 1) % 2 == 0)
                            {
                                it.GetComponent<UISprite>().spriteName = "liebiaodi2";
                            }
                            else
                            {
                                it.GetComponent<UISprite>().spriteName = "liebiaodi1";
                            }
                        }
                        else
                        {
                            if ((count - 1) % 2 == 0)
                            {
                                it.GetComponent<UISprite>().spriteName = "liebiaodi1";
                            }
                            else
                            {
                                it.GetComponent<UISprite>().spriteName = "liebiaodi2";
                            }
                        }


                       
                    }
                }

                // Repositions after rows were shown, hidden or added, so the grid lays out only
                // the active rows.
                grid.Reposition();


                // Booking and type buttons show only when some room is listed, the player holds no
                // room and loveId is nonzero. The cancel button depends only on the IsOrder and
                // IsOver flags.
                btnOk.SetActive(!none && Singleton<MarryMode>.Instance.MyRoomId == 0 && MeVo.instance.loveId != 0);
                btn_type.SetActive(!none && Singleton<MarryMode>.Instance.MyRoomId == 0 && MeVo.instance.loveId != 0);

				btnCancel.SetActive(Singleton<MarryMode>.Instance.IsOrder && !Singleton<MarryMode>.Instance.IsOver);

                // The local none, which shadows the field, decides whether the empty-list object
                // is shown.
                this.none.SetActive(none);

            }
        }


        /// <summary>
        /// UIToggle.current is the toggle that fired. SetRoom named its row after the roomId, so
        /// parsing the name recovers the id. On select, this row's "height" highlight is shown and
        /// every other row's is hidden. On deselect, only this row's highlight is hidden.
        /// </summary>
        void OnRoomSelect(bool state)
        {
            if (state)
            {
                selectId = ushort.Parse(UIToggle.current.name);

                NGUITools.FindChild(UIToggle.current.gameObject, "height").SetActive(true);

                foreach (var data in Singleton<MarryMode>.Instance.MarryRoomList)
                {
                    if (data.roomId != selectId)
                    {
                        GameObject it = NGUITools.FindChild(grid.gameObject, data.roomId.ToString());
                        if (it != null)
                        {
                            NGUITools.FindChild(it, "height").SetActive(false);
                        }
                    }
                }
            }
            else
            {
                NGUITools.FindChild(UIToggle.current.gameObject, "height").SetActive(false);
            }
        }


        /// <summary>
        /// Activates and renames the row to its roomId, which OnRoomSelect relies on. The toggle
        /// works only for a free room (state 0) while the player has no room. Setting value for the
        /// selected room can raise OnRoomSelect.
        /// </summary>
        void SetRoom(GameObject obj, PCustomDataType.PMarryRoom mr)
        {
            obj.SetActive(true);
            obj.name = mr.roomId.ToString();
            UIToggle toggle = obj.GetComponent<UIToggle>();
            toggle.onStateChange = OnRoomSelect;
            toggle.enabled = mr.state == 0 && Singleton<MarryMode>.Instance.MyRoomId <= 0;
            if (mr.roomId == selectId)
            {
                toggle.value = true;
            }

            // Since && binds tighter than ||, the check mark and highlight show for a selectable
            // row, or for the player's own room even when its toggle is disabled.
            NGUITools.FindChild(obj, "gou").SetActive(toggle.enabled && Singleton<MarryMode>.Instance.MyRoomId <= 0 || mr.roomId == Singleton<MarryMode>.Instance.MyRoomId);
            NGUITools.SetActive(NGUITools.FindChild(obj.gameObject, "height").GetComponent<UISprite>(), toggle.enabled && Singleton<MarryMode>.Instance.MyRoomId <= 0 || mr.roomId == Singleton<MarryMode>.Instance.MyRoomId);

            string timeText = string.Empty;

            // States 0, 8 and 1 each get their own color and suffix text. Any other state gets
            // gray text and its row is hidden, so it is skipped in the striping count.
            if (mr.state == 0)
            {
                timeText = "[8b7560]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_300");
            }
            else if (mr.state == 8)
            {
                timeText = extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_400");
            }
            else if (mr.state == 1)
            {
                timeText = "[5e4641]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_500");
            }
            else
            {
                timeText = "[7c7c7c]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_600");
                obj.SetActive(false);
            }

    

            NGUITools.FindInChild<UILabel>(obj, "time").text = timeText;

            // Shows the price for the current theme and type on the view's own label, not the
            // row's, so each row writes the same text. If no love data is found, a fallback text
            // is shown instead.
            SysLove love = Singleton<MarryMode>.Instance.GetMarryLoveData((uint)Singleton<MarryMode>.Instance.m_MarryTheme, Singleton<MarryMode>.Instance.m_MarryType);

            if (love == null)
            {
                FindInChild<UILabel>("lab_value").text = string.Format(LanguageManager.GetWord("MarryOrderRoomView_1400"));
            }
            else
            {
                FindInChild<UILabel>("lab_value").text =
              string.Format("[4958c5]{0}{1}[-]", love.cost[1], StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)love.cost[0]));

            }


        }

        /// <summary>
        /// Turns a count of minutes into "HH:MM" text, e.g. 570 gives "09:30". There is no wrap
        /// past a day, so 1500 gives "25:00".
        /// </summary>
        string extoTime(ushort time)
        {
            return string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }

    }
}
