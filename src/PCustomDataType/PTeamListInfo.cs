/*
 * Holds one summary row of the team list and converts it to and from a binary MemoryStream via
 * proto_util. The row carries the team and map ids, the creator name, fight power, and the current
 * and total member counts. read and write share one field order. readLoop and writeLoop carry a
 * list behind a 16-bit count, and DeepCopy round-trips through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace PCustomDataType
{
	//队伍列表详情
	[System.Serializable]
	public class PTeamListInfo:Proto.BaseProto
	{
		//队伍ID
		public uint teamId;
		//地图Id
		public uint mapId;
		//创建者名字
		public string name;
		//战斗力
		public uint fightPoint;
		//当前队伍人数
		public byte memberNum;
		//总的队伍人数
		public byte memberSum;


		public PTeamListInfo (){
			name = string.Empty ;
		}

		//将数据从二进制流读出
		public void read(MemoryStream msdata){
			teamId = proto_util.readUInt (msdata);
			mapId = proto_util.readUInt (msdata);
			name = proto_util.readString (msdata);
			fightPoint = proto_util.readUInt (msdata);
			// Nothing here ties memberNum to memberSum; each is an independent byte from 0 to 255.
			memberNum = proto_util.readUByte (msdata);
			memberSum = proto_util.readUByte (msdata);
		}		
		
		//将数据写入二进制流
		public void write(MemoryStream msdata){
			proto_util.writeUInt (msdata, teamId);
			proto_util.writeUInt (msdata, mapId);
			proto_util.writeString (msdata, name);
			proto_util.writeUInt (msdata, fightPoint);
			proto_util.writeUByte (msdata, memberNum);
			proto_util.writeUByte (msdata, memberSum);
		}
		
		public static void readLoop(MemoryStream msdata ,List<PTeamListInfo> p) {
			int count;
			int i;
			PTeamListInfo item;	
			count = proto_util.readShort(msdata);
			for (i = 0; i < count; ++i) {
				item = new PTeamListInfo();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata ,List<PTeamListInfo> p) {
			proto_util.writeShort (msdata, (short)p.Count);
			
			foreach(PTeamListInfo item in p){
				item.write(msdata);
			}
		}


		public PTeamListInfo ShallowCopy()
		{
			// Every field is a value type or an immutable string, so assigning fields on the copy
			// leaves the original unchanged.
			return (PTeamListInfo)this.MemberwiseClone();
		}
		
		public PTeamListInfo DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			
			PTeamListInfo ret = new PTeamListInfo();
			ret.read(stream);
			
			return ret;
		}
	}


}
