/*
 * Holds one team dungeon record (id, entry counts and star rating) and converts it to and from a
 * binary MemoryStream via proto_util. read and write share one field order. readLoop and writeLoop
 * carry a list behind a 16-bit count, and DeepCopy round-trips through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace PCustomDataType
{
	//组队副本信息
	[System.Serializable]
	public class PTeamDungeon:Proto.BaseProto
	{
		//副本ID
		public uint id;
		//已进入次数
		public byte useTimes;
		//总的次数
		public byte totalTimes;
		//星级
		public byte star;


		public PTeamDungeon (){
		}

		//将数据从二进制流读出
		public void read(MemoryStream msdata){
			id = proto_util.readUInt (msdata);
			// useTimes, totalTimes and star are single bytes, so each is limited to the range 0
			// through 255.
			useTimes = proto_util.readUByte (msdata);
			totalTimes = proto_util.readUByte (msdata);
			star = proto_util.readUByte (msdata);
		}		
		
		//将数据写入二进制流
		public void write(MemoryStream msdata){
			proto_util.writeUInt (msdata, id);
			proto_util.writeUByte (msdata, useTimes);
			proto_util.writeUByte (msdata, totalTimes);
			proto_util.writeUByte (msdata, star);
		}
		
		public static void readLoop(MemoryStream msdata ,List<PTeamDungeon> p) {
			int count;
			int i;
			PTeamDungeon item;	
			count = proto_util.readShort(msdata);
			for (i = 0; i < count; ++i) {
				item = new PTeamDungeon();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata ,List<PTeamDungeon> p) {
			// The list size is cast to short to match the readShort that readLoop uses for the
			// count.
			proto_util.writeShort (msdata, (short)p.Count);
			
			foreach(PTeamDungeon item in p){
				item.write(msdata);
			}
		}


		public PTeamDungeon ShallowCopy()
		{
			return (PTeamDungeon)this.MemberwiseClone();
		}
		
		public PTeamDungeon DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			
			PTeamDungeon ret = new PTeamDungeon();
			ret.read(stream);
			
			return ret;
		}
	}


}
