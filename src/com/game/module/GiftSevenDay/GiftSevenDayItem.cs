/*
 * Drives one task row of the seven-day panel: the constructor caches child widgets by path,
 * SetData fills them from a SysSevenDayVo and the player's PAchieve record, and Clone copies the
 * row's GameObject under a new parent. SetData reads the shared GiftSevenDayMode Info to decide
 * whether the row can still be acted on, looks reward items up in BaseDataMgr, and wires the
 * button either to claim the reward through GiftSevenDayControl or to open the related feature's
 * guide. The second reward slot is shown or hidden on every call, so a row can be refilled with a
 * task of a different shape.
 */
using System;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayItem
    {
        private UILabel labName;
        private UILabel labProgress;
        private UISprite item1;
        private UISprite item2;
        private UILabel item1Name;
        private UILabel item2Name;
        private Button btn_get;
        private UILabel btn_get_label;
        private GameObject isGet;
        /// <summary>
        /// Root of the row, used by SetActive and as the template that Clone copies.
        /// </summary>
        GameObject gameObj;

        public GiftSevenDayItem(GameObject obj)
        {
            gameObj = obj;
            labName = obj.FindInChild<UILabel>("name");
            labProgress = obj.FindInChild<UILabel>("progress");
            item1 = obj.FindInChild<UISprite>("item1");
            item2 = obj.FindInChild<UISprite>("item2");
            item1Name = obj.FindInChild<UILabel>("item1/name");
            item2Name = obj.FindInChild<UILabel>("item2/name");
            btn_get_label = obj.FindInChild<UILabel>("btn_get/newlabel");
            btn_get = obj.FindInChild<Button>("btn_get");
            isGet = obj.FindChild("isget");
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        public void SetData(com.game.data.SysSevenDayVo data, PCustomDataType.PAchieve achieve, int maxDay)
        {
            GiftSevenDayAchieveMsg_29_63 info = Singleton<GiftSevenDayMode>.Instance.Info;
            labName.color = com.game.consts.ColorConst.Color4_color;
            labName.transform.localPosition = new Vector3(-229, 18, 0);
            labName.fontSize = 16;
            labName.text = data.dec;

            // reward is a jagged array of item id and count pairs, and the first pair must exist.
            // For example, a first pair of {1001, 5} shows item 1001's icon with "x5" after its
            // name.
            com.game.data.SysItemVo item = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(data.reward[0][0]);
            item1.type = UIBasicSprite.Type.Simple;
            item1.SetItemIcon(item.icon);
            item1.MakePixelPerfect();
            // MakePixelPerfect first takes the icon's native size, then SetDimensions forces a 40
            // by 40 box so every icon lines up.
            item1.SetDimensions(40, 40);
            // GetEquipColor colours the item name by quality, and the count is appended inside
            // NGUI's [rrggbb]...[-] colour markup.
            item1Name.text = com.game.utils.ColorUtils.GetEquipColor(item.color, item.name) 
                + string.Format("[5e4641]{0}[-]", "x" + data.reward[0][1]);

            if (data.reward.Length > 1)
            {
                item = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(data.reward[1][0]);
                item2.SetActive(true);
                item2.type = UIBasicSprite.Type.Simple;
                item2.SetItemIcon(item.icon);
                item2.MakePixelPerfect();
                item2.SetDimensions(40, 40);
                item2Name.text = com.game.utils.ColorUtils.GetEquipColor(item.color, item.name) 
                    + string.Format("[5e4641]{0}[-]", "x" + data.reward[1][1]);
            }
            else
            {
                // The second slot is hidden; the two-reward branch shows it again when the row
                // is reused.
                item2.SetActive(false);
            }

            // No record from the server for this day and subtype counts as nothing done yet.
            if (achieve == null)
            {
                achieve = new PCustomDataType.PAchieve();
            }
            // doneList holds ids already claimed and doList holds ids claimable now; an id in
            // neither is still in progress. The button hides once claimed, and the isget marker
            // shows instead.
            bool isGetState = achieve.doneList.Contains(data.id);
            bool canGetState = achieve.doList.Contains(data.id);

            //领取奖励状态
            btn_get.SetActive(!isGetState);
            // The row stays actionable while openDays has not passed maxDay. For example, openDays
            // 8 with maxDay 7 takes the else branch, disabling the button with the 3100 text.
            if (info.openDays <= maxDay)
            {
                if (canGetState)
                {
                    btn_get_label.text = LanguageManager.GetWord("GiftSevenDayView_2700");
                    // The delegate captures this call's data, so a click claims this row's id
                    // narrowed to ushort. Assigning onClick replaces any handler from an earlier
                    // SetData.
                    btn_get.onClick = delegate(GameObject o)
                    {
                        //发送请求
                        Singleton<GiftSevenDayControl>.Instance.GetReward((ushort)data.id);
                    };
                    btn_get.FindInChild<UISprite>("background").spriteName = "anniu1";
                    btn_get.FindInChild<UISprite>("hightlight").spriteName = "anniu2";
                    btn_get_label.fontSize = 20;
                    btn_get_label.effectStyle = UILabel.Effect.Outline;
                    // Colour channels are written as hex bytes divided by 255 to get Unity's 0 to
                    // 1 range.
                    btn_get_label.effectColor = new Color(0x77 / 255f, 0x28 / 255f, 0x02 / 255f);
                    var distance = btn_get_label.effectDistance;
                    distance.Set(1.5f, 1.5f);
                    btn_get_label.MakePixelPerfect();
                    btn_get_label.color = new Color(0xfe / 255f, 0xf7 / 255f, 0x7d / 255f);
                }
                else
                {
                    btn_get_label.text = LanguageManager.GetWord("GiftSevenDayView_2800");
                    // Not yet claimable: a click shows a message for two specific type and subtype
                    // pairs, or otherwise opens the guide whose id is data.tran.
                    btn_get.onClick = delegate(GameObject s)
                    {
                        if (data.type == 3 && data.subtype == 4)
                        {
                            MessageManager.Show(LanguageManager.GetWord("GiftSevenDayView_2900"));
                            return;
                        }
                        if (data.type == 5 && data.subtype == 5)
                        {
                            // Type 5 subtype 5 goes on to the guide only while StarMazeMode's
                            // ShowTips is true; otherwise a message is shown.
                            if (!Singleton<com.game.module.StarMaze.StarMazeMode>.Instance.ShowTips)
                            {
                                Public.Message.MessageManager.Show(LanguageManager.GetWord("GiftSevenDayView_3000"));
                                return;
                            }
                        }
                        // If OpenLevelLimitManager reports the feature as not open yet, the click
                        // does nothing.
                        if (OpenLevelLimitManager.CheckOpenState((int)data.tran))
                        {
                            //运行引导
                            UIGuideConst.openByUIGuideID((int)data.tran);
                        }
                    };

                    btn_get.FindInChild<UISprite>("background").spriteName = "anniu6";
                    btn_get.FindInChild<UISprite>("hightlight").spriteName = "anniu7";

                    btn_get_label.fontSize = 20;
                    btn_get_label.color = new Color(1.0f, 1.0f, 1.0f);
                    btn_get_label.effectStyle = UILabel.Effect.Outline;
                    btn_get_label.effectColor = new Color(0x3c / 255f, 0x5a / 255f, 0xac / 255f);
                    var distance = btn_get_label.effectDistance;
                    distance.Set(1.2f, 1.2f);
                    btn_get_label.MakePixelPerfect();
                }
            }
            else
            {
                btn_get_label.text = LanguageManager.GetWord("GiftSevenDayView_3100");

                btn_get.FindInChild<UISprite>("background").spriteName = "anniu1";
                btn_get.FindInChild<UISprite>("hightlight").spriteName = "anniu2";
                btn_get_label.fontSize = 20;
                btn_get_label.effectStyle = UILabel.Effect.Outline;
                btn_get_label.effectColor = new Color(0.0f, 0.0f, 0.0f);
                var distance = btn_get_label.effectDistance;
                distance.Set(1.5f, 1.5f);
                btn_get_label.MakePixelPerfect();
                btn_get_label.color = new Color(0xc8 / 255f, 0xc8 / 255f, 0xc8 / 255f, 1.0f);

                btn_get.isEnabled = false;
            }

            isGet.SetActive(isGetState);

            // Progress is capped at the condition. With condition 10, n of 4 shows a red 4/10, and
            // n of 12 shows a green 10/10.
            if (achieve.n < data.condition)
            {
                labProgress.text = string.Format("{0}/{1}", achieve.n, data.condition);
                labProgress.color = com.game.consts.ColorConst.RED_COLOR;
            }
            else
            {
                labProgress.text = string.Format("{0}/{1}", data.condition, data.condition);
                labProgress.color = com.game.consts.ColorConst.GREEN_COLOR;
            }
        }

        /// <summary>
        /// NGUITools.AddChild copies gameObj under parent, and the new wrapper finds its widgets
        /// again inside the copy, so the clone shares no widget references with this row.
        /// </summary>
        public GiftSevenDayItem Clone(GameObject parent)
        {
            return new GiftSevenDayItem(NGUITools.AddChild(parent, gameObj));
        }
    }
}
