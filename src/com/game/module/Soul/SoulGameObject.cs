/*
 * Wraps one soul slot's UI object. Assigning the gameobject property caches the child effect
 * object and attaches a SoulItem. Init sets the slot's repository and SetSoul shows a soul, both
 * through that SoulItem, so the property must be assigned first.
 */
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    class SoulGameObject
    {
        public GameObject m_gameobject;
        public SoulItem m_SoulItem;
        public GameObject effObj;


        public GameObject gameobject
        {
            get
            {
                return m_gameobject;
            }
            set
            {
                m_gameobject = value;
                UISprite bg = NGUITools.FindInChild<UISprite>(m_gameobject, "background");
                Button icon = NGUITools.FindInChild<Button>(m_gameobject, "icon");
                effObj = NGUITools.FindChild(m_gameobject, "30078");
                // AddMissingComponent reuses an existing SoulItem, so assigning the same object
                // again does not stack components.
                m_SoulItem = NGUITools.AddMissingComponent<SoulItem>(m_gameobject);
            }

        }

        public void Init(SoulRepos t)
        {
            m_SoulItem.Init(m_gameobject,null,t);
        }


        public void SetSoul(PCustomDataType.PSoul soul)
        {

            m_SoulItem.SetSoul(soul);
         
        }

    }
}
