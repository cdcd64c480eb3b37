/*
 * Shows one selectable entry per value in SystemSettingMode.MyMap_instance and lets the player
 * request a switch to another entry. Init finds the item template and its grid and wires the mask
 * to close the view. Each open goes through HandleAfterOpenView, which builds the entries only on
 * the first pass (IsinitItem) and repositions the grid every time. A click on an entry maps the
 * clicked object back to its list value and either shows a message, when that value is already
 * My_instance, or calls RequestMyMap_instance with it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.utils;
using com.net;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.SystemSetting;

namespace Assets.Scripts.com.game.module.SystemSetting
{
    public class FenXianView : BaseView<FenXianView>
    {

        GameObject fenXianItem;

        GameObject fenXianParent;

        UILabel lblFenXian;

        UIGrid fenxiangrid;


        public override string url
        {
            get
            {
                return "UI/SystemSetting/FenXianView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {

            // 点空闲区域关闭
            FindInChild<UIWidgetContainer>("mask").onClick = (o) =>
            {
                CloseView();
            };


            // The item found here is the template that every entry is cloned from; it is hidden
            // once cloning is done.
            fenXianItem = FindChild("fenxian/scrollview/grid/item");

            fenXianParent = FindChild("fenxian/scrollview/grid");

            fenxiangrid = fenXianParent.GetComponent<UIGrid>();
            IsinitItem = false;
        }

        /// <summary>
        /// A second open while already opened closes the view instead of reopening it.
        /// </summary>
        public override void OpenView()
        {
            if (IsOpened)
            {
                CloseView();
                return;
            }
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            updateFenXianView();
        }


        /// <summary>
        /// Cleared in Init and set after the first build, so later opens only reposition the
        /// existing entries.
        /// </summary>
        bool IsinitItem;
        private void updateFenXianView()
        {
            List<uint> list_instance = Singleton<SystemSettingMode>.Instance.MyMap_instance;
            if (!IsinitItem)
            {
                for (int i = 0; i < list_instance.Count; i++)
                {
                    GameObject tempGO = NGUITools.AddChild(fenXianParent, fenXianItem);
                    // Index zero-padded to three digits; the click handler parses this name back
                    // into the list index, e.g. i = 4 gives "004", the label "5" plus the
                    // localized word, and a click reads list_instance[4].
                    tempGO.name = String.Format("{0:D3}", i);


                    UILabel itemNameLabel = NGUITools.FindInChild<UILabel>(tempGO, "label");
                    int textValue = i + 1;
                    itemNameLabel.text = textValue.ToString() + LanguageManager.GetWord("FenXianView_100");

                    // The handler keeps the list fetched when the entries were built, not one read
                    // at click time.
                    tempGO.GetComponent<Button>().onClick = (go) =>
                   {
                       if (list_instance[int.Parse(tempGO.name)] == Singleton<SystemSettingMode>.Instance.My_instance)
                       {
                           MessageManager.Show(LanguageManager.GetWord("FenXianView_200"));
                           return;
                       }
                       Singleton<SystemSettingMode>.Instance.RequestMyMap_instance(list_instance[int.Parse(tempGO.name)]);
                   };


                }
                // Hiding the template keeps it from showing beside its copies.
                fenXianItem.SetActive(false);
                IsinitItem = true;

            }

            fenxiangrid.Reposition();
        }

        /// <summary>
        /// Turns the current My_instance into a line number through getListNum and writes it with a
        /// localized suffix.
        /// </summary>
        public void UpdateMyInstance() {
            uint my_instance = Singleton<SystemSettingMode>.Instance.My_instance;//我的分线
            int my_line = Singleton<SystemSettingMode>.Instance.getListNum(my_instance);//文字第几线
            lblFenXian.text = my_line.ToString() + LanguageManager.GetWord("FenXianView_300");
        }
    }
}
