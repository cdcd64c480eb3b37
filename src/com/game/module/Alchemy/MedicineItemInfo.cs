/*
 * Plain data for one item: goods template id, experience value kept as a string, name and count.
 */
using System;
using com.game.module.test;
using com.game.module.Bag;
using PCustomDataType;

namespace com.game.module.Alchemy
{
    public class MedicineItemInfo
    {
        public UInt32 goodsId;//物品模板Id
        public string exp;//经验值
        public string name;//名称
        public Int32 count;//个数
    }
}
