/*
 * Lists the wedding log and the weddings in progress. Init wires close and asks
 * MarryControl.ShowLogAndCurrentWeddings for data. The reply arrives as MarryMode data code 4, and
 * DataUpdated then fills both lists from MarryShowLogAndCurrentWeddingsMsg. list0 is a grid whose
 * rows are named by index; rows are reused, extra ones are cloned and leftovers are hidden. list1
 * has six fixed slots whose buttons open MarryPrayView, and the button is hidden for the player's
 * own wedding.
 */
namespace com.game.module.marry
{
using System;
using com.game.module.test;
using com.game.module.map;
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using PCustomDataType;
using Com.Game.Module.Copy;

    public class MarryWeddingsView : BaseView<MarryWeddingsView>
    {
        public override string url
        {
            get
            {
                return "UI/Marry/MarryWeddings.assetbundle";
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
                return 112;
            }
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
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
            {
                this.CloseView();
            };

            MarryControl.Instance.ShowLogAndCurrentWeddings();
        }

        public override void RegisterUpdateHandler()
        {
            MarryMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            MarryMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 4:
                    {
                        GameObject noneLog = FindChild("list0/none");
                        noneLog.SetActive(MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count <= 0);
                        UIGrid grid = this.FindInChild<UIGrid>("list0/grid");
                        GameObject template = null;
                        // The loop runs to the larger of the log count and the grid's child count,
                        // so old rows get hidden. For example, 3 entries and 5 rows fill rows 0 to
                        // 2 and hide rows 3 and 4, while 7 entries and 5 rows add rows 5 and 6.
                        for (int i = 0; i < MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count || i < grid.transform.childCount; i++)
                        {
                            GameObject itemGo = FindChild("list0/grid/" + i);
                            if (i < MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count)
                            {
                                PMarryLog data = MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.logList[i];
                                if (itemGo == null)
                                {
                                    // A new row is cloned from template, which holds the last
                                    // existing row already met in this pass.
                                    itemGo = NGUITools.AddChild(grid.gameObject, template);
                                }
                                else
                                {
                                    template = itemGo;
                                }
                                itemGo.SetActive(true);
                                itemGo.name = i.ToString();
                                string nameA = string.Format("[0ea4cf]{0}[-]", data.nameA);
                                string nameB = string.Format("[0ea4cf]{0}[-]", data.nameB);
                                string desc = null;
                                // Log types 1, 2 and 3 each pick their own word. Any other type
                                // leaves desc null, so the row shows only the time.
                                if (data.type == 1)
                                {
                                    desc = string.Format(LanguageManager.GetWord("MarryWeddingsView_100"), nameA, nameB);
                                }
                                else if (data.type == 2)
                                {
                                    desc = string.Format(LanguageManager.GetWord("MarryWeddingsView_200"), nameA, nameB);
                                }
                                else if (data.type == 3)
                                {
                                    desc = string.Format(LanguageManager.GetWord("MarryWeddingsView_300"), nameA, nameB);
                                }
                                itemGo.GetComponent<UILabel>().text = "[1aba00]" + TimeUtil.GetTimeHhmm(data.time) + "[-]    " + desc;
                            }
                            else
                            {
                                itemGo.SetActive(false);
                            }
                        }
                        // Reposition runs after rows are shown or hidden, so hidden rows leave no
                        // gaps.
                        grid.Reposition();
                        GameObject noneCurrent = FindChild("list1/none");
                        noneCurrent.SetActive(MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count <= 0);
                        // list1 has six fixed children named 0 to 5, so entries beyond the sixth
                        // are not shown. Unused slots are hidden.
                        for (int i = 0; i < 6; ++i)
                        {
                            GameObject ci = FindChild("list1/" + i);
                            if (i < MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count)
                            {
                                ci.SetActive(true);
                                PCurrentWedding data = MarryMode.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList[i];
                                string nameA = string.Format("[0ea4cf]{0}[-]", data.nameA);
                                string nameB = string.Format("[0ea4cf]{0}[-]", data.nameB);
                                // The time is cast to ushort and shown as hours and minutes by
                                // extoTime.
                                ci.FindInChild<UILabel>("label").text = string.Format(LanguageManager.GetWord("MarryWeddingsView_400"), nameA, nameB, extoTime((ushort)data.time));

                                Button btn = ci.FindInChild<Button>("btn_ok");
                                // The button is enabled only while isGoing is true, and its label
                                // switches between words 500 and 600 to match.
                                btn.isEnabled = data.isGoing;
                                if (data.isGoing)
                                {
                                    btn.label.text = LanguageManager.GetWord("MarryWeddingsView_500");
                                }
                                else
                                {
                                    btn.label.text = LanguageManager.GetWord("MarryWeddingsView_600");
                                }
                                btn.onClick = delegate (GameObject obj)
                                {
                                    // The click passes no wedding data. MarryPrayView shows
                                    // whatever MarryWeddingStateMsg holds when it opens.
                                    MarryPrayView.Instance.OpenView();
                                };
                                // The button is hidden when the player is either partner of this
                                // wedding.
                                if (MeVo.instance.Id == data.ridA || MeVo.instance.Id == data.ridB)
                                {
                                    btn.SetActive(false);
                                }
                                else
                                {
                                    btn.SetActive(true);
                                }


                            }
                            else
                            {
                                ci.SetActive(false);
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Splits a minute count into hours and minutes, each padded to two digits. For example,
        /// 605 gives 10:05, and 1500 gives 25:00, since hours do not wrap at 24.
        /// </summary>
        private string extoTime(ushort time)
        {
            return string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }
    }
}
