/*
 * Decodes star war messages of group 112, whose codes are 112*256 plus the suffix, from 28672+1 =
 * 28673 through 28678. The full task list and the task update share the PStarWarTask layout and
 * differ only in their code. The accept and commit replies each carry one ushort, and the
 * boss-born message has no body. Lists are created in constructors so readLoop has a target and
 * callers never see null.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Proto
{
    public class StarWarStateMsg_112_1 : BaseProto
    {
        public ushort time;
        
        public static int getCode()
        {
            return 28673;
        }
        
        public void read(MemoryStream msdata)
        {
            // Reads one ushort; nothing else is in this message.
            time = proto_util.readUShort(msdata);
        }
    }
    
    public class StarWarTaskMsg_112_2 : BaseProto
    {
        public List<PCustomDataType.PStarWarTask> list;
        
        public StarWarTaskMsg_112_2()
        {
            list = new List<PCustomDataType.PStarWarTask>();
        }
        
        public static int getCode()
        {
            return 28674;
        }
        
        public void read(MemoryStream msdata)
        {
            // Fills the constructor-made list through PStarWarTask.readLoop, which is the entire
            // payload.
            PCustomDataType.PStarWarTask.readLoop(msdata, list);
        }
    }
    
    public class StarWarTaskUpdateMsg_112_3 : BaseProto
    {
        public List<PCustomDataType.PStarWarTask> list;
        
        public StarWarTaskUpdateMsg_112_3()
        {
            list = new List<PCustomDataType.PStarWarTask>();
        }
        
        public static int getCode()
        {
            return 28675;
        }
        
        public void read(MemoryStream msdata)
        {
            // Same decoding as the full task message above; only the code 28675 distinguishes an
            // update.
            PCustomDataType.PStarWarTask.readLoop(msdata, list);
        }
    }
    
    public class StarWarTaskAcceptMsg_112_4 : BaseProto
    {
        public ushort code;
        
        public static int getCode()
        {
            return 28676;
        }
        
        public void read(MemoryStream msdata)
        {
            // The single ushort is the whole reply, as it is in the commit message below.
            code = proto_util.readUShort(msdata);
        }
    }
    
    public class StarWarTaskCommitMsg_112_5 : BaseProto
    {
        public ushort code;
        
        public static int getCode()
        {
            return 28677;
        }
        
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
    
    public class StarWarBossBornMsg_112_6 : BaseProto
    {
        public static int getCode()
        {
            return 28678;
        }
        
        /// <summary>
        /// Left empty because this message has no body; the stream position is unchanged.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
}
