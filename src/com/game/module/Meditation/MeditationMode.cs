/*
 * Keeps the last meditation info and on/off state received. It raises UPDATE_INFO or UPDATE_STATE
 * with the new value as parameter, so views need not read the mode back.
 */
using com.game.module.test;
using UnityEngine;
using Proto;

namespace com.game.module.Meditation
{
    class MeditationMode : BaseMode<MeditationMode>
    {

        public const byte UPDATE_INFO = 111;
        public const byte UPDATE_STATE = 112;

        /// <summary>
        /// This is static, so MeditationView reads it without the singleton; it also backs
        /// ShowTips.
        /// </summary>
        static bool _IsFull;
        bool _IsOnMeditation;
        MeditationInfoMsg_83_1 _MeditationInfo;

        public static bool IsFull { get { return _IsFull; } private set { _IsFull = value; } }
        public bool IsOnMeditation { get { return _IsOnMeditation; } private set { _IsOnMeditation = value; } }

        public MeditationInfoMsg_83_1 MeditationInfo { get { return _MeditationInfo; } private set { _MeditationInfo = value; } }

        public override bool ShowTips
        {
            get
            {
                return IsFull;
            }
        }
        public void UpDateMeditationInfo(MeditationInfoMsg_83_1 msg)
        {
            MeditationInfo = msg;
            // Time is full at 43200, which is twelve hours in seconds; a time of 43199 is not
            // full.
            IsFull = MeditationInfo.time >= 12 * 60 * 60;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        public void UpDateState(bool isOn)
        {
            IsOnMeditation = isOn;
            DataUpdateWithParam(UPDATE_STATE, isOn);
        }
    }
}
