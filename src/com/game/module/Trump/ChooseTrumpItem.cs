/*
 * Shows one candidate entry with its icon, frame and fight point, and on click edits the main
 * entry's assist list and sends it with RequestChangeTeam. Init must run before SetInfo, because
 * SetInfo writes into the widgets Init looks up and renames the GameObject after the entry id.
 * SetInfo picks the mode: type 1 adds the clicked id, and type 2 swaps it in for ChangeTrump.
 * OnChooseClick reads that mode and modifies the list returned by GetTrumpById directly before
 * sending it.
 */
namespace Com.Game.Module.Trump
{
    using com.game.module.test;
    using Com.Game.Module.Manager;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ChooseTrumpItem : MonoBehaviour
    {
        private UISprite icon;  // 头像图标;
        private UILabel name; // 法宝名称
        private UISprite effect_bg; // 特效背景
        private UISprite pzk; //品阶框
        private Button btn_Click; //点击换装
        private uint MainTrumpID;//召唤法宝的ID
        private uint ChangeTrump;//置换法宝ID
        private TrumpVo Info; // 法宝信息
        private byte type;//类型 给法宝使用的 1:添加法宝 2:法宝替换
        /// <summary>
        /// 初始化组件
        /// </summary>
        public void Init()
        {
            // Resetting type to 0 makes clicks do nothing until SetInfo runs. ChangeTrump keeps
            // its old value.
            MainTrumpID = 0;
            type = 0;
            Info = null;
            icon = NGUITools.FindInChild<UISprite>(gameObject, "icon");
            name = NGUITools.FindInChild<UILabel>(gameObject, "name");
            effect_bg = NGUITools.FindInChild<UISprite>(gameObject, "effect_background");
            pzk = NGUITools.FindInChild<UISprite>(gameObject, "pzk");
            btn_Click = NGUITools.FindInChild<Button>(gameObject, null);
            // OnChooseClick parses the clicked object's name as the id to add, so it relies on
            // SetInfo having renamed the object to the entry id.
            btn_Click.onClick = OnChooseClick;
        }

        /// <summary>
        /// 设置法宝信息
        /// </summary>
        /// <param name="vo">法宝信息.</param>
        /// <param name="MaintrumoID">召唤法宝的ID.</param>
        /// <param name="ChangeID">置换法宝ID，为0时表示添加.</param>
        public void SetInfo(TrumpVo vo, uint MaintrumoID, uint ChangeID)
        {
            MainTrumpID = MaintrumoID;
            Info = vo;
            // A ChangeID of 0 means add. ChangeTrump is then left unchanged, and only type 2 reads
            // it.
            if (ChangeID == 0)
            {
                type = 1;
            }
            else
            {
                ChangeTrump = ChangeID;
                type = 2;
            }
            gameObject.name = vo.pTrump.id.ToString();
            icon.atlas = ItemManager.Instance.GetAtlasFromeIconId((uint)vo.SysTrump.icon);
            effect_bg.atlas = AtlasManager.Instance.GetAtlas("common");
            pzk.atlas = AtlasManager.Instance.GetAtlas("common");
            icon.spriteName = vo.SysTrump.icon.ToString();
            // Values from 1,000,000 up are shown in truncated units of 10,000, placed between two
            // localized words. For example, 1,234,567 becomes 123.
            if (vo.pTrump.fightPoint < 1000000)
            {
                name.text = LanguageManager.GetWord("ChooseTrumpView_100") + vo.pTrump.fightPoint;
            }
            else
            {
                int temp = (int)(vo.pTrump.fightPoint / 10000);
                name.text = LanguageManager.GetWord("ChooseTrumpView_200") + temp + LanguageManager.GetWord("ChooseTrumpView_300");
            }
            effect_bg.spriteName = UIUtils.getItemFrameNameByColor(vo.SysTrump.title) + "1";
            pzk.spriteName = TrumpLogic.GetTrumpColorBorder(vo.SysTrump.title);
        }

        /// <summary>
        /// 换装点击
        /// </summary>
        /// <param name="go">Go.</param>
        void OnChooseClick(GameObject go)
        {
            // Type 1 and type 2 each return early without a request when their checks fail. Any
            // other type does nothing.
            List<uint> assit = Singleton<TrumpMode>.Instance.GetTrumpById(MainTrumpID).assist;
            if (type == 1)
            {
                //判断辅助数量不要超过6个
                if (assit.Count < 6)
                {
                    // A duplicate id returns without a request and leaves the view open.
                    if (assit.Contains(uint.Parse(go.name)))
                    {
                        return;
                    }
                    assit.Add(uint.Parse(go.name));
                    Singleton<LingBaoGroupControl>.Instance.RequestChangeTeam(MainTrumpID, assit);
                    if (Singleton<ChooseTrumpView>.Instance.IsOpened)
                    {
                        Singleton<ChooseTrumpView>.Instance.CloseView();
                    }
                }
                else
                {
                    //弹出提示
                    MessageManager.Show(LanguageManager.GetWord("ChooseTrumpView_400"));
                    return;
                }

            }
            else if (type == 2)
            {
                if (assit.Contains(ChangeTrump))
                {
                    // The old member is removed before the new one is checked. If the new
                    // companion is already in the team, the old member is put back and the view
                    // closes without sending a request.
                    int index = assit.IndexOf(ChangeTrump);
                    assit.Remove(ChangeTrump);
                    if (assit.Contains(uint.Parse(go.name)) == false)
                    {
                        // The new id goes to the end, not to the old position. For example,
                        // replacing B with D in [A, B, C] sends [A, C, D].
                        assit.Add(uint.Parse(go.name));
                    }
                    else
                    {
                        // Reinserting at the saved index restores the list's original order.
                        assit.Insert(index, ChangeTrump);
                        if (Singleton<ChooseTrumpView>.Instance.IsOpened)
                        {
                            Singleton<ChooseTrumpView>.Instance.CloseView();
                        }
                        return;
                    }

                    Singleton<LingBaoGroupControl>.Instance.RequestChangeTeam(MainTrumpID, assit);
                    if (Singleton<ChooseTrumpView>.Instance.IsOpened)
                    {
                        Singleton<ChooseTrumpView>.Instance.CloseView();
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

    }

}
