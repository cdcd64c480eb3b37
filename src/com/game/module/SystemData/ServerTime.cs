/*
 * Keeps one shared server timestamp that a vp_Timer advances by one each second after every
 * assignment to Timestamp; Instance creates it lazily and can be replaced.
 */
using com.game.module.test;
using UnityEngine;
using com.game;
using com.game.manager;

namespace com.game.module.SystemData
{
    public class ServerTime
    {
        private static ServerTime _instance;

        private int _timestamp;

        public int Timestamp
        {
            get { return _timestamp; }
            set
            {
                _timestamp = value;
                // Cancelling the old timer first keeps one counter running, so repeated
                // assignments do not add extra ticks.
                vp_Timer.CancelAll("UpdateServerTime");
                //开启定时,返回值为Handle，所在修改和取消 Handle:指向定时器的引用类
                vp_Timer.In(1, UpdateServerTime,10000000, 1);
            }

        }

        private void UpdateServerTime()
        {

            _timestamp++; 
        }

        public static ServerTime Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServerTime();
                }
                return _instance;
            }

            set
            {
                _instance = value;
            }

        }
    }
}
