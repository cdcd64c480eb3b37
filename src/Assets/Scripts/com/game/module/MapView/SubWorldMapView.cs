/*
 * Shows a sub-world map made of labelled entries. Each entry is a child node named by its index
 * into a fixed id array, so the array's order must match the prefab. Init fills each entry's name
 * from map data and wires handlers that fly the player to that map. On open, the level ranges and
 * title are filled and a flag is placed over the player's current map. While registered, position
 * updates from MapMode move the flag again.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Confirm;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MapView
{
    class SubWorldMapView : BaseView<SubWorldMapView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public UILabel LabelTitle;

        /// <summary>
        /// Map ids in display order; position i belongs to the child named i, and onMapClick turns
        /// a child's name back into this index.
        /// </summary>
        uint[] mapIds;

        UISprite flag;
        UILabel labelMyPosMapName;

        /// <summary>
        /// The current map's label uses colorPos and every other label uses colorOther;
        /// setMyPostion and Clear swap between them.
        /// </summary>
        Color colorPos = new Color(0.0f, 0.0f, 0.0f);
        Color colorOther = new Color(0.0f, 0.0f, 0.0f);

        public SubWorldMapView()
        {
            this.mapIds =new uint[]
            {
            	10000,
                99999,
                10001,
            	10002,
                10003,
                10005,
                10004,
                11001,
                11007,
                11004,
                11013,
                11010,
                11016,
                10006
            };

        }

        protected override void Init()
        {
            this.flag = FindInChild<UISprite>("flag");
            LabelTitle = FindInChild<UILabel>("titlebg/title");

            for (int i = 0 ;i < mapIds.Length;i ++)
            {
                SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(mapIds[i]);
                UILabel mapLabel = FindInChild<UILabel>(i + "/Sprite/Label");
                mapLabel.text = mapvo.name;
                mapLabel.color = colorOther;
                
                FindInChild<UIWidgetContainer>(i.ToString()).onPress = this.onMapClick;

                //飞翔小鸟     小飞鸟代号：100240
                GameObject FlyGO = FindChild(i +"/fly");
                // The fly shortcut starts hidden; its click handler captures this iteration's
                // mapvo and travels there unless the team-follow check returns true.
                FlyGO.SetActive(false);
                NGUITools.FindInChild<UISprite>(FlyGO, "fly").SetItemIcon(100240);
                FlyGO.GetComponent<UIWidgetContainer>().onClick = (GameObject o)=>{
                    if (MeVo.instance.CheckTeamFollowState(true))
                        return;
                    Singleton<global::com.game.module.map.MapControl>.Instance.FlyToMap((uint)mapvo.id);
                };
            }
        }

        public override void Clear()
        {
            if (this.labelMyPosMapName != null)
            {
                this.labelMyPosMapName.color = this.colorOther;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only this signal from the MapMode singleton repositions the flag; any other sender or
        /// code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == global::com.game.module.test.Singleton<global::com.game.module.map.MapMode>.Instance && code == 40010)        //自己坐标移动
            {
                this.setMyPostion();
            }

        }

        protected override void HandleAfterOpenView()
        {
            this.Initlvl();

            this.LabelTitle.text = LanguageManager.GetWord("SubWorldMapView_100");

            this.setMyPostion();
        }

        //加载区县地图的等级显示
        private void Initlvl()
        {
            for (int i = 0; i < this.mapIds.Length; i++)
            {
                SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(this.mapIds[i]);
                UILabel lvl = FindInChild<UILabel>(i + "/lvl");
                // A zero minimum hides the label; otherwise a player at or above lvl_show[0] sees
                // the full range, and a lower player sees only the minimum wrapped in an NGUI
                // colour tag.
                if (mapvo.lvl_show[0] != 0)
                {
                    if (MeVo.instance.Level >= mapvo.lvl_show[0])
                    {
                        lvl.text = Changelvl(mapvo.lvl_show[0]) + " - " + Changelvl(mapvo.lvl_show[1]);
                    }
                    else
                    {
                        lvl.text = "[ff3d3d]" + Changelvl(mapvo.lvl_show[0]) + "[-]";
                    }
                    NGUITools.SetActive(lvl, true);
                }
                else
                {
                    NGUITools.SetActive(lvl, false);
                }
            }
        }


        /// <summary>
        /// Turns a stored level into display text: values up to 100 are plain levels, larger ones
        /// are split into hundreds and remainder, and zero gives an empty string.
        /// </summary>
        public string Changelvl(uint lvl)
        {
            int realLevel3 =0;
            int realTransLevel3 =0;

            if(lvl != 0)
            {
                if (lvl > 100)
                {
                    // For example 250 splits into 2 and 50 and reads as 2, the SubWorldMapView_200
                    // word, 50, then the SubWorldMapView_300 word.
                    realLevel3 = ((int)lvl / 100);
                    realTransLevel3 = ((int)lvl % 100);
                    if(realTransLevel3 != 0)
                    {
                        return realLevel3.ToString() + LanguageManager.GetWord("SubWorldMapView_200") + realTransLevel3.ToString() + LanguageManager.GetWord("SubWorldMapView_300");
                    }
                    else
                    {
                        // An exact multiple shows one less than its hundreds: 300 gives 3, so it
                        // reads as 2 plus the SubWorldMapView_400 word.
                        int level3 = realLevel3 - 1;
                        return level3.ToString() + LanguageManager.GetWord("SubWorldMapView_400");
                    }
                }
                
                // 100 itself lands here rather than above, so it reads as 100 plus the
                // SubWorldMapView_500 word.
                if (lvl <= 100)
                {
                    return lvl.ToString()+LanguageManager.GetWord("SubWorldMapView_500"); 
                }
            }

            return string.Empty;
        }
        

        /// <summary>
        /// When the team-follow check returns true, both press and release are ignored; otherwise a
        /// press flies to the entry's map and enlarges it, and a release restores the scale.
        /// </summary>
        private void onMapClick(GameObject go, bool state)
        {
            if (MeVo.instance.CheckTeamFollowState(true))
                return ;
            if (state)
            {
                // go.name must be the plain index, so "3" selects the fourth id; the map data's
                // own id is what gets passed to FlyToMap.
                var mapId = this.mapIds[int.Parse(go.name)];

                SysMapVo mapvo = BaseDataMgr.instance.GetMapVo(mapId);

                Singleton<global::com.game.module.map.MapControl>.Instance.FlyToMap((uint)mapvo.id);

                go.transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                go.transform.localScale = Vector3.one;
            }
        }


        /// <summary>
        /// Finds the current map among mapIds, places the flag 20 units above that entry, and moves
        /// the highlight colour from the old label to this one.
        /// </summary>
        private void setMyPostion()
        {
            int index = 0;

            // If the current map is not in the list, index stays 0 and the flag marks the first
            // entry.
            for (int i = 0; i < this.mapIds.Length; i++)
            {
                if (this.mapIds[i] == MapParser.Instance.MapId)
                {
                    index = i;
                    break;
                }
            }

            this.flag.transform.localPosition = this.FindChild("" + index).transform.localPosition +  Vector3.up * 20.0f;

            // This label is null only before the first placement; resetting it first keeps just
            // one label in colorPos.
            if (this.labelMyPosMapName != null)
            {
                this.labelMyPosMapName.color = this.colorOther;
            }
            this.labelMyPosMapName = this.FindInChild<UILabel>(index + "/Sprite/Label");
            this.labelMyPosMapName.color = this.colorPos;
        }
    }
}
