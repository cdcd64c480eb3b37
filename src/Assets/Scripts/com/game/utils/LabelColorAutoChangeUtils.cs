/*
 * Cycles the colour of a set of UILabels through a fixed palette on a shared repeating timer, and
 * restores each label's saved colour when it leaves. Labels join through Add, either directly or
 * by role id, and Update later adds or removes a role's label by that id. The first Add subscribes
 * to MapMode updates, and a MapMode update with code 40000 narrows the set to the label showing
 * the player's own name. When the set becomes empty, clear stops the timer, unsubscribes, and
 * resets the state so the next Add starts over.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
namespace Assets.Scripts.com.game.utils
{
    class LabelColorAutoChangeUtils : Singleton<LabelColorAutoChangeUtils>
    {
        /// <summary>
        /// Labels currently cycling; every tick gives all of them the same palette entry.
        /// </summary>
        private List<UILabel> list;
        private Color[] colors;
        /// <summary>
        /// Tick counter, reduced modulo the palette size on each use, so it never indexes out of
        /// range.
        /// </summary>
        private uint index;
        private bool inited;
        /// <summary>
        /// Colour each label had when it joined, restored on Remove or clear.
        /// </summary>
        private Dictionary<UILabel, Color> dicRevert;
        /// <summary>
        /// Last label registered per role id by the three-argument Add, whether or not it cycles;
        /// Update relies on this map.
        /// </summary>
        private Dictionary<ulong, UILabel> dicPlayerLabel;
        public LabelColorAutoChangeUtils()
        {
            list = new List<UILabel>();
            colors = new Color[]{
                new Color(0, 209/255f, 36/255f),//00d124
                new Color(16/255f, 148/255f, 233/255f),//1094e9
                new Color(218/255f, 8/255f, 243/255f),//DA08F3
                new Color(1, 112/255f, 0),//ff7000
                new Color(1,0,0), // ff0000
                new Color(251/255f, 1, 80/255f), //FBFF50
            };
            dicRevert = new Dictionary<UILabel, Color>();
            dicPlayerLabel = new Dictionary<ulong, UILabel>();
        }

        /// <summary>
        /// The first Add after a clear subscribes to MapMode. The colour to restore is recorded when
        /// the label joins the cycle, so a repeated Add keeps it rather than a cycled one.
        /// </summary>
        public void Add(UILabel label)
        {
            if (label == null) return;
            if(!inited)
            {
                inited = true;
                init();
            }
            if (!list.Contains(label))
            {
                list.Add(label);
                dicRevert[label] = label.color;
            }
            // The timer is shared under the "colorChange" name, so only the first Add starts it;
            // the large repeat count keeps it running until clear cancels it.
            if(!vp_Timer.Contains("colorChange"))
            {
                vp_Timer.In(1, colorChange, 10000000, null);
            }
        }
        
        public void Add(UILabel label,ulong roleId, bool nameColorChange)
        {
            if (label == null) return;
            // The mapping is stored even when nameColorChange is false, so a later Update(roleId,
            // true) can start cycling this label.
            dicPlayerLabel[roleId] = label;
            if(nameColorChange)
            {
                Add(label);
            }
        }

        public void Remove(UILabel label)
        {
            if (label == null) return;

            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == label)
                {
                    list.Remove(label);
                    break;
                }
            }
            if(dicRevert.ContainsKey(label))
            {
                label.color=dicRevert[label];
                dicRevert.Remove(label);
            }
            // Removing the last label tears everything down, including the MapMode subscription,
            // so an idle instance holds no timer.
            if (list.Count == 0)
            {
                clear();
            }
        }

        public void clear()
        {
            revertColorAll();
            list.Clear();
            vp_Timer.CancelAll("colorChange");
            index = 0;
            MapMode.Instance.dataUpdated -= DataUpdated;
            inited = false;
        }
        
        private void revertColorAll()
        {
            // Only labels still in the list are restored, since the list is walked rather than
            // dicRevert.
            for (var i = list.Count - 1; i >= 0; i--)
            {
                var label = list[i];
                if (dicRevert.ContainsKey(label))
                {
                    label.color = dicRevert[label];
                    dicRevert.Remove(label);
                }
            }
        }
        private void init()
        {
            MapMode.Instance.dataUpdated += DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            // Any other sender or code is ignored.
            if (sender == MapMode.Instance && code == 40000)
            {
                // Matches by displayed text, not by role id, so the kept label is whichever one
                // shows the player's name.
                var label = list.Find(o => o.text == MeVo.instance.Name);
                if (label != null)
                {
                    list.Clear();
                    list.Add(label);
                }
                else
                {
                    clear();
                }
            }
        }
        
        
        private void colorChange()
        {
            foreach (var label in list)
            {
                // With six colours, index 7 gives 7 % 6 = 1, the second colour, and the sequence
                // wraps every six ticks.
                label.color = colors[index % colors.Length];
            }
            index++;
        }

        internal void Update(ulong roleId, bool nameColorChange)
        {
            // Role ids never passed to the three-argument Add are ignored.
            if(!dicPlayerLabel.ContainsKey(roleId))
                return;
            if(nameColorChange)
            {
                Add(dicPlayerLabel[roleId]);
            }
            else
            {
                Remove(dicPlayerLabel[roleId]);
            }
        }
    }
}
