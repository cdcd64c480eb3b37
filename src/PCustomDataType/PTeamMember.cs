/*
 * Holds one team member record (slot, id, name, map id, sex, job and level) and converts it to and
 * from a binary MemoryStream via proto_util. PTeam nests a list of these through readLoop and
 * writeLoop, so this field order is also part of the team layout. DeepCopy round-trips the record
 * through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace PCustomDataType
{
	//队伍成员
	[System.Serializable]
	public class PTeamMember:Proto.BaseProto
	{
		//位置
		public byte pos;
		//ID
		public ulong id;
		//名字
		public string name;
		//地图
		public uint mapId;
		//性别
		public byte sex;
		//职业
		public byte job;
		//等级
		public ushort lvl;


		public PTeamMember (){
			name = string.Empty ;
		}

		//将数据从二进制流读出
		public void read(MemoryStream msdata){
			// pos comes first here and in write. If the two orders differ, every later field is
			// misread, and so is the rest of the enclosing PTeam.
			pos = proto_util.readUByte (msdata);
			id = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
			mapId = proto_util.readUInt (msdata);
			sex = proto_util.readUByte (msdata);
			job = proto_util.readUByte (msdata);
			lvl = proto_util.readUShort (msdata);
		}		
		
		//将数据写入二进制流
		public void write(MemoryStream msdata){
			proto_util.writeUByte (msdata, pos);
			proto_util.writeULong (msdata, id);
			proto_util.writeString (msdata, name);
			proto_util.writeUInt (msdata, mapId);
			proto_util.writeUByte (msdata, sex);
			proto_util.writeUByte (msdata, job);
			proto_util.writeUShort (msdata, lvl);
		}
		
		public static void readLoop(MemoryStream msdata ,List<PTeamMember> p) {
			int count;
			int i;
			PTeamMember item;	
			// Items are appended to p, so PTeam.read adds members after any already in its list.
			count = proto_util.readShort(msdata);
			for (i = 0; i < count; ++i) {
				item = new PTeamMember();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata ,List<PTeamMember> p) {
			proto_util.writeShort (msdata, (short)p.Count);
			
			foreach(PTeamMember item in p){
				item.write(msdata);
			}
		}


		public PTeamMember ShallowCopy()
		{
			return (PTeamMember)this.MemberwiseClone();
		}
		
		public PTeamMember DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			
			PTeamMember ret = new PTeamMember();
			ret.read(stream);
			
			return ret;
		}
	}


}
