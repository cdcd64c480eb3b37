using com.elrinia.bases.display.controler;
using com.game.module.map;
using UnityEngine;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// Goods or money lying on the map after a kill; picked up by walking over it unless
    /// cannotAutoPick is set. Its object is named "type-goods id-count" for the pick-up script:
    /// money is picked up here, other goods through the server.
    /// </summary>
    public class DropDisplay : BaseDisplay
    {
        protected override void AddScript(GameObject go)
        {
            go.name = Vo.Name;
            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
            DropGoodsController drop = Vo.Type == EntityType.EntityType_Drop_Money ? go.AddComponent<DropGoodsController>() : go.AddComponent<DropItemController>();
            drop.Me = this;
        }
    }
}
