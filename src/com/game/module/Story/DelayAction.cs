/*
 * Story step that waits a number of seconds, read from the node's value attribute, counted from
 * the moment Run is called.
 */
using System;
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class DelayAction : BaseAction
    {
        private float value;
        private float createTime;

        public override bool CanInterrupt
        {
            get
            {
                // Run must come before polling; until then createTime is 0, so the wait is
                // measured from game start.
                return Time.time - createTime >= value;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.value = System.Convert.ToSingle(node.GetValue("@value"));
        }

        public override void Run()
        {
            base.Run();
            createTime = Time.time;
        }
    }
}
