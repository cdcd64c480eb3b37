/*
 * Holds label references for one entry; Init caches the description label found with an empty
 * child path.
 */
using UnityEngine;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookShowUpInfo : MonoBehaviour
    {
        private UILabel desc;
        private UILabel num;
        private UILabel attr;



        public void Init()
        {

            desc = NGUITools.FindInChild<UILabel>(gameObject, string.Empty);
        }


    }
}
