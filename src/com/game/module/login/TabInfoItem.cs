/*
 * Holds one tab entry from the server list: its name and two integer attributes. A non-numeric min
 * or max throws FormatException.
 */
using com.game;
using com.game.module;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.login
{
    public class TabInfoItem
    {
        public string Id { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }

        public TabInfoItem(XMLNode server)
        {
            Id = server["@name"].ToString();
            Min = int.Parse(server["@min"].ToString());
            Max = int.Parse(server["@max"].ToString());           
        }
    }       
}
