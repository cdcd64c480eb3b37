/*
 * Holds one team record, including its member list, and converts it to and from a binary
 * MemoryStream via proto_util. read and write keep one fixed field order. The members are nested
 * in the middle through PTeamMember.readLoop and writeLoop, so isMirror comes after the whole
 * member block. readLoop and writeLoop wrap a list of teams behind a 16-bit count, and DeepCopy
 * round-trips through write and read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using UnityEngine;

namespace PCustomDataType
{
	//队伍信息
	[System.Serializable]
	public class PTeam:Proto.BaseProto
	{
		//队伍ID
		public uint teamId;
		//地图ID
		public uint mapId;
		//最小等级
		public ushort minLvl;
		//最大等级
		public ushort maxLvl;
		//自动加入
		public bool autoJoin;
		//队伍状态
		public byte state;
		//队伍成员
		public List<PTeamMember> list;
		//是否残影队伍
		public bool isMirror;


		public PTeam (){
			// The list is created here because read adds members into this list rather than
			// assigning a new one.
			list = new List<PTeamMember> ();
		}

		//将数据从二进制流读出
		public void read(MemoryStream msdata){
			teamId = proto_util.readUInt (msdata);
			mapId = proto_util.readUInt (msdata);
			minLvl = proto_util.readUShort (msdata);
			maxLvl = proto_util.readUShort (msdata);
			autoJoin = proto_util.readBool (msdata);
			state = proto_util.readUByte (msdata);
			// Members are appended to the existing list, so reading into a reused PTeam keeps its
			// earlier members ahead of the new ones.
			PTeamMember.readLoop (msdata, list);
			isMirror = proto_util.readBool (msdata);
		}		
		
		//将数据写入二进制流
		public void write(MemoryStream msdata){
			proto_util.writeUInt (msdata, teamId);
			proto_util.writeUInt (msdata, mapId);
			proto_util.writeUShort (msdata, minLvl);
			proto_util.writeUShort (msdata, maxLvl);
			proto_util.writeBool (msdata, autoJoin);
			proto_util.writeUByte (msdata, state);
			PTeamMember.writeLoop (msdata, list);
			proto_util.writeBool (msdata, isMirror);
		}
		
		public static void readLoop(MemoryStream msdata ,List<PTeam> p) {
			int count;
			int i;
			PTeam item;	
			count = proto_util.readShort(msdata);
			for (i = 0; i < count; ++i) {
				item = new PTeam();
				item.read(msdata);
				p.Add(item);
			}
		}
		
		public static void writeLoop(MemoryStream msdata ,List<PTeam> p) {
			proto_util.writeShort (msdata, (short)p.Count);
			
			foreach(PTeam item in p){
				item.write(msdata);
			}
		}


		public PTeam ShallowCopy()
		{
			// MemberwiseClone copies the list reference, so the copy and this object share one
			// member list. DeepCopy gives each its own list.
			return (PTeam)this.MemberwiseClone();
		}
		
		public PTeam DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			
			PTeam ret = new PTeam();
			ret.read(stream);
			
			return ret;
		}
	}


}
