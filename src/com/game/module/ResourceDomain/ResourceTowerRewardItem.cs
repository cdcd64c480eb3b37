/*
 * Represents one star-reward row in the tower details panel. Init caches the star sprites in child
 * order along with the row's labels, and wires the start button to send StartWorking with the
 * resource id and the star entry's type. SetData only stores the resource and star entry, so it
 * must run before a click. ParseAward hands an array to the model together with the tower level
 * and star value, and GetAwardStr formats its last two entries.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;


namespace com.game.module.ResourceDomain
{
    internal class ResourceTowerRewardItem : MonoBehaviour
    {
        public void Init()
        {
            GameObject gameObject = NGUITools.FindChild(base.gameObject, "stars");
            // One sprite per child of "stars", kept in child order.
            this.stars = new UISprite[gameObject.transform.childCount];
            for (int i = 0; i < this.stars.Length; i++)
            {
                this.stars[i] = gameObject.transform.GetChild(i).GetComponent<UISprite>();
            }
            this.txtExp = NGUITools.FindInChild<UILabel>(base.gameObject, "rewards/1/txt");
            this.btnStart = NGUITools.FindInChild<Button>(base.gameObject, "btn");
            this.txtTime = NGUITools.FindInChild<UILabel>(base.gameObject, "time");
            this.txtDesc = NGUITools.FindInChild<UILabel>(base.gameObject, "desc");
            this.txt = NGUITools.FindInChild<UILabel>(base.gameObject, "txt");
            this.btnStart.onClick = delegate (GameObject e)
            {
                // Reads data and starData at click time, using whatever SetData last stored.
                Singleton<ResourceDomainControl>.Instance.StartWorking(this.data.resId, this.starData.type);
            };
        }

        public void SetData(PResource _data, PResourceStar _starData)
        {
            this.data = _data;
            this.starData = _starData;
        }

        private uint[] ParseAward(uint[] a)
        {
            return Singleton<ResourceDomainMode>.Instance.ParseAward(a, this.data.lvl, this.starData.star);
        }

        private string GetAwardStr(uint[] a)
        {
            if (a.Length < 2)
            {
                return string.Empty;
            }
            // Uses only the last two entries, so {1,2,3} gives "2×3"; arrays shorter than two give
            // an empty string.
            return string.Format("{0}×{1}", a[a.Length - 2], a[a.Length - 1]);
        }

        private PResource data;

        private PResourceStar starData;

        private UILabel txtExp;

        private UILabel txtDesc;

        private UILabel txtTime;

        private UILabel txt;

        private Button btnStart;

        private UISprite[] stars;
    }
}
