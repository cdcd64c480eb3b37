/*
 * Holds one task NPC record and converts it to and from a binary MemoryStream via proto_util. read
 * and write use one fixed field order. readLoop and writeLoop put a 16-bit item count ahead of a
 * list, and DeepCopy round-trips the record through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace PCustomDataType
{
	//任务NPC信息
	[System.Serializable]
	public class PTaskNpc:Proto.BaseProto
	{
		//id
		public uint id;
		//NPCID
		public uint npcId;
		//地图ID
		public uint mapId;
		//x坐标
		public ushort x;
		//y坐标
		public ushort y;


		public PTaskNpc (){
		}

		//将数据从二进制流读出
		public void read(MemoryStream msdata){
			// Must match write field for field: three uint values, then two ushort coordinates.
			// Reordering only one side misaligns everything read after it.
			id = proto_util.readUInt (msdata);
			npcId = proto_util.readUInt (msdata);
			mapId = proto_util.readUInt (msdata);
			x = proto_util.readUShort (msdata);
			y = proto_util.readUShort (msdata);
		}		
		
		//将数据写入二进制流
		public void write(MemoryStream msdata){
			proto_util.writeUInt (msdata, id);
			proto_util.writeUInt (msdata, npcId);
			proto_util.writeUInt (msdata, mapId);
			proto_util.writeUShort (msdata, x);
			proto_util.writeUShort (msdata, y);
		}
		
		public static void readLoop(MemoryStream msdata ,List<PTaskNpc> p) {
			int count;
			int i;
			PTaskNpc item;	
			// The count is a signed short, so a negative value leaves the loop empty. Items are
			// added to the end of p and do not replace what it already holds.
			count = proto_util.readShort(msdata);
			for (i = 0; i < count; ++i) {
				item = new PTaskNpc();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata ,List<PTaskNpc> p) {
			proto_util.writeShort (msdata, (short)p.Count);
			
			foreach(PTaskNpc item in p){
				item.write(msdata);
			}
		}


		public PTaskNpc ShallowCopy()
		{
			return (PTaskNpc)this.MemberwiseClone();
		}
		
		public PTaskNpc DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// The position is reset because write leaves it at the end, where read would find no
			// data.
			stream.Position = 0;
			
			PTaskNpc ret = new PTaskNpc();
			ret.read(stream);
			
			return ret;
		}
	}


}
