/*
 * Drives one tower slot on the main domain screen. ResourceDomainView calls Init once, then
 * SetData with a model PResource, and UpdateTime on countdown events. SetData looks up the slot's
 * DomainInfo by parsing its GameObject name, which the parent sets to the 1-based slot number. The
 * resource's state decides what clicks do: in state 0 a tower click opens the details view, state
 * 1 shows a countdown and offers a diamond-paid Request6, and state 2 shows a button that sends
 * Request7. A null resource shows the domain's opening level and ignores clicks.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using PCustomDataType;
using UnityEngine;


namespace com.game.module.ResourceDomain
{
    internal class ResourceTowerItem : MonoBehaviour
    {
        public void Init()
        {
            this.btn = NGUITools.FindInChild<Button>(base.gameObject, "btn");
            this.txtTime = NGUITools.FindInChild<UILabel>(base.gameObject, "time");
            this.txtName = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
            this.spTower = NGUITools.FindInChild<UISprite>(base.gameObject, "tower");
            this.btn.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnlick);
            // Tower clicks come through the Button component on the tower sprite itself.
            this.spTower.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.onTowerClick);
        }

        public void SetData(PResource _data)
        {
            this.data = _data;
            // The GameObject name must parse as a uint; uint.Parse throws otherwise.
            this.info = Singleton<ResourceDomainMode>.Instance.GetDomainInfo(uint.Parse(base.gameObject.name));
            this.txtName.text = string.Format("{0}Lv.{1}", this.info.name, (this.data == null) ? 1 : this.data.lvl);
            this.btn.SetActive(false);
            // Null data shows the domain's openLv through a localized format and leaves the button
            // hidden.
            if (this.data == null)
            {
                this.txtTime.text = string.Format(LanguageManager.GetWord("ResourceTowerItem_100"), this.info.openLv);
                return;
            }
            if (this.data.state == 1)
            {
                this.btn.label.text = LanguageManager.GetWord("ResourceTowerItem_200");
            }
            else
            {
                this.btn.label.text = LanguageManager.GetWord("ResourceTowerItem_300");
            }
            this.UpdateTime();
            // The button is shown only for states other than 0.
            this.btn.SetActive(this.data.state != 0);
        }

        private void onBtnlick(GameObject go)
        {
            if (this.data == null)
            {
                return;
            }
            if (this.data.state == 1)
            {
                uint rate = BaseDataMgr.instance.GetDataById<SysPriceVo>(4760U).diam[0];
                // The diamond cost rounds up the remaining time over the rate, so restTime 250 and
                // rate 60 give 4.17, which becomes 5. The 1f keeps the division in float.
                int diamonds = Mathf.CeilToInt(this.data.restTime / (rate * 1f));
                string confirmText = string.Format(LanguageManager.GetWord("ResourceTowerItem_400"), diamonds);
                ConfirmMgr.Instance.ShowOkCancelAlert(
                    confirmText, "OK_CANCEL",
                    delegate ()
                    {
                        // The callback reads this.data when the player confirms, so it uses
                        // whatever resource the item holds at that moment.
                        Singleton<ResourceDomainControl>.Instance.Request6(this.data.resId);
                    }, NGUIText.Alignment.Automatic);
            }
            else if (this.data.state == 2)
            {
                Singleton<ResourceDomainControl>.Instance.Request7(this.data.resId);
            }
        }

        private void onTowerClick(GameObject go)
        {
            if (this.data == null)
            {
                return;
            }
            if (this.data.state == 0)
            {
                // The sprite name is handed over first because the details view's
                // HandleAfterOpenView reads ResPic.
                Singleton<ResourceTowerDetailsView>.Instance.ResPic = this.spTower.spriteName;
                Singleton<ResourceTowerDetailsView>.Instance.OpenView(this.data);
            }
            else if (this.data.state == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceTowerItem_500"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else if (this.data.state == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceTowerItem_600"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }

        public void UpdateTime()
        {
            if (this.data == null)
            {
                return;
            }
            if (this.data.state == 1)
            {
                // Only state 1 shows a countdown; restTime is truncated to int before formatting.
                this.txtTime.text = TimeUtil.GetTimeHhmmss((int)this.data.restTime);
            }
            else
            {
                this.txtTime.text = string.Empty;
            }
        }

        private Button btn;

        private UILabel txtTime;

        private UILabel txtName;

        private UISprite spTower;

        private PResource data;

        private DomainInfo info;
    }
}
