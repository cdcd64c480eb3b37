using com.elrinia.bases.display.controler;
using UnityEngine;

namespace com.elrinia.bases.display.character
{
    /// <summary>
    /// An NPC of the map's data: it stands where the data puts it and is talked to by a tap; it
    /// has no skills or AI, only a controller for turning and walking in stories.
    /// </summary>
    public class NpcDisplay : ActionDisplay
    {
        protected override string SortingLayer
        {
            get { return "Npc"; }
        }

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<ActionControler>() != null)
            {
                return;
            }
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
        }
    }
}
