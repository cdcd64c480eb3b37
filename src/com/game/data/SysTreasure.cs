/*
 * Serializable data record whose place, award, order and other_award are strings that nothing here
 * parses.
 */
using System;

namespace com.game.data
{
    [System.Serializable]
    public class SysTreasure
    {
        public uint unikey;

        public int id;

        public string place;

        public string award;

        public string order;

        public string other_award;

        public SysTreasure() { }

    }

}
