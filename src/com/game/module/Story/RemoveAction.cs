/*
 * Story step that removes a monster made earlier by a CreateAction. Run looks it up by the node's
 * id and calls Remove on it.
 */
using com.game.start;
using com.game.module.test;
using UnityEngine;
using com.game.module.effect;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 移除怪物
    /// </summary>
    public class RemoveAction : BaseAction
    {
        /// <summary>
        /// 激活关卡
        /// </summary>
        private string createId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            createId = node.GetValue("@id");
        }

        public override void Run()
        {
            base.Run();

            // An id not registered by a CreateAction finds nothing, and the scene is left as it
            // is.
            CreateAction monster = StoryMode.Instance.GetCreateAction(createId);

            if (monster != null)
            {
                monster.Remove();
            }
        }
    }
}
