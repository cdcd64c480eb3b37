using UnityEngine;
using com.game.module.map;
using com.game.vo;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.game.consts;
using com.game.data;

namespace com.game.Public.Hud
{
    /// <summary>
    /// 数字滚动显示类型
    /// </summary>
    public enum HeadInfoItemType
    {
        /// <summary>
        /// 普通头顶文本显示
        /// </summary>
        TypeNormal = 0,
        /// <summary>
        /// 宠物天赋血限
        /// </summary>
        TypePetTalentHp,
        /// <summary>
        /// 宠物天赋蓝限
        /// </summary>
        TypePetTalentMp,
        /// <summary>
        /// 宠物天赋不灭
        /// </summary>
        TypePetTalentUnbeatable,
        /// <summary>
        /// 怪物属性增强
        /// </summary>
        MonsterAddAttr,
        /// <summary>
        /// 怪物属性削弱
        /// </summary>
        MonsterReduAttr,
        /// <summary>
        /// 怪物暴击
        /// </summary>
        MonsterCrit,

        //人物属性变化
        Attr,
        /// <summary>
        /// 人物增加减少属性。
        /// </summary>
        HP,
        /// <summary>
        /// The members from here on take their numbers from their position. Inserting or reordering
        /// a member shifts every later value, including any value already stored or sent as an int.
        /// </summary>
        Luck,
        Crit,
        Elem,
        Shield,

        /// <summary>
        /// Still auto-numbered: Miss follows Shield, so it is 13.
        /// </summary>
        Miss,
        MP,
        Exp,
        Gold,
    }

}
