/*
 * Builds and fills one row of the flower log list from a cloned template object. The constructor
 * clones the static template, which the owning view must assign first, and caches the row's
 * labels, head sprite and button. SetItemInfo fills those parts from one log entry, or hides the
 * row when given null. It picks one of two layouts by the flower model's log type. Clicks on the
 * name or the flower button use the stored entry's role id to open another view.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    public class FlowerLogItem
    {
        /// <summary>
        /// 模板对象
        /// </summary>
        public static GameObject templateGo;

        /// <summary>
        /// 物体 
        /// </summary>
        public GameObject gameObject;

        private UILabel txtOne;

        private UILabel txtTweo;

        private UILabel txtThree;

        private UISprite spHead;

        private PFlowerLog pflog;

        private Button flowerButton;

        private UIWidgetContainer SeeOherInfo;

        /// <summary>
        /// Positions of the count and time labels as first laid out. The wide layout offsets from
        /// these, and the normal layout returns to them, so repeated fills never stack offsets.
        /// </summary>
        private Vector3 point2;
        private Vector3 point3;

        public FlowerLogItem()
        {
            Init();
        }

        private void Init()
        {
 
            if (gameObject == null)
            {
                // Each row is a fresh clone. The template is kept inactive, so the clone is turned
                // on after copying.
                gameObject = UnityEngine.Object.Instantiate(templateGo);
                gameObject.SetActive(true);
                spHead = gameObject.FindInChild<UISprite>("headicon");
                txtOne = gameObject.FindInChild<UILabel>("name");
                txtTweo = gameObject.FindInChild<UILabel>("num");
                txtThree = gameObject.FindInChild<UILabel>("time");
                flowerButton = gameObject.FindInChild<Button>("flower");
                // This is the same child as the name label, so clicking the player's name opens
                // the other-player info view.
                SeeOherInfo = gameObject.FindInChild<UIWidgetContainer>("name");
                point2 = txtTweo.transform.localPosition;
                point3 = txtThree.transform.localPosition;
            }
        }

        public void SetItemInfo(PFlowerLog pflog)
        {
            this.pflog = pflog;
            // A null entry only hides the row; its labels and handlers stay as they were.
            if (pflog == null)
            {
                gameObject.SetActive(false);
                return;
            }
            else
            {
                gameObject.SetActive(true);
            }

            setHeadIcon(this.spHead, pflog.player.job);
            txtThree.text = TimeUtil.GetElapesdTimeDesc(pflog.presentTime);
            // Assigned rather than added, so refilling a row replaces the earlier handler instead
            // of stacking one per fill. The delegate captures this call's entry.
            SeeOherInfo.onClick = delegate(GameObject go)
            {
                if (pflog.player.roleId > 0)
                {
                    Singleton<OtherInfoView>.Instance.OpenView(pflog.player.roleId);
                }
            };

            // Log types of 4 and above use the layout with no flower button. There the count and
            // time labels shift right by 70 and 50 from their first positions, and the name gets a
            // prefix word.
            if (Singleton<FlowerMode>.Instance.logType >= 4)
            {
                txtTweo.transform.localPosition = new Vector3(point2.x + 70, point2.y, point2.z);
                txtThree.transform.localPosition = new Vector3(point3.x + 50, point3.y, point3.z);             
                flowerButton.SetActive(false);
                txtOne.text = LanguageManager.GetWord("FlowerLogItem_100") + pflog.player.name;
                // The count suffix appears only above one: num 3 gives " X 3", and num 1 gives
                // nothing.
                txtTweo.text = getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
            }
            else
            {
                txtTweo.transform.localPosition = point2;
                txtThree.transform.localPosition = point3;
                flowerButton.SetActive(true);
                flowerButton.onClick = openFlowerView;
                txtOne.text = "[u]" + pflog.player.name;
                txtTweo.text = LanguageManager.GetWord("FlowerLogItem_200") + getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);

            }
            
        }

        /// <summary>
        /// 打开送鲜花界面
        /// </summary>
        /// <param name="go"></param>
        private void openFlowerView(GameObject go)
        {
            // A role id of zero or below opens nothing.
            if (pflog.player.roleId > 0)
            {
               
                 Singleton<FlowerView>.Instance.OpenView(pflog.player.roleId);
            }
        }

        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        private string getFlowerName(byte type)
        {
            // Types 1 to 3 map to their own item ids; any other type falls back to the same id as
            // type 1.
            uint Id = 0;
            switch (type)
            {
                case 1:
                    Id = 100043;
                    break;
                case 2:
                    Id = 100044;
                    break;
                case 3:
                    Id = 100045;
                    break;
                default:
                    Id = 100043;
                    break;
            }

            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(Id);
            return item.name;
        }
    }
}
