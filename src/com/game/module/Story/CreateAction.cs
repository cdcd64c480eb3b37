using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.vo;
using System;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// "create": puts a monster or an NPC of the tables on the map for the story, at a tile
    /// (targetX, targetY, turned to dir), and loads its bust for talk. Later actions find it by
    /// its createId (StoryMode.GetCreateAction); the story goes on once model and bust are there.
    /// </summary>
    public class CreateAction : BaseAction
    {
        public const string RESOURCE_MONSTER = "monster";
        public const string RESOURCE_NPC = "npc";

        public string createId;
        public uint sysRoleId;
        public string resourceType = RESOURCE_MONSTER;
        public GameObject bustGo;
        protected float targetX;
        protected float targetY;
        protected int dir;
        protected uint monsterId;
        protected bool modelLoaded;
        protected bool bustLoaded;

        private BaseDisplay display;

        public override bool CanInterrupt
        {
            get { return modelLoaded && bustLoaded; }
        }

        /// <summary>
        /// The id on the map of the figure made or found (what AppMap looks it up by).
        /// </summary>
        public string MonsterId
        {
            get { return monsterId.ToString(); }
        }

        public bool IsMonster
        {
            get { return resourceType == RESOURCE_MONSTER; }
        }

        protected string bustUrl
        {
            get { return "UI/Bust/" + resourceType + "/" + sysRoleId + ".assetbundle"; }
        }

        public override void ParseNode(XMLNode node)
        {
            BaseParseNode(node);
            createId = node.GetValue("@id");
            sysRoleId = Convert.ToUInt32(node.GetValue("@resourceId"));
            resourceType = node.GetValue("@resourceType") ?? RESOURCE_MONSTER;
            dir = Convert.ToInt32(node.GetValue("@dir") ?? "0");
            // Tiles become world units at their centre.
            targetX = (Convert.ToSingle(node.GetValue("@targetX")) + 0.5f) * 0.62225395f;
            targetY = (Convert.ToSingle(node.GetValue("@targetY")) + 0.5f) * 0.62225395f;
        }

        /// <summary>
        /// Reads the attributes every action has, leaving out this class's own.
        /// </summary>
        protected void BaseParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        protected void BaseRun()
        {
            base.Run();
        }

        public override void Run()
        {
            BaseRun();
            Singleton<StoryMode>.Instance.AddCreateAction(this);
            monsterId = Singleton<StoryMode>.Instance.NextCreateId();
            DisplayVo vo;
            if (IsMonster)
            {
                MonsterVo monster = new MonsterVo();
                monster.monsterId = sysRoleId;
                vo = monster;
            }
            else
            {
                vo = new NpcVo();
            }
            vo.Id = monsterId;
            vo.X = targetX;
            vo.Y = targetY;
            vo.ModelLoadCallBack = ModelLoaded;
            display = IsMonster ? DisplayCreater.CreateMonster(vo) : CreateNpc(vo);
            if (display == null)
            {
                modelLoaded = true;
            }
            NPCBust.NPCBustMgr.Instance.GetBust(bustUrl, BustLoaded, resourceType + "_" + sysRoleId);
        }

        private BaseDisplay CreateNpc(DisplayVo vo)
        {
            // An NPC of the table is found by its table id, which is also its id on the map.
            vo.Id = sysRoleId;
            monsterId = sysRoleId;
            return DisplayCreater.CreateNpc(vo);
        }

        private void ModelLoaded(BaseDisplay loaded)
        {
            loaded.ChangeDire(dir);
            modelLoaded = true;
        }

        protected void BustLoaded(GameObject bust)
        {
            bustGo = bust;
            bustLoaded = true;
        }

        /// <summary>
        /// Takes the figure made off the map.
        /// </summary>
        public void Remove()
        {
            if (display != null)
            {
                AppMap.Instance.remove(display);
                display = null;
            }
        }
    }
}
