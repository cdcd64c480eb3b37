/*
 * Builds equipment forging requests for module 14. Each method allocates a fresh MemoryStream,
 * writes 14 and its action code, then appends its arguments in parameter order. Some auto-buy
 * flags go through writeBool and others through writeUByte. Lists of uints go through
 * proto_util.writeLoopUInt, while key-value and gem-upgrade lists are laid out by the writeLoop
 * methods of their PCustomDataType types. Three constants give module 14 commands as a single
 * number, the module times 256 plus the action.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Smelt (forge) requests. Each writer puts the module byte, then the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_14 {
		/// <summary>
		/// 14 * 256 + 3 = 3587. The module sits in the high byte and the action in the low byte, so
		/// this value pairs with action 3, the action write_14_3 uses.
		/// </summary>
		public const uint REFINE_RESULT_S_CMD = 14 * 256 + 3;
		/// <summary>
		/// 14 * 256 + 35 = 3619, the combined code for action 35, which write_14_35 sends with no
		/// payload.
		/// </summary>
		public const uint ADD_RATE_INFO_PUSH_CMD = 14 * 256 + 35;
		/// <summary>
		/// 14 * 256 + 46 = 3630, the combined code for action 46, the same action write_14_46
		/// writes.
		/// </summary>
		public const uint REQUEST_UPGRADE_REFINE_CMD = 14 * 256 + 46;
		//强化
		public static MemoryStream write_14_1(byte pos, byte n, bool isAutoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (1);
			stream.writeUByte(pos);
			stream.writeUByte(n);
			stream.writeBool(isAutoBuy);
			return stream;
		}
		//精炼
		public static MemoryStream write_14_3(byte pos, bool autoBuy, bool isUseMyjz, ushort luckyNum) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (3);
			stream.writeUByte(pos);
			stream.writeBool(autoBuy);
			stream.writeBool(isUseMyjz);
			stream.writeUShort(luckyNum);
			return stream;
		}
		//分解装备
		public static MemoryStream write_14_5(List<PCustomDataType.PKeyValue> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (5);
			PCustomDataType.PKeyValue.writeLoop(stream, list);
			return stream;
		}
		//强化升阶
		public static MemoryStream write_14_6(byte pos, byte isAutoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (6);
			stream.writeUByte(pos);
			stream.writeUByte(isAutoBuy);
			return stream;
		}
		//洗练属性
		public static MemoryStream write_14_10(byte pos, byte slot) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (10);
			stream.writeUByte(pos);
			stream.writeUByte(slot);
			return stream;
		}
		//洗练
		public static MemoryStream write_14_11(byte pos, byte slot, bool isAutoBuy, List<uint> locks) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (11);
			stream.writeUByte(pos);
			stream.writeUByte(slot);
			stream.writeBool(isAutoBuy);
			proto_util.writeLoopUInt(stream, locks);
			return stream;
		}
		//保存洗练
		public static MemoryStream write_14_12(byte pos, byte slot) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (12);
			stream.writeUByte(pos);
			stream.writeUByte(slot);
			return stream;
		}
		//印记列表
		public static MemoryStream write_14_13(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (13);
			stream.writeUInt(id);
			return stream;
		}
		//召唤印记
		public static MemoryStream write_14_14(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (14);
			stream.writeUInt(id);
			return stream;
		}
		//回收印记
		public static MemoryStream write_14_15(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (15);
			stream.writeUInt(id);
			return stream;
		}
		//镶嵌印记
		public static MemoryStream write_14_16(uint id, byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (16);
			stream.writeUInt(id);
			stream.writeUByte(pos);
			return stream;
		}
		//升级印记
		public static MemoryStream write_14_17(uint id, byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (17);
			stream.writeUInt(id);
			stream.writeUByte(pos);
			return stream;
		}
		//装备重生
		public static MemoryStream write_14_19(uint equipId1, List<uint> equipId2, uint attrEquip) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (19);
			stream.writeUInt(equipId1);
			proto_util.writeLoopUInt(stream, equipId2);
			stream.writeUInt(attrEquip);
			return stream;
		}
		//鉴定
		public static MemoryStream write_14_20(byte repos, uint equipId, bool isAutoBuy, byte time) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (20);
			stream.writeUByte(repos);
			stream.writeUInt(equipId);
			stream.writeBool(isAutoBuy);
			stream.writeUByte(time);
			return stream;
		}
		//镶嵌宝石
		public static MemoryStream write_14_21(uint equipId, uint gemId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (21);
			stream.writeUInt(equipId);
			stream.writeUInt(gemId);
			return stream;
		}
		//卸下宝石
		public static MemoryStream write_14_22(uint equipId, uint gemGoodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (22);
			stream.writeUInt(equipId);
			stream.writeUInt(gemGoodsId);
			return stream;
		}
		//升级镶嵌的宝石
		public static MemoryStream write_14_23(uint equipId, uint gemGoodsId, uint targetGoodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (23);
			stream.writeUInt(equipId);
			stream.writeUInt(gemGoodsId);
			stream.writeUInt(targetGoodsId);
			return stream;
		}
		//一键镶嵌/卸下/合成宝石
		public static MemoryStream write_14_24(uint equipId, byte opt, List<PCustomDataType.POneKeyGemUpgrade> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (24);
			stream.writeUInt(equipId);
			stream.writeUByte(opt);
			PCustomDataType.POneKeyGemUpgrade.writeLoop(stream, list);
			return stream;
		}
		//十连召唤印记
		public static MemoryStream write_14_30(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (30);
			stream.writeUInt(id);
			return stream;
		}
		//一键合成宝石
		public static MemoryStream write_14_31(List<PCustomDataType.POneKeyGemUpgrade> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (31);
			PCustomDataType.POneKeyGemUpgrade.writeLoop(stream, list);
			return stream;
		}
		//鉴定信息
		public static MemoryStream write_14_33() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (33);
			return stream;
		}
		//保存鉴定
		public static MemoryStream write_14_34(byte repos, uint equipId, byte index) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (34);
			stream.writeUByte(repos);
			stream.writeUInt(equipId);
			stream.writeUByte(index);
			return stream;
		}
		//精炼加成列表
		public static MemoryStream write_14_35() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (35);
			return stream;
		}
		//宝石雕刻
		public static MemoryStream write_14_40(uint equipId, uint stoneId, byte autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (40);
			stream.writeUInt(equipId);
			stream.writeUInt(stoneId);
			stream.writeUByte(autoBuy);
			return stream;
		}
		//戒指强化
		public static MemoryStream write_14_43(bool isStren) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (43);
			stream.writeBool(isStren);
			return stream;
		}
		//戒指刷新
		public static MemoryStream write_14_44() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (44);
			return stream;
		}
		//戒指抽取属性
		public static MemoryStream write_14_45() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (45);
			return stream;
		}
		//精炼升阶
		public static MemoryStream write_14_46(byte pos, bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (46);
			stream.writeUByte(pos);
			stream.writeBool(autoBuy);
			return stream;
		}
		//装备合成
		public static MemoryStream write_14_47(List<PCustomDataType.PKeyValue> equipList, byte no) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (47);
			PCustomDataType.PKeyValue.writeLoop(stream, equipList);
			stream.writeUByte(no);
			return stream;
		}
		//淬炼
		public static MemoryStream write_14_50(byte repos, uint id, bool autoBuy, uint slot) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (50);
			stream.writeUByte(repos);
			stream.writeUInt(id);
			stream.writeBool(autoBuy);
			stream.writeUInt(slot);
			return stream;
		}
		//装备转系
		public static MemoryStream write_14_32(byte repos, uint equipId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (32);
			stream.writeUByte(repos);
			stream.writeUInt(equipId);
			return stream;
		}
		//装备转职
		public static MemoryStream write_14_36(byte repos, uint equipId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (36);
			stream.writeUByte(repos);
			stream.writeUInt(equipId);
			return stream;
		}
		//购买并使用
		public static MemoryStream write_14_48(uint goodsId, uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (48);
			stream.writeUInt(goodsId);
			stream.writeUInt(num);
			return stream;
		}
		//提升幸运（使用祝福油）
		public static MemoryStream write_14_49(bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (49);
			stream.writeBool(autoBuy);
			return stream;
		}
	}
}
