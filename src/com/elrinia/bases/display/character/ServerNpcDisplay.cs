/*
 * An NpcDisplay whose only change is reporting "Player" as its sorting layer.
 */
using UnityEngine;

namespace com.elrinia.bases.display.character
{
    public class ServerNpcDisplay : NpcDisplay
    {
        public ServerNpcDisplay()
            : base()
        {
        }

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

    }
}
