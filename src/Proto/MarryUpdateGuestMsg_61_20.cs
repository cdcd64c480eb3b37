/*
 * Reads a counted list of changed guests, then four single-byte counts for the player and the
 * partner. The code 15636 is 61*256+20.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// Guests changed, and the invited and entered counts of the player and the partner.
    /// </summary>
    public class MarryUpdateGuestMsg_61_20 : BaseProto
    {
        public List<PCustomDataType.PMarryGuest> updateList = new List<PCustomDataType.PMarryGuest>();
        public byte inviteNum;
        public byte enterNum;
        public byte loveInviteNum;
        public byte loveEnterNum;

        public static int getCode()
        {
            return 15636;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMarryGuest.readLoop(msdata, updateList);
            // Each count is a byte, so it can hold 0–255. The player's pair comes before the
            // partner's pair.
            inviteNum = proto_util.readUByte(msdata);
            enterNum = proto_util.readUByte(msdata);
            loveInviteNum = proto_util.readUByte(msdata);
            loveEnterNum = proto_util.readUByte(msdata);
        }
    }
}
