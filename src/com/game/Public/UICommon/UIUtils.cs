/*
 * Shared helpers for NGUI screens: sprite-name constants for buttons, a pager that lays out item
 * pages with matching marker toggles, time and colour text formatting, and mappings from game
 * values such as VIP level, colour, star or rank to sprite names or colour-tag templates.
 * UpdateItemAndPoint drives the paging by cloning the page and marker children named "1" through
 * CloneObj, then resizing and centring both UIGrids. Its only shared state is a static map that
 * records each marker row's first x position so later calls offset from that value. The remaining
 * methods are independent and stateless.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.manager;
using com.game.Public.Message;

namespace com.game.Public.UICommon
{
    public class UIUtils
    {
        #region 按钮背景光

        /// <summary>
        /// 小的蓝色按钮
        /// </summary>
        public const string SmallBlueButtonBackground = "anniul";

        /// <summary>
        /// 小的蓝色按钮高亮
        /// </summary>
        public const string SmallBlueButtonHighlight = "anniul1";

        /// <summary>
        /// 小的黄色按钮背景
        /// </summary>
        public const string SmallYellowButtonBackground = "anniuh1";

        /// <summary>
        /// 小的黄色按钮高亮
        /// </summary>
        public const string SmallYellowButtonHighlight = "anniuh";

        /// <summary>
        /// 小的绿色按钮背景
        /// </summary>
        public const string SmallGreenButtonBackground = "ann1";

        /// <summary>
        /// 小的绿色按钮高亮
        /// </summary>
        public const string SmallGreenButtonHighlight = "ann11";

        /// <summary>
        /// 小的灰色按钮背景
        /// </summary>
        public const string SmallGrayButtonBackground = "anniuhui1";

        /// <summary>
        /// 小的灰色按钮高亮
        /// </summary>
        public const string SmallGrayButtonHighlight = "anniuhui2";

        /// <summary>
        /// 大的蓝色按钮背景
        /// </summary>
        public const string BigBlueButtonBackground = "";

        /// <summary>
        /// 大的蓝色按钮高亮
        /// </summary>
        public const string BigBlueButtonHighlight = "";

        /// <summary>
        /// 大的黄色按钮背景
        /// </summary>
        public const string BigYellowButtonBackground = "danh1";

        /// <summary>
        /// 大的黄色按钮高亮
        /// </summary>
        public const string BigYellowButtonHighlight = "danh";

        /// <summary>
        /// 大的绿色按钮背景
        /// </summary>
        public const string BigGreenButtonBackground = "anniulv";

        /// <summary>
        /// 大的绿色按钮背景高亮
        /// </summary>
        public const string BigGrennButtonHighlight = "anniulv1";

        #endregion

        /// <summary>
        /// Maps each marker row Transform to the local x it had the first time UpdateItemAndPoint
        /// saw it; an entry is written once per row and then only read.
        /// </summary>
        private static readonly Dictionary<Transform, float> fanyeBaseX = new Dictionary<Transform, float>();

        /// <summary>
        /// 分页通用类
        /// </summary>
        /// <param name="itemNum"></param>
        /// <param name="itemGroups"></param>
        /// <param name="fanye"></param>
        /// <param name="itemNumPerGroup"></param>
        public static void UpdateItemAndPoint(int itemNum, Transform itemGroups, Transform fanye,
            int itemNumPerGroup)
        {
            // Ceiling division of items into pages, e.g. 7 items at 3 per page gives 2 + 1 = 3
            // pages, while 6 items gives exactly 2.
            int itemGroupNum = itemNum / itemNumPerGroup + (itemNum % itemNumPerGroup > 0 ? 1 : 0);
            int curItemGroupNum = itemGroups.childCount;

            // Both containers must already hold a child named "1"; it is the template for every
            // new page and marker, and children are found by their 1-based name, not by index.
            Transform itemGroup = itemGroups.Find("1");
            Transform fanyeTemp = fanye.Find("1");

            // Pages are only ever added, never destroyed, so a container keeps its largest page
            // count and surplus pages are hidden in the loop below.
            while (curItemGroupNum < itemGroupNum)
            {
                curItemGroupNum++;
                var newGroup = CloneObj(itemGroup);
                newGroup.name = curItemGroupNum.ToString();

                var newMarker = CloneObj(fanyeTemp);
                newMarker.name = curItemGroupNum.ToString();
            }
            for (int j = 1; j <= curItemGroupNum; j++)
            {
                if (j <= itemGroupNum)
                {
                    itemGroups.Find(j.ToString()).gameObject.SetActive(true);
                    fanye.Find(j.ToString()).gameObject.SetActive(true);
                    // Every slot on a visible page is switched on first, because an earlier call
                    // with fewer items may have hidden slots on what was then the last page.
                    for (int i = 1; i <= itemNumPerGroup; i++)
                        itemGroups.Find(j + "/Items/" + i).gameObject.SetActive(true);
                }
                else
                {
                    itemGroups.Find(j.ToString()).gameObject.SetActive(false);
                    fanye.Find(j.ToString()).gameObject.SetActive(false);
                }

            }

            Transform lastGroup = itemGroups.Find(itemGroupNum.ToString());
            // Number of filled slots on the last page, e.g. 7 items at 3 per page leaves 1, so
            // slots 2 and 3 of page "3" are hidden; with 6 items the remainder is 0, so the page
            // is full and nothing is hidden.
            int itemNumEachGroup = itemNum % itemNumPerGroup > 0 ? itemNum % itemNumPerGroup : itemNumPerGroup;
            // Only the last page has its surplus slots hidden. Slots on visible pages were set
            // active again above.
            for (int i = itemNumEachGroup + 1; i <= itemNumPerGroup; i++)
            {
                lastGroup.Find("Items/" + i).gameObject.SetActive(false);
            }
            // The grid is repositioned after the active states change so hidden pages take no
            // space, then the view is snapped back to page "1".
            itemGroups.GetComponent<UIGrid>().Reposition();
            itemGroups.GetComponent<UICenterOnChild>().CenterOn(itemGroups.Find("1"));
            // Shifts the marker row left by half its total grid width so the row stays centred,
            // e.g. 3 pages with cellWidth 20 move it 20 units left. The offset is taken from the
            // position recorded on the first call, so repeated calls do not accumulate.
            float baseX;
            if (!fanyeBaseX.TryGetValue(fanye, out baseX))
            {
                baseX = fanye.localPosition.x;
                fanyeBaseX[fanye] = baseX;
            }
            fanye.localPosition = new Vector3(baseX - (itemGroupNum - 1) * fanye.GetComponent<UIGrid>().cellWidth / 2, fanye.localPosition.y, 0);
            fanye.GetComponent<UIGrid>().Reposition();
            // Selecting marker "1" keeps the marker state in step with the page the view was just
            // centred on.
            fanye.Find("1").GetComponent<UIToggle>().value = true;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static GameObject CloneObj(Transform obj)
        {
            // Unity treats these position and rotation values as world space and the parenting
            // below keeps world values, so the local position, rotation and scale are assigned
            // again afterwards to match the source exactly.
            var temp = GameObject.Instantiate(obj.gameObject, obj.localPosition, obj.localRotation);
            // The clone becomes a sibling of the source, which is how UpdateItemAndPoint's clones
            // land inside the same container; the caller must set the name.
            temp.transform.parent = obj.parent;
            temp.transform.localPosition = obj.localPosition;
            temp.transform.localRotation = obj.localRotation;
            temp.transform.localScale = obj.localScale;

            return temp;
        }

        /// <summary>
        /// 获取对象所在父节点的位置
        /// </summary>
        /// <param name="go"></param>
        /// <param name="child"></param>
        /// <returns></returns>
        public static int GetChildIndex(GameObject go, GameObject child)
        {
            // Returns -1 for a null argument or when child is not a direct child of go; deeper
            // descendants are not searched.
            if (child == null || go == null)
                return -1;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).Equals(child.transform))
                    return i;
            }
            return -1;

        }

        /// <summary>
        /// 显示时间(00:00:00)
        /// </summary>
        /// <param name="time"></param>
        /// <param name="cd"></param>
        public static void ShowTimeToHMS(int time, UILabel cd)
        {
            int minutes;
            int seconds;
            // Splits seconds into hours, minutes and seconds, e.g. 3725 gives 1 hour, then 125
            // leaves 2 minutes and 5 seconds, shown as "01:02:05"; hours are not capped, so 100 or
            // more prints three digits.
            int hour = time / 3600;
            time = time - hour * 3600;
            minutes = time / 60;
            seconds = time - minutes * 60;
            cd.text = string.Format("{0}{1}:{2}{3}:{4}{5}", hour < 10 ? "0" : string.Empty, hour,
                minutes < 10 ? "0" : string.Empty,
                minutes, seconds < 10 ? "0" : string.Empty, seconds);
        }

        /// <summary>
        /// 显示时间(00:00)
        /// </summary>
        /// <param name="time"></param>
        /// <param name="cd"></param>
        public static void ShowTimeToMS(int time, UILabel cd)
        {
            // Minutes are not wrapped into hours, e.g. 3725 seconds prints "62:05".
            int minutes = time / 60;
            int seconds = time - minutes * 60;
            cd.text = string.Format("{0}{1}:{2}{3}", minutes < 10 ? "0" : string.Empty,
                minutes, seconds < 10 ? "0" : string.Empty, seconds);
        }

        /// <summary>
        /// 按按钮闪动效果
        /// </summary>
        /// <param name="go"></param>
        /// <param name="isPress"></param>
        public static void TogglePress(GameObject go, bool isPress)
        {
            // Fades a child sprite named "highlight" in over 0.15 seconds on press and out on
            // release; a button without that child is left unchanged.
            var highlight = NGUITools.FindInChild<UISprite>(go, "highlight");
            if (highlight != null)
            {
                TweenAlpha.Begin(highlight.gameObject, 0.15f, isPress ? 1f : 0f);
            }
        }

        /// <summary>
        /// 转换世界坐标到UI坐标
        /// </summary>
        /// <param name="sceneTarget"></param>
        /// <returns></returns>
        public static Vector3 ChangeScenePosToUIPos(Transform sceneTarget)
        {
            // Projects through the camera that renders the target's layer, so the target must be
            // on a layer some camera draws.
            var srcCamera = NGUITools.FindCameraForLayer(sceneTarget.gameObject.layer);
            var viewportPoint = srcCamera.WorldToViewportPoint(sceneTarget.position);

            // Moves the viewport origin from the bottom-left corner to the screen centre and
            // scales to pixels, e.g. viewport x 0.75 on a 1920-wide screen gives 480; z keeps the
            // viewport depth.
            var newPos = new Vector3((viewportPoint.x - 0.5f) * Screen.width,
                (viewportPoint.y - 0.5f) * Screen.height, viewportPoint.z);
            return newPos;
        }

        /// <summary>
        /// Wraps "VIP" plus the level in an NGUI colour tag, where "[-]" ends the colour; levels
        /// 0–4, 5–8, 9–12, 13–16 and 17 each get their own colour, negative levels use the first
        /// band, and levels above 17 return an empty string.
        /// </summary>
        public static string GetVipString(int vip, bool isGray = false)
        {
            // The grey form ignores the level bands and applies to any level.
            if (isGray)
                return string.Format("[7c7c7c]{0}[-]", "VIP" + vip);
            if (vip <= 4)
            {
                return string.Format("[1aba00]{0}[-]", "VIP" + vip);
            }
            if (vip <= 8)
            {
                return string.Format("[0ea4cf]{0}[-]", "VIP" + vip);
            }
            if (vip <= 12)
            {
                return string.Format("[c400e1]{0}[-]", "VIP" + vip);
            }
            if (vip <= 16)
            {
                return string.Format("[f96900]{0}[-]", "VIP" + vip);
            }
            if (vip <= 17)
            {
                return string.Format("[FED600]{0}[-]", "VIP" + vip);
            }
            return string.Empty;
        }

        /// <summary>
        /// Wraps the text in NGUI's bold markup so a UILabel with encoding enabled renders it bold.
        /// </summary>
        public static string LableTextBold(string text)
        {
            return "[b]" + text + "[/b]";
        }

        /// <summary>
        /// 属性类型名称(物攻，魔攻)
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static string ElementName(int elem)
        {
            // Codes 1 and 2 map to localized text through LanguageManager; any other code yields
            // an empty string.
            switch (elem)
            {
                case 1:
                    return LanguageManager.GetWord("Common.AttPhy");
                case 2:
                    return LanguageManager.GetWord("Common.AttMag");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 获得属性类型Icon名（物攻，魔火）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetAttTypeImageName(int id)
        {
            // Any id other than 1 returns the same icon as id 2.
            switch (id)
            {
                case 1:
                    return "chongwu_wg";
                case 2:
                    return "chongwu_fg";
            }
            return "chongwu_fg";
        }

        /// <summary>
        /// 装备色阶Icon(Frame_item_W, Frame_item_G,Frame_item_B,Frame_item_P,Frame_item_O,Frame_item_R)
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string getItemFrameNameByColor(int color)
        {
            // Colour codes 1 to 7 each have a frame; any other code falls back to the frame used
            // for 1.
            switch (color)
            {
                case 1:
                    return "frame_item_W";
                case 2:
                    return "frame_item_G";
                case 3:
                    return "frame_item_B";
                case 4:
                    return "frame_item_P";
                case 5:
                    return "frame_item_O";
                case 6:
                    return "frame_item_R";
                case 7:
                    return "frame_item_Pink";
            }
            return "frame_item_W";
        }

        /// <summary>
        /// 装备打造属性颜色
        /// </summary>
        /// <returns></returns>
        public static Color polishAttrColor(int star)
        {
            // Star bands are 0–2, 3–5, 6–8, 9–11 and 12 or more; polishAttrColorFormat below uses
            // the same bands, so the two stay in step only if both are changed together.
            if (star <= 2)
            {
                return ColorConst.WHITE_COLOR;
            }
            if (star <= 5)
            {
                return ColorConst.GREEN_COLOR;
            }
            if (star <= 8)
            {
                return ColorConst.BLUE_COLOR;
            }
            if (star <= 11)
            {
                return ColorConst.PURPLE_COLOR;
            }
            return ColorConst.ORANGE_COLOR;
        }
        /// <summary>
        /// 装备打造属性颜色
        /// </summary>
        /// <returns></returns>
        public static string polishAttrColorFormat(int star)
        {
            // Returns a string.Format template whose {0} is wrapped in an NGUI colour tag, e.g.
            // string.Format(polishAttrColorFormat(4), text).
            if (star <= 2)
            {
                return "[FFFFFF]{0}[-]";
            }
            if (star <= 5)
            {
                return "[1aba00]{0}[-]";
            }
            if (star <= 8)
            {
                return "[0ea4cf]{0}[-]";
            }
            if (star <= 11)
            {
                return "[c400e1]{0}[-]";
            }
            return "[f96900]{0}[-]";
        }
        /// <summary>
        /// 装备觉醒属性颜色
        /// </summary>
        /// <returns></returns>
        public static string wingAwakenColorFormat(byte star)
        {
            // Since star is a byte, the first band matches only 0; the rest are 1–3, 4–6, 7–9 and
            // 10 or more.
            if (star <= 0)
            {
                return "[FFFFFF]{0}[-]";
            }
            if (star <= 3)
            {
                return "[1aba00]{0}[-]";
            }
            if (star <= 6)
            {
                return "[0ea4cf]{0}[-]";
            }
            if (star <= 9)
            {
                return "[c400e1]{0}[-]";
            }
            return "[f96900]{0}[-]";
        }
        /// <summary>
        /// Below 60, then 60 to 100 inclusive, then above 100, each returning its own colour
        /// template for string.Format.
        /// </summary>
        public static string ziZhiColorFormat(float num)
        {
            if (num < 60)
            {
                return "[0ea4cf]{0}[-]";
            }
            if (num <= 100)
            {
                return "[c400e1]{0}[-]";
            }
            return "[f96900]{0}[-]";
        }


        /// <summary>
        /// 获取当前品阶对应的spriteName
        /// </summary>
        /// <param name="rank">品阶Id</param>
        public static string GetRankSpriteName(byte rank = 1)
        {
            // Only ranks 1 to 3 have a sprite; any other rank returns an empty string.
            switch (rank)
            {
                case 1:
                    return "icon_LVone";

                case 2:
                    return "icon_LVtwo";

                case 3:
                    return "icon_LVthree";

                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// 获得Vip Icon GameResources.ASSETS_NAME_VIP  "Vip_ch_" 
        /// </summary>
        /// <param name="vip"></param>
        public static string GetVipSpriteName(byte vip)
        {
            // The level is appended as decimal text, e.g. level 5 gives "Vip_ch_5"; no range check
            // is made.
            return "Vip_ch_" + vip;
        }

        /// <summary>
        /// 设置VIP图标
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="vipLevel"></param>
        public static void SetVipSprite(UISprite sprite, byte vipLevel)
        {
            // A null sprite is ignored so callers can pass an optional widget.
            if (sprite == null)
            {
                return;
            }
            // Level 0 clears the sprite name instead of building a name for level 0.
            if (vipLevel > 0)
            {
                sprite.spriteName = GetVipSpriteName(vipLevel);
            }
            else
            {
                sprite.spriteName = string.Empty;
            }
        }
    }
}
