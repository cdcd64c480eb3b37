/*
 * Holds one team applicant record (id, name, sex, job and level) and converts it to and from a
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
	//申请队员
	[System.Serializable]
	public class PTeamApply:Proto.BaseProto
	{
		//ID
		public ulong id;
		//名字
		public string name;
		//性别
		public byte sex;
		//职业
		public byte job;
		//等级
		public ushort lvl;


		public PTeamApply (){
			// name starts as an empty string rather than null, so objects never filled by read
			// still hold a string.
			name = string.Empty ;
		}

		//将数据从二进制流读出
		public void read(MemoryStream msdata){
			id = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
			sex = proto_util.readUByte (msdata);
			job = proto_util.readUByte (msdata);
			lvl = proto_util.readUShort (msdata);
		}		
		
		//将数据写入二进制流
		public void write(MemoryStream msdata){
			proto_util.writeULong (msdata, id);
			proto_util.writeString (msdata, name);
			proto_util.writeUByte (msdata, sex);
			proto_util.writeUByte (msdata, job);
			proto_util.writeUShort (msdata, lvl);
		}
		
		public static void readLoop(MemoryStream msdata ,List<PTeamApply> p) {
			int count;
			int i;
			PTeamApply item;	
			count = proto_util.readShort(msdata);
			for (i = 0; i < count; ++i) {
				item = new PTeamApply();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata ,List<PTeamApply> p) {
			proto_util.writeShort (msdata, (short)p.Count);
			
			foreach(PTeamApply item in p){
				item.write(msdata);
			}
		}


		public PTeamApply ShallowCopy()
		{
			return (PTeamApply)this.MemberwiseClone();
		}
		
		public PTeamApply DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// The position is reset to 0 so that read starts at the first byte write produced.
			stream.Position = 0;
			
			PTeamApply ret = new PTeamApply();
			ret.read(stream);
			
			return ret;
		}
	}


}
