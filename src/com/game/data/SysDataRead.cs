/*
 * Turns one byte array of packed tables into a two-level lookup. The outer key is a section name
 * read from the data, the inner key is each record's unikey, and each value is a typed record
 * stored as object. Read copies the bytes into a MemoryStream, rewinds it, then walks a fixed
 * chain of sections. Each section reads a name string, a ushort record count, then that many
 * records field by field through proto_util and DataRead_Ex helpers that share the one stream. The
 * data never says which record type a section holds, so section order and field order must match
 * the producer exactly. Any reader exception or duplicate key aborts the whole call.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
using UnityEngine;

namespace com.game.data {
    /// <summary>
    /// Holds only the static Read method and keeps no fields, so two calls never share state and
    /// each call builds its own result from scratch.
    /// </summary>
    public class SysDataRead {
        // Read data vector
        public static Dictionary<string, Dictionary<uint, object>> Read(byte[] data) {
            // The parameterless MemoryStream grows to fit, so no capacity has to be computed from
            // data.Length up front.
            var ms = new MemoryStream();
            // Copies every byte from offset 0, which leaves Position at the end; for a 4096-byte
            // input it sits at 4096 after this call.
            ms.Write(data, 0, data.Length);
            // Rewinding is required. Without it, the first readString would start at the end of
            // the written bytes, where nothing remains to read.
            ms.Position = 0;

            // The outer map gets exactly one entry per section below, even for sections whose
            // record count is zero.
            var tlv = new Dictionary<string, Dictionary<uint, object>>();

            // key and value are reused by every section. Reassigning them later does not change
            // entries already stored, because tlv holds its own reference to each inner
            // dictionary.
            string key = null;
            Dictionary<uint, object> value = null;
            // Being a ushort, count limits any single section to 65535 records. The loop index is
            // an int, so it cannot wrap before reaching that limit.
            ushort count = 0;
            // The section name comes from the data and is never checked against the record type
            // built below. That type is chosen only by the section's place in this fixed sequence,
            // so swapping two sections in the producer would silently mis-parse both.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            // Dictionary.Add throws ArgumentException if a later section repeats a name already
            // stored, and that ends the whole load.
            tlv.Add(key, value);

            //ConvoyVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Runs exactly count times. With count 3, i takes 0, 1 and 2, so three records are
            // read before the next section's name string is expected.
            for (int i = 0; i < count; ++i) {
                var vo = new ConvoyVo();
                // unikey is always the first field of every record here and becomes the inner key
                // at the end of the loop body; nothing else in the record is used as a key.
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.color = proto_util.readUInt(ms);
                // DataRead_Ex is handed the same stream, so whatever it consumes for cost, the
                // fame read on the next line starts right where it stopped.
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.fame = proto_util.readUInt(ms);
                vo.gold = proto_util.readUInt(ms);
                vo.model = proto_util.readUInt(ms);
                vo.print = proto_util.readUInt(ms);
                vo.model1 = proto_util.readUInt(ms);
                vo.print1 = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                vo.hp = proto_util.readUInt(ms);
                vo.hurt = proto_util.readUInt(ms);
                // born_pos is the last field read before the Add, so if the producer appended a
                // new column after it, the next record's unikey would be read from that column's
                // bytes.
                vo.born_pos = DataRead_Ex.readLoopUInt(ms);
                // Add throws on a repeated unikey within this section. With unikeys 5 and 5 in one
                // section, the second Add fails. Separate sections may reuse numbers because each
                // has its own inner dictionary.
                value.Add(vo.unikey, vo);
            }

            // Each section starts over with a new name string and a new inner dictionary, so the
            // value variable now points at a different map than the one stored for the previous
            // section.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysAchievementTitleVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // The count read just before this loop belongs to this section alone; a leftover
            // record from the previous section would be misread as this section's count.
            for (int i = 0; i < count; ++i) {
                var vo = new SysAchievementTitleVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.achievement = proto_util.readUInt(ms);
                vo.title_name = proto_util.readString(ms);
                // color uses readInt while the fields around it use readUInt, so the producer's
                // signedness for this one column has to match as well as its position.
                vo.color = proto_util.readInt(ms);
                vo.res_id = proto_util.readUInt(ms);
                // att comes from readLoopUInt2, a different DataRead_Ex helper from the
                // readLoopUInt used for cost above, so the producer must have written the layout
                // this particular helper expects.
                vo.att = DataRead_Ex.readLoopUInt2(ms);
                // Records are stored as object, so consumers must cast back to
                // SysAchievementTitleVo. A cast to any other type fails at run time, not at
                // compile time.
                value.Add(vo.unikey, vo);
            }

            // The name read here is the key under which the following SysAchievementTypeVo records
            // are published in the result.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysAchievementTypeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // A section with count 0 still gets its empty dictionary under the key already added,
            // so lookups by section name never miss just because a table is empty.
            for (int i = 0; i < count; ++i) {
                var vo = new SysAchievementTypeVo();
                vo.unikey = proto_util.readUInt(ms);
                // type is signed while unikey and icon are unsigned; each field's reader must
                // match the producer's column type.
                vo.type = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                // Only unikey decides where a record lands. Two rows with the same type but
                // different unikeys are both kept.
                value.Add(vo.unikey, vo);
            }

            // Sections are read strictly one after another; nothing in this method skips ahead, so
            // a malformed earlier section makes this name read land on the wrong bytes.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysAchievementVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass builds a fresh SysAchievementVo, so no field values leak from one record
            // into the next.
            for (int i = 0; i < count; ++i) {
                var vo = new SysAchievementVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.subtype = proto_util.readInt(ms);
                // array is filled by a DataRead_Ex helper, while scalar neighbours such as type
                // and subtype go through proto_util; both advance the same stream position.
                vo.array = DataRead_Ex.readLoopUInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.condition = proto_util.readInt(ms);
                // attr uses the same helper as array, so the two fields in one record share the
                // same wire form.
                vo.attr = DataRead_Ex.readLoopUInt(ms);
                vo.reward = proto_util.readInt(ms);
                vo.dec = proto_util.readString(ms);
                // dec is the last field read, so the stream is positioned at the next record's
                // unikey, or at the next section's name once i reaches count.
                value.Add(vo.unikey, vo);
            }

            // The name here is paired with records of type SysAdventure, chosen purely by position
            // in this sequence.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysAdventureVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // With count 2, exactly two SysAdventure objects are created, each with its own
            // map_id, gold_reward and other fields.
            for (int i = 0; i < count; ++i) {
                // The type created here is SysAdventure, and that exact type is what consumers
                // must cast the stored object back to.
                var vo = new SysAdventure();
                vo.unikey = proto_util.readUInt(ms);
                vo.map_id = proto_util.readInt(ms);
                vo.gold_reward = proto_util.readInt(ms);
                vo.expedition = proto_util.readInt(ms);
                // extra_reward is taken as a string, while its neighbours are ints, so the
                // producer must write a string in this slot even when it is empty.
                vo.extra_reward = proto_util.readString(ms);
                vo.level = proto_util.readInt(ms);
                // A repeated unikey in this section raises from Add and aborts the entire Read,
                // not just this table.
                value.Add(vo.unikey, vo);
            }

            // Like every section, this one starts with its own name string before its ushort
            // count.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysAttrPriceVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads four values in a fixed order: unikey, id, name, price.
            for (int i = 0; i < count; ++i) {
                var vo = new SysAttrPrice();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.price = proto_util.readUInt(ms);
                // id and unikey are separate reads; the dictionary is keyed by unikey even when id
                // holds a different number.
                value.Add(vo.unikey, vo);
            }

            // The SysBaby section follows SysAttrPrice directly, with no padding or marker between
            // them beyond the name string.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBabyVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Every SysBaby record reads one readLoopUInt and three readLoopUInt2 values besides
            // its scalars, so those helpers must agree with the producer for all four.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBaby();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                vo.active = DataRead_Ex.readLoopUInt(ms);
                vo.diam = proto_util.readUInt(ms);
                // getexp, lvl_attr and attr are three back-to-back readLoopUInt2 calls; each
                // resumes exactly where the previous one left the stream.
                vo.getexp = DataRead_Ex.readLoopUInt2(ms);
                vo.lvl_attr = DataRead_Ex.readLoopUInt2(ms);
                vo.attr = DataRead_Ex.readLoopUInt2(ms);
                // The record goes in only after all its fields are read, so a reader exception
                // mid-record leaves this section without that record.
                value.Add(vo.unikey, vo);
            }

            // Sections are not length-prefixed as a whole, so this name can only be found by
            // having read every earlier byte exactly.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBagVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned values per record (unikey, id, time), all through
            // proto_util.readUInt.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBag();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.time = proto_util.readUInt(ms);
                // With unikeys 1, 2 and 3, the inner dictionary ends with those three keys, each
                // mapping to its SysBag.
                value.Add(vo.unikey, vo);
            }

            // The SysBattleFieldVo table begins here; its records are kept under this name in tlv.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBattleFieldVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five scalar reads come before the one list-like field in each record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBattleFieldVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.map_id = proto_util.readUInt(ms);
                vo.rebirth_id = proto_util.readUInt(ms);
                vo.boss_id = proto_util.readUInt(ms);
                vo.condition = proto_util.readUInt(ms);
                // goods_reward uses readLoopUInt3, the third DataRead_Ex variant seen so far; the
                // producer must have written this column in the form that variant expects.
                vo.goods_reward = DataRead_Ex.readLoopUInt3(ms);
                // Adding after reading keeps the rule that a record only becomes visible once
                // every one of its fields was read.
                value.Add(vo.unikey, vo);
            }

            // Name string for the SysBloodmoon records that follow.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBloodmoonVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Loop bound is the ushort read just above; zero records is valid and leaves an empty
            // inner map.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBloodmoon();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // need and reward both use readLoopUInt2, with a string and no other field between
                // them besides need_des.
                vo.need = DataRead_Ex.readLoopUInt2(ms);
                // need_des is a string between two readLoopUInt2 calls, so a mismatch in either
                // helper's length handling would make this string read start at the wrong byte.
                vo.need_des = proto_util.readString(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.guide = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for the SysBossCard section.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBossCardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record mixes scalar reads with three kinds of DataRead_Ex helpers.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBossCard();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                // guild is read with readLoopUInt2 right after type; its position between two
                // scalars is fixed by the producer's column order.
                vo.guild = DataRead_Ex.readLoopUInt2(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.color = proto_util.readUInt(ms);
                vo.fragment = proto_util.readUInt(ms);
                vo.number = DataRead_Ex.readLoopUInt(ms);
                // att uses readLoopUInt3 while number, just before it, uses readLoopUInt; the two
                // are not interchangeable because each consumes its own layout.
                vo.att = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for the SysBossCardTypeVo records.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBossCardTypeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record, two of them strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBossCardTypeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // icon is a string here, unlike the numeric icon fields of other tables, so the
                // reader must be readString to stay aligned.
                vo.icon = proto_util.readString(ms);
                // name follows icon immediately; both are strings and are read in that order.
                vo.name = proto_util.readString(ms);
                vo.boss_card = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for the SysBossresource section.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBossresourceVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads three numeric ids, then three list fields with one scalar-free run
            // at the end.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBossresource();
                vo.unikey = proto_util.readUInt(ms);
                vo.map_id = proto_util.readUInt(ms);
                vo.rebirth_id = proto_util.readUInt(ms);
                vo.boss_id = proto_util.readUInt(ms);
                // place is read with readLoopUInt before goods_reward's readLoopUInt3.
                vo.place = DataRead_Ex.readLoopUInt(ms);
                vo.goods_reward = DataRead_Ex.readLoopUInt3(ms);
                // vip closes the record with another readLoopUInt, so the next unikey starts right
                // after it.
                vo.vip = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysBraveDuelItemVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBraveDuelItemVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Two strings, then three DataRead_Ex fields, then one scalar per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBraveDuelItemVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                // use is a second string right after name; they are read in that order.
                vo.use = proto_util.readString(ms);
                vo.effect = DataRead_Ex.readLoopUInt2(ms);
                vo.honor = DataRead_Ex.readLoopUInt(ms);
                // honor and diam are two consecutive readLoopUInt calls; the second starts exactly
                // where the first stopped.
                vo.diam = DataRead_Ex.readLoopUInt(ms);
                vo.icon = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysBraveDuelRankVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBraveDuelRankVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars lead each record before its list fields.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBraveDuelRankVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.section = proto_util.readUInt(ms);
                vo.figure = proto_util.readUInt(ms);
                vo.rank_id = proto_util.readUInt(ms);
                // rank uses readLoopUInt and reward uses readLoopUInt2, so the two list fields
                // have different wire forms even though they sit side by side.
                vo.rank = DataRead_Ex.readLoopUInt(ms);
                // title is read after reward; a miscount in reward's helper would shift this
                // value.
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.title = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysBuffAttrVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBuffAttrVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record alternates numeric ids with string names, then ends with a list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBuffAttrVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.buff_attr_id = proto_util.readUInt(ms);
                // buff_attr_name must be a string in the data even if empty, because skipping it
                // would shift resist_attr_id.
                vo.buff_attr_name = proto_util.readString(ms);
                vo.resist_attr_id = proto_util.readUInt(ms);
                // resist_attr_name mirrors buff_attr_name: an id followed by a string.
                vo.resist_attr_name = proto_util.readString(ms);
                vo.buff = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysBuffVo, one of the longer records.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysBuffVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record reads many values, mixing bools, ints and one DataRead_Ex list; all must
            // appear in the data in exactly this order.
            for (int i = 0; i < count; ++i) {
                var vo = new SysBuffVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.lvl = proto_util.readInt(ms);
                // is_debuff is the first readBool in this record; bool reads sit among ints and
                // must match the producer's encoding of that column.
                vo.is_debuff = proto_util.readBool(ms);
                vo.type = proto_util.readInt(ms);
                // valueArray uses readLoopInt, the signed variant, unlike the readLoopUInt lists
                // elsewhere.
                vo.valueArray = DataRead_Ex.readLoopInt(ms);
                vo.last_type = proto_util.readInt(ms);
                vo.last_val = proto_util.readInt(ms);
                vo.last_val_pet = proto_util.readInt(ms);
                vo.last_interval = proto_util.readInt(ms);
                // dead_remove, show and can_turn below are each a bool between int fields;
                // dropping one from the producer would misalign every later field.
                vo.dead_remove = proto_util.readBool(ms);
                vo.res = proto_util.readInt(ms);
                vo.show = proto_util.readBool(ms);
                vo.effect = proto_util.readInt(ms);
                vo.eff_position = proto_util.readInt(ms);
                vo.can_turn = proto_util.readBool(ms);
                vo.target = proto_util.readInt(ms);
                vo.state_perform = proto_util.readInt(ms);
                // The stored key is unikey, not id; two buffs with the same id but different
                // unikeys are both kept.
                value.Add(vo.unikey, vo);
            }

            // Name for SysChallengeGodReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysChallengeGodRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, id, and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysChallengeGodReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // goods_reward is a plain string here, not a DataRead_Ex list; it is kept exactly
                // as read.
                vo.goods_reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysChouJiangReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysChouJiangRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four ints and a string per record after unikey.
            for (int i = 0; i < count; ++i) {
                var vo = new SysChouJiangReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.item = proto_util.readInt(ms);
                // special is the last field and a string; the next unikey read follows it
                // directly.
                vo.special = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysCityVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysCityVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record has one narrow field, lvl, read between an id and a name.
            for (int i = 0; i < count; ++i) {
                var vo = new SysCityVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // lvl uses readUByte, a narrower reader than the readUInt used for id just before
                // it, so the producer must write this one column in that narrower form.
                vo.lvl = proto_util.readUByte(ms);
                vo.name = proto_util.readString(ms);
                // sub is the only list in this record and is read last.
                vo.sub = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysColorVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysColorVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record, all numeric, so this section contains no strings after its
            // name.
            for (int i = 0; i < count; ++i) {
                var vo = new SysColorVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.item = proto_util.readInt(ms);
                vo.number = proto_util.readInt(ms);
                vo.need_lvl = proto_util.readInt(ms);
                vo.effect = proto_util.readInt(ms);
                // Stored once all four ints after unikey are read.
                value.Add(vo.unikey, vo);
            }

            // Name for SysCombineTypeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysCombineTypeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three numbers and a string per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysCombineTypeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.type_icon = proto_util.readUInt(ms);
                // type_desc ends each record, and its string read must consume exactly the bytes
                // the producer wrote for it.
                vo.type_desc = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysCombineVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysCombineVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix three list fields with scalars and a name string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysCombineVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.job = proto_util.readUInt(ms);
                // target is a list read before target_quality; their order cannot be swapped
                // without changing the producer.
                vo.target = DataRead_Ex.readLoopUInt(ms);
                vo.target_quality = proto_util.readUInt(ms);
                vo.target_name = proto_util.readString(ms);
                // formula uses readLoopUInt2 while target and cost use readLoopUInt, so this
                // record depends on two different helper layouts.
                vo.formula = DataRead_Ex.readLoopUInt2(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                // chance is the final scalar; the next unikey is read immediately after.
                vo.chance = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysContractVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysContractVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record reads three scalars, two lists, then three more scalars.
            for (int i = 0; i < count; ++i) {
                var vo = new SysContractVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                // att and goods are back-to-back readLoopUInt calls.
                vo.att = DataRead_Ex.readLoopUInt(ms);
                vo.goods = DataRead_Ex.readLoopUInt(ms);
                vo.number = proto_util.readUInt(ms);
                vo.diam = proto_util.readUInt(ms);
                vo.vip_lvl = proto_util.readUInt(ms);
                // Any repeated unikey among contract rows aborts the load here.
                value.Add(vo.unikey, vo);
            }

            // Name for SysConvoyLvl.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysConvoyLvlVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record, two of them lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysConvoyLvl();
                vo.unikey = proto_util.readUInt(ms);
                vo.map = proto_util.readUInt(ms);
                // lvl is a list, not a scalar, in this table; it is read with readLoopUInt.
                vo.lvl = DataRead_Ex.readLoopUInt(ms);
                // id is also a list here, read right after lvl, so this record has no scalar id at
                // all.
                vo.id = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysCrossServerBossVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysCrossServerBossVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four scalars then one list per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysCrossServerBossVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.monster = proto_util.readUInt(ms);
                vo.max_harm = proto_util.readUInt(ms);
                // show_reward uses readLoopUInt2 and ends the record.
                vo.show_reward = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysCultivateActivity.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysCultivateActivityVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // A name string comes second, right after unikey, and before four unsigned scalars.
            for (int i = 0; i < count; ++i) {
                var vo = new SysCultivateActivity();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                // paixu is taken as it stands from the data with readUInt, like the counters after
                // it.
                vo.paixu = proto_util.readUInt(ms);
                vo.active = proto_util.readUInt(ms);
                vo.times = proto_util.readUInt(ms);
                vo.guide_id = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDailyActivityDungeonVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDailyActivityDungeonVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record is unikey plus two list fields and nothing else.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDailyActivityDungeonVo();
                vo.unikey = proto_util.readUInt(ms);
                // map_id is an unsigned list, read with readLoopUInt.
                vo.map_id = DataRead_Ex.readLoopUInt(ms);
                // need_lvl uses readLoopInt, the signed list variant, so the two lists in this
                // record are not interchangeable.
                vo.need_lvl = DataRead_Ex.readLoopInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDailyActivityVo, one of the widest records in the chain.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDailyActivityVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads a long mix of ints, strings, bools and lists; a single extra or
            // missing field in the producer shifts every later record of every later section.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDailyActivityVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.order = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                // tab is a list while tab1, the next field, is a single readUInt.
                vo.tab = DataRead_Ex.readLoopUInt(ms);
                vo.tab1 = proto_util.readUInt(ms);
                // times is a string in this table even though a numeric name might suggest
                // otherwise; the reader used is what matters for alignment.
                vo.times = proto_util.readString(ms);
                vo.limit = proto_util.readInt(ms);
                vo.each = proto_util.readInt(ms);
                vo.max = proto_util.readInt(ms);
                vo.icon = proto_util.readInt(ms);
                // rewards, rewards_bind and during_time are three consecutive readLoopUInt2 calls.
                vo.rewards = DataRead_Ex.readLoopUInt2(ms);
                vo.rewards_bind = DataRead_Ex.readLoopUInt2(ms);
                vo.during_time = DataRead_Ex.readLoopUInt2(ms);
                vo.week = DataRead_Ex.readLoopUInt(ms);
                vo.info = proto_util.readString(ms);
                vo.mode = proto_util.readString(ms);
                vo.des = proto_util.readString(ms);
                vo.ranks = proto_util.readUInt(ms);
                vo.map = DataRead_Ex.readLoopUInt(ms);
                vo.is_limit = proto_util.readUInt(ms);
                // is_match and is_inter are two readBool calls in a row, after the unsigned
                // is_limit.
                vo.is_match = proto_util.readBool(ms);
                vo.is_inter = proto_util.readBool(ms);
                vo.des_priority = proto_util.readInt(ms);
                vo.des_limit = proto_util.readString(ms);
                vo.show = proto_util.readInt(ms);
                vo.shishen_order = proto_util.readInt(ms);
                // Stored only after shishen_order, the last of the record's many fields, is read.
                value.Add(vo.unikey, vo);
            }

            // Name for SysDailyGoalVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDailyGoalVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record reads a signed list for icon, then several strings and ints.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDailyGoalVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                // icon uses readLoopInt here, not readInt, so it is a list in this table.
                vo.icon = DataRead_Ex.readLoopInt(ms);
                vo.desc = proto_util.readString(ms);
                vo.item_reward = proto_util.readString(ms);
                vo.need_times = proto_util.readInt(ms);
                vo.need_lvl = proto_util.readInt(ms);
                // start_time and end_time are strings, read in that order.
                vo.start_time = proto_util.readString(ms);
                vo.end_time = proto_util.readString(ms);
                vo.res_id = proto_util.readInt(ms);
                vo.direction = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDailyTaskVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDailyTaskVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Six fields per record, including one narrow read and one bool.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDailyTaskVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                // loop_type uses readUByte between the string name and the unsigned number.
                vo.loop_type = proto_util.readUByte(ms);
                vo.number = proto_util.readUInt(ms);
                vo.desc = proto_util.readString(ms);
                // finish is a bool and closes the record.
                vo.finish = proto_util.readBool(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDigger.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDiggerVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three scalars and one list per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDigger();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                // show is the only list, read last.
                vo.show = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDungeonMon.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDungeonMonVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, a signed map_id and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDungeonMon();
                vo.unikey = proto_util.readUInt(ms);
                vo.map_id = proto_util.readInt(ms);
                // list is stored as a string, not parsed here; any structure inside it is left to
                // whoever reads the record later.
                vo.list = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDungeonRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDungeonRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records carry several ints, strings and three readLoopUInt3 lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDungeonRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.map_id = proto_util.readInt(ms);
                vo.role_exp = proto_util.readInt(ms);
                vo.trump_exp = proto_util.readInt(ms);
                vo.gold_reward = proto_util.readInt(ms);
                vo.first_goods = proto_util.readString(ms);
                vo.first_soul = proto_util.readInt(ms);
                vo.is_draw = proto_util.readInt(ms);
                // goods_reward1 to goods_reward3 are three consecutive readLoopUInt3 calls; each
                // starts where the one before it ended.
                vo.goods_reward1 = DataRead_Ex.readLoopUInt3(ms);
                vo.goods_reward2 = DataRead_Ex.readLoopUInt3(ms);
                vo.goods_reward3 = DataRead_Ex.readLoopUInt3(ms);
                // show, mon_info and ext_goods are three strings read after the lists.
                vo.show = proto_util.readString(ms);
                vo.mon_info = proto_util.readString(ms);
                vo.ext_goods = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysDungeonTreeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysDungeonTreeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record reads three ints, six strings, then two more ints.
            for (int i = 0; i < count; ++i) {
                var vo = new SysDungeonTreeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                // parentId is just another signed field to this reader; no link between records is
                // checked or built here.
                vo.parentId = proto_util.readInt(ms);
                vo.list = proto_util.readString(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readString(ms);
                vo.anim = proto_util.readString(ms);
                vo.remark = proto_util.readString(ms);
                vo.allstars = proto_util.readString(ms);
                vo.get_title = proto_util.readInt(ms);
                vo.is_main = proto_util.readInt(ms);
                // The tree is not assembled here: records go into a flat dictionary by unikey and
                // any parent-child wiring is left to later code.
                value.Add(vo.unikey, vo);
            }

            // Name for SysEquipPolishTargetVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysEquipPolishTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysEquipPolishTargetVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // att is a readLoopUInt list after the signed id.
                vo.att = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysEquipStrTargetVo; its record layout matches the previous section field
            // for field, yet it is still read by position, not by name.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysEquipStrTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Same three-field shape: unikey, signed id, unsigned list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysEquipStrTargetVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // Stored under unikey in this section's own inner dictionary, separate from the
                // polish table's map.
                vo.att = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysEquipTrans.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysEquipTransVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three numeric fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysEquipTrans();
                vo.unikey = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                // silver is signed while exp just before it is unsigned.
                vo.silver = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysEquipTransTarget.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysEquipTransTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record, the last a list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysEquipTransTarget();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // att uses readLoopUInt2 here, unlike the readLoopUInt att fields of the two
                // target tables above.
                vo.att = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysEquipVo, one of the largest records in the chain.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysEquipVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads scalars, bools, strings and several list helpers; with count 0 none
            // of this runs and the section is just an empty dictionary.
            for (int i = 0; i < count; ++i) {
                var vo = new SysEquipVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readInt(ms);
                vo.right_icon = proto_util.readInt(ms);
                vo.down_icon = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.subtype = proto_util.readInt(ms);
                vo.shield_ratio = proto_util.readInt(ms);
                // can_sell, sell_prompt, can_drop and destruct_prompt are bools with price between
                // them; each sits at a fixed spot.
                vo.can_sell = proto_util.readBool(ms);
                vo.sell_prompt = proto_util.readBool(ms);
                vo.price = proto_util.readInt(ms);
                vo.can_drop = proto_util.readBool(ms);
                vo.destruct_prompt = proto_util.readBool(ms);
                vo.use_tips = proto_util.readString(ms);
                vo.max_stack = proto_util.readInt(ms);
                vo.job = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.pos = proto_util.readInt(ms);
                // gem_type is a signed list in the middle of many scalars.
                vo.gem_type = DataRead_Ex.readLoopInt(ms);
                vo.grade = proto_util.readInt(ms);
                vo.refine_att = proto_util.readString(ms);
                vo.appraise = proto_util.readString(ms);
                vo.equip_skill = proto_util.readInt(ms);
                vo.max_stren = proto_util.readInt(ms);
                vo.stren_type = DataRead_Ex.readLoopUInt(ms);
                vo.hp = proto_util.readUInt(ms);
                vo.att_p_min = proto_util.readUInt(ms);
                vo.att_p_max = proto_util.readUInt(ms);
                vo.att_m_min = proto_util.readUInt(ms);
                vo.att_m_max = proto_util.readUInt(ms);
                vo.def_p = proto_util.readUInt(ms);
                vo.def_m = proto_util.readUInt(ms);
                vo.extra_attr = DataRead_Ex.readLoopUInt2(ms);
                vo.goods_price = proto_util.readInt(ms);
                vo.resource_id = proto_util.readInt(ms);
                vo.print = proto_util.readInt(ms);
                vo.skin_effect = proto_util.readString(ms);
                vo.sex = proto_util.readInt(ms);
                vo.suit_id = proto_util.readInt(ms);
                vo.ava_book = proto_util.readInt(ms);
                vo.display = proto_util.readString(ms);
                vo.can_market = proto_util.readBool(ms);
                vo.color = proto_util.readInt(ms);
                // spend uses readLoopInt2, a signed two-part helper; destroy below uses the
                // unsigned readLoopUInt2.
                vo.spend = DataRead_Ex.readLoopInt2(ms);
                vo.target = proto_util.readInt(ms);
                vo.source = proto_util.readString(ms);
                vo.sort = proto_util.readInt(ms);
                vo.destroy = DataRead_Ex.readLoopUInt2(ms);
                vo.auction_type = DataRead_Ex.readLoopInt(ms);
                vo.num = proto_util.readInt(ms);
                vo.nextid = proto_util.readInt(ms);
                vo.maxid = proto_util.readInt(ms);
                // Added only after maxid, the record's last field; Add rejects a repeated unikey
                // within equipment rows.
                value.Add(vo.unikey, vo);
            }

            // Name for SysErrorCodeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysErrorCodeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, a signed id and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysErrorCodeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // desc ends the record, so the next unikey follows it directly.
                vo.desc = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysExchangeCrystalTypeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysExchangeCrystalTypeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysExchangeCrystalTypeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                // icon is signed here while type, just before it, is unsigned.
                vo.icon = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysExchange.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysExchangeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record is unikey, id and a single list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysExchange();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // type is a readLoopUInt2 list in this table, not a scalar.
                vo.type = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysExploration.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysExploration
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix two strings, two ints, another string, then a final int.
            for (int i = 0; i < count; ++i) {
                var vo = new SysExploration();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.res_id = proto_util.readInt(ms);
                vo.star = proto_util.readInt(ms);
                // reward_show is a string between star and map_id.
                vo.reward_show = proto_util.readString(ms);
                vo.map_id = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysfameVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysfameVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned scalars, a string, another scalar and a list per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysfameVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.fame = proto_util.readUInt(ms);
                vo.title_name = proto_util.readString(ms);
                vo.res_id = proto_util.readUInt(ms);
                // att uses readLoopUInt2 and closes the record.
                vo.att = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFightAwakeBreak.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFightAwakeBreakVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three scalars, then four list fields using three different helpers.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFightAwakeBreak();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.fight_id = proto_util.readUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.lvup = DataRead_Ex.readLoopUInt2(ms);
                vo.getskill = DataRead_Ex.readLoopUInt2(ms);
                // star_att uses readLoopUInt3 after two readLoopUInt2 lists.
                vo.star_att = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFightAwakeStar.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFightAwakeStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFightAwakeStar();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.rank = proto_util.readUInt(ms);
                // exp is signed here while the ids before it are unsigned.
                vo.exp = proto_util.readInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFightAwakeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFightAwakeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix many unsigned scalars, one name string and three lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFightAwakeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.model = proto_util.readUInt(ms);
                vo.res = proto_util.readUInt(ms);
                vo.route = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                // combine is a list read between icon and speed.
                vo.combine = DataRead_Ex.readLoopUInt(ms);
                vo.speed = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                vo.model_radio2 = proto_util.readUInt(ms);
                vo.show_angle = proto_util.readUInt(ms);
                vo.condition = DataRead_Ex.readLoopUInt(ms);
                vo.condition_desc = proto_util.readString(ms);
                // price is a list and the record's last field.
                vo.price = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFightReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFightRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three signed ints then one string per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFightReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.diam_reward = proto_util.readInt(ms);
                vo.gold_reward = proto_util.readInt(ms);
                vo.arena_reward = proto_util.readInt(ms);
                // goods_reward is kept as a string, not parsed into a list here.
                vo.goods_reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFindBackVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFindBackVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned fields, a string and one more unsigned field per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFindBackVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                // guide_id closes the record.
                vo.guide_id = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFlowerTargetVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFlowerTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // A signed id, two strings and a signed int per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFlowerTargetVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // att and att_sum are strings in this table, read back to back.
                vo.att = proto_util.readString(ms);
                vo.att_sum = proto_util.readString(ms);
                vo.charm = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFunctionOpen.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFunctionOpenVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four signed-or-string fields follow unikey.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFunctionOpen();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                // hid is the last field and is signed.
                vo.hid = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysFunctionTrailerVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysFunctionTrailerVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned and signed scalars, one list and five strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysFunctionTrailerVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.condition = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                // reward is the only list, placed before the five strings.
                vo.reward = DataRead_Ex.readLoopUInt(ms);
                vo.title = proto_util.readString(ms);
                vo.explain = proto_util.readString(ms);
                vo.show_id = proto_util.readString(ms);
                vo.icon = proto_util.readString(ms);
                // path is the fifth string in a row, after title, explain, show_id and icon.
                vo.path = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGemCarve.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGemCarve
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Only two fields per record: unikey and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGemCarve();
                vo.unikey = proto_util.readUInt(ms);
                // goods is read with readLoopUInt and nothing follows it in the record.
                vo.goods = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGemTarget.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGemTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGemTarget();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.attr = proto_util.readUInt(ms);
                // Stored under unikey once lvl and attr are read.
                value.Add(vo.unikey, vo);
            }

            // Name for SysGiftVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGiftVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Two signed ints and one three-part list per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGiftVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                // goods uses readLoopUInt3 and is the last field.
                vo.goods = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGrowTaskVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGrowTaskVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, strings and one signed list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGrowTaskVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                // icon is a signed list here, read right after name.
                vo.icon = DataRead_Ex.readLoopInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.next = proto_util.readInt(ms);
                vo.condition = proto_util.readString(ms);
                vo.reward = proto_util.readString(ms);
                vo.dec = proto_util.readString(ms);
                vo.jump_ui = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuideLimitVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuideLimitVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed and unsigned ints with two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuideLimitVo();
                vo.unikey = proto_util.readUInt(ms);
                // The field is named ID in upper case in this record type, unlike the lower-case
                // id of most tables.
                vo.ID = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.taskid = proto_util.readUInt(ms);
                vo.start_npc = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.rules = proto_util.readString(ms);
                vo.log = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuideProduct.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuideProductVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields: unikey, a signed int and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuideProduct();
                vo.unikey = proto_util.readUInt(ms);
                vo.guide_type = proto_util.readInt(ms);
                // guide_to is a string and ends the record.
                vo.guide_to = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuideVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuideVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are mostly ints and strings; there are no list helpers in this table.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuideVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.guideID = proto_util.readInt(ms);
                vo.trigger_type = proto_util.readInt(ms);
                // condition is a string in this table, not a numeric or list field.
                vo.condition = proto_util.readString(ms);
                vo.guide_type = proto_util.readInt(ms);
                vo.guide_describe = proto_util.readString(ms);
                vo.talk = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildActivityRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildActivityRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildActivityRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // goods is a readLoopUInt2 list.
                vo.goods = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildAnimalVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildAnimalVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars with three list helpers.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildAnimalVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.bless = proto_util.readUInt(ms);
                // contribut and exp_add are two readLoopUInt lists in a row.
                vo.contribut = DataRead_Ex.readLoopUInt(ms);
                vo.exp_add = DataRead_Ex.readLoopUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt2(ms);
                vo.exp = proto_util.readUInt(ms);
                // attr is a readLoopUInt2 list placed between the scalars exp and mount_id.
                vo.attr = DataRead_Ex.readLoopUInt2(ms);
                vo.mount_id = proto_util.readUInt(ms);
                vo.mount_stage = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildBossRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildBossRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Just unikey and one string per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildBossRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                // gold_reward is a string here, not a number.
                vo.gold_reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildBossVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildBossVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five signed ints then a string per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildBossVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.map = proto_util.readInt(ms);
                vo.boss = proto_util.readInt(ms);
                vo.active_value = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                // show_reward is a string in this table, unlike the list-typed show_reward of
                // other boss tables.
                vo.show_reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildGoalReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildGoalRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildGoalReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // reward is a readLoopUInt list.
                vo.reward = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildLevelVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildLevelVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, two ushort reads and one uint.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildLevelVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.need_fund = proto_util.readInt(ms);
                vo.need_gold = proto_util.readInt(ms);
                // max_member and max_elite use readUShort, narrower than the readInt fields before
                // them, so the producer must write both columns in that width.
                vo.max_member = proto_util.readUShort(ms);
                vo.max_elite = proto_util.readUShort(ms);
                // consume_fund is unsigned and closes the record.
                vo.consume_fund = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildListVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildListVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, strings and one signed list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildListVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.reorder = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                // icon is a readLoopInt list between the name and goods fields.
                vo.icon = DataRead_Ex.readLoopInt(ms);
                vo.goods = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                // lvl and time are strings in this table, read one after the other.
                vo.lvl = proto_util.readString(ms);
                vo.time = proto_util.readString(ms);
                vo.direction = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildSlayElemVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildSlayElemVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars and one list per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildSlayElemVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.hurt = proto_util.readUInt(ms);
                // number is a list here, read last.
                vo.number = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildSlayRankRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildSlayRankRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record has id, name, then two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildSlayRankRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                // rank is a readLoopUInt list and goods a readLoopUInt2 list.
                vo.rank = DataRead_Ex.readLoopUInt(ms);
                vo.goods = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildSlayRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildSlayRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildSlayRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.goods = DataRead_Ex.readLoopUInt(ms);
                // hurt is read after the goods list, so any error in that helper shifts this
                // value.
                vo.hurt = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysGuildWarRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysGuildWarRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysGuildWarRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // goods is a string here rather than a list.
                vo.goods = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysHangUpVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysHangUpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysHangUpVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.map = proto_util.readUInt(ms);
                // With two rows sharing a unikey, this Add throws on the second one.
                value.Add(vo.unikey, vo);
            }

            // Name for SysImprinting.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysImprintingVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields: unikey, id, two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysImprinting();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // grow uses readLoopUInt2 and exp uses readLoopUInt, so the two lists differ in
                // layout.
                vo.grow = DataRead_Ex.readLoopUInt2(ms);
                vo.exp = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysImprintingExchange.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysImprintingExchangeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysImprintingExchange();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.material = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysImprintingOpen.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysImprintingOpenVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record, two signed.
            for (int i = 0; i < count; ++i) {
                var vo = new SysImprintingOpen();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.pos = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysIntimateTargetVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysIntimateTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix two strings, one signed int and a final string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysIntimateTargetVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.att = proto_util.readString(ms);
                vo.att_sum = proto_util.readString(ms);
                vo.intimate = proto_util.readInt(ms);
                // relationship is the last field and a string.
                vo.relationship = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysInvestmentVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysInvestmentVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, several strings and one signed two-part list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysInvestmentVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.group = proto_util.readInt(ms);
                vo.order = proto_util.readInt(ms);
                vo.need = proto_util.readString(ms);
                vo.goods = proto_util.readString(ms);
                vo.vip_limit = proto_util.readInt(ms);
                // price uses readLoopInt2, sitting between vip_limit and the four trailing
                // strings.
                vo.price = DataRead_Ex.readLoopInt2(ms);
                vo.title = proto_util.readString(ms);
                vo.remark = proto_util.readString(ms);
                vo.desc_a = proto_util.readString(ms);
                vo.desc_b = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysInviteCodeReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysInviteCodeRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix three scalars, two lists and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysInviteCodeReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                // reward is a readLoopUInt2 list and condition a readLoopUInt list, in that order.
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.condition = DataRead_Ex.readLoopUInt(ms);
                vo.desc = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysItemVo, a long record with many bools and strings.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysItemVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads many fields; a producer change to any one column breaks this section
            // and every section after it.
            for (int i = 0; i < count; ++i) {
                var vo = new SysItemVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.icon = proto_util.readInt(ms);
                vo.big_icon = proto_util.readInt(ms);
                vo.right_icon = proto_util.readInt(ms);
                vo.down_icon = proto_util.readInt(ms);
                vo.use_tips = proto_util.readString(ms);
                vo.source = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.subtype = proto_util.readInt(ms);
                vo.color = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.vip = proto_util.readInt(ms);
                vo.need_goods = proto_util.readString(ms);
                // can_use is a bool between need_goods and direction.
                vo.can_use = proto_util.readBool(ms);
                vo.direction = proto_util.readInt(ms);
                vo.type_tips = proto_util.readString(ms);
                vo.job = proto_util.readInt(ms);
                vo.max_stack = proto_util.readInt(ms);
                vo.price = proto_util.readInt(ms);
                vo.can_sell = proto_util.readBool(ms);
                vo.sell_prompt = proto_util.readBool(ms);
                vo.can_drop = proto_util.readBool(ms);
                vo.destruct_prompt = proto_util.readBool(ms);
                vo.time_type = proto_util.readInt(ms);
                vo.time = proto_util.readInt(ms);
                vo.value = proto_util.readString(ms);
                vo.attr = proto_util.readString(ms);
                vo.goods_price = proto_util.readInt(ms);
                vo.cost = proto_util.readInt(ms);
                vo.display = proto_util.readString(ms);
                vo.formula = proto_util.readString(ms);
                vo.other = proto_util.readString(ms);
                vo.show = proto_util.readString(ms);
                // min_price is unsigned while price and goods_price are signed.
                vo.min_price = proto_util.readUInt(ms);
                vo.feed_exp = proto_util.readInt(ms);
                vo.can_market = proto_util.readBool(ms);
                // auction_type is the only list in this record, read with readLoopInt.
                vo.auction_type = DataRead_Ex.readLoopInt(ms);
                vo.max_use = proto_util.readUInt(ms);
                vo.fast_use = proto_util.readBool(ms);
                vo.num = proto_util.readInt(ms);
                // Stored after num, the last field; a repeated unikey among item rows aborts the
                // load.
                value.Add(vo.unikey, vo);
            }

            // Name for SysJobDamageRatioVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysJobDamageRatioVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Only unikey and one signed ratio per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysJobDamageRatioVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.ratio = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysKillerCollectionVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysKillerCollectionVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are unikey, id, one list and one string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysKillerCollectionVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // mon_id is a list here, read before goods_name.
                vo.mon_id = DataRead_Ex.readLoopUInt(ms);
                vo.goods_name = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysKingwarFinals.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysKingwarFinals
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, a string and two signed two-part lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysKingwarFinals();
                vo.unikey = proto_util.readUInt(ms);
                vo.ranking = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                vo.title = proto_util.readInt(ms);
                // server_awards and awards are consecutive readLoopInt2 calls.
                vo.server_awards = DataRead_Ex.readLoopInt2(ms);
                vo.awards = DataRead_Ex.readLoopInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysKingwarRank.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysKingwarRank
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysKingwarRank();
                vo.unikey = proto_util.readUInt(ms);
                vo.rank = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                // rank_awards uses readLoopInt2 and closes the record.
                vo.rank_awards = DataRead_Ex.readLoopInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLevelVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLevelVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record alternates a signed int with a string five times, then ends with one
            // more int.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLevelVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.spirit = proto_util.readInt(ms);
                // spirit_award is the string paired with spirit; each such int-string pair appears
                // in a fixed order.
                vo.spirit_award = proto_util.readString(ms);
                vo.equipment = proto_util.readInt(ms);
                vo.equipment_award = proto_util.readString(ms);
                vo.medicine = proto_util.readInt(ms);
                vo.medicine_award = proto_util.readString(ms);
                vo.trump = proto_util.readInt(ms);
                vo.trump_award = proto_util.readString(ms);
                vo.equip = proto_util.readInt(ms);
                vo.equip_award = proto_util.readString(ms);
                vo.reward_title = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysListActivityVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysListActivityVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, a name and three list fields of two kinds.
            for (int i = 0; i < count; ++i) {
                var vo = new SysListActivityVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.rank = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                // reward uses readLoopUInt3 while show and activity_end use readLoopUInt.
                vo.reward = DataRead_Ex.readLoopUInt3(ms);
                vo.show = DataRead_Ex.readLoopUInt(ms);
                vo.show_type = proto_util.readInt(ms);
                vo.activity_end = DataRead_Ex.readLoopUInt(ms);
                vo.type_limit = proto_util.readInt(ms);
                vo.prompt_limit = proto_util.readInt(ms);
                vo.tabs_order = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLivenessVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLivenessVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLivenessVo();
                vo.unikey = proto_util.readUInt(ms);
                // icon uses readLoopString, a string-list helper, rather than a numeric reader.
                vo.icon = DataRead_Ex.readLoopString(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.lvl = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLoginGiftVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLoginGiftVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLoginGiftVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                // model is a list read between reward and model_type.
                vo.model = DataRead_Ex.readLoopUInt(ms);
                vo.model_type = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLove.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLoveVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars with two readLoopUInt3 lists and one readLoopUInt list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLove();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                // reward and att both use readLoopUInt3, with title and cost in between.
                vo.reward = DataRead_Ex.readLoopUInt3(ms);
                vo.title = proto_util.readUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.att = DataRead_Ex.readLoopUInt3(ms);
                vo.times = proto_util.readUInt(ms);
                vo.sweet = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLoveBox.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLoveBoxVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLoveBox();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.condition = proto_util.readUInt(ms);
                vo.diam = proto_util.readUInt(ms);
                // goods uses readLoopUInt3 and ends the record.
                vo.goods = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLoveFirstVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLoveFirstVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, id and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLoveFirstVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.desc = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLoveRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLoveRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix numbers, a string, one narrow read and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLoveRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.desc = proto_util.readString(ms);
                // type uses readUByte, narrower than the readUInt fields around it.
                vo.type = proto_util.readUByte(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.intimate = proto_util.readUInt(ms);
                vo.att = DataRead_Ex.readLoopUInt2(ms);
                vo.title = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLoveTaskVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLoveTaskVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, one signed int, a string and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLoveTaskVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.act = proto_util.readUInt(ms);
                vo.parameter = proto_util.readUInt(ms);
                // reward is signed here while act and parameter are unsigned.
                vo.reward = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                vo.add_reward = DataRead_Ex.readLoopUInt2(ms);
                vo.guild = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLove_guide.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLove_guideVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, two strings and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLove_guide();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // need and reward use readLoopUInt2, with need_des and des between them.
                vo.need = DataRead_Ex.readLoopUInt2(ms);
                vo.need_des = proto_util.readString(ms);
                vo.des = proto_util.readString(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.guide = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLuandouGoalRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLuandouGoalRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, signed id and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLuandouGoalRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysLuandouRankRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysLuandouRankRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record, two of them strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysLuandouRankRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                vo.goods_reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMaidBreak.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMaidBreakVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix three scalars with three list helpers.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMaidBreak();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.maid_id = proto_util.readUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.lvup = DataRead_Ex.readLoopUInt2(ms);
                // star_att uses readLoopUInt3 and closes the record.
                vo.star_att = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMaidStar.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMaidStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMaidStar();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.rank = proto_util.readUInt(ms);
                // exp is signed while rank before it is unsigned.
                vo.exp = proto_util.readInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMaidSystemVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMaidSystemVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, a name, one list and a signed effect.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMaidSystemVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.model = proto_util.readUInt(ms);
                vo.res = proto_util.readUInt(ms);
                vo.route = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                vo.show_angle = proto_util.readUInt(ms);
                // condition is a list; height is read right after it.
                vo.condition = DataRead_Ex.readLoopUInt(ms);
                vo.height = proto_util.readUInt(ms);
                vo.effect = proto_util.readInt(ms);
                vo.model_radio1 = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMapRandRange.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMapRandRangeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMapRandRange();
                vo.unikey = proto_util.readUInt(ms);
                vo.map = proto_util.readInt(ms);
                vo.mirror_mapid = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMapVo, a very wide record; a mismatch here shifts every section from
            // here to the end.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMapVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads many ints, strings, bools and lists in one long fixed run.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMapVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.resource = proto_util.readString(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.fight_capacity = proto_util.readInt(ms);
                vo.formula = proto_util.readString(ms);
                vo.elements_formula = proto_util.readInt(ms);
                vo.monster_ai = proto_util.readInt(ms);
                vo.bgMusic = proto_util.readString(ms);
                vo.bg_sound_effect = proto_util.readString(ms);
                vo.zoom = proto_util.readInt(ms);
                vo.npcList = proto_util.readString(ms);
                vo.trapList = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.subtype = proto_util.readInt(ms);
                vo.mirror_mapid = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                // lvl_show and pre_mapid are consecutive readLoopUInt lists.
                vo.lvl_show = DataRead_Ex.readLoopUInt(ms);
                vo.pre_mapid = DataRead_Ex.readLoopUInt(ms);
                vo.pre_taskid = proto_util.readInt(ms);
                vo.team_num_min = proto_util.readInt(ms);
                vo.group = proto_util.readInt(ms);
                // need_synchronization, skill_limited and adapt are three bools in a row.
                vo.need_synchronization = proto_util.readBool(ms);
                vo.skill_limited = proto_util.readBool(ms);
                vo.adapt = proto_util.readBool(ms);
                vo.ai = proto_util.readString(ms);
                vo.withhold_vigour = proto_util.readInt(ms);
                vo.vigour = proto_util.readInt(ms);
                vo.enter_count = proto_util.readInt(ms);
                vo.open_condition = proto_util.readString(ms);
                vo.duration = proto_util.readInt(ms);
                vo.through_con = proto_util.readInt(ms);
                vo.through_data = proto_util.readString(ms);
                vo.through_desc = proto_util.readString(ms);
                vo.is_evaluate = proto_util.readUInt(ms);
                vo.evaluation = proto_util.readString(ms);
                vo.enter_condition = proto_util.readString(ms);
                vo.icon_id = proto_util.readInt(ms);
                vo.scene_pos = proto_util.readString(ms);
                vo.can_revive = proto_util.readInt(ms);
                vo.revive_cost = DataRead_Ex.readLoopUInt(ms);
                vo.revive = proto_util.readInt(ms);
                vo.pet_revive = proto_util.readInt(ms);
                vo.embrave = proto_util.readString(ms);
                vo.trans_pos = proto_util.readString(ms);
                vo.world_trans_pos = proto_util.readString(ms);
                vo.monster_words = proto_util.readString(ms);
                vo.with_trump = proto_util.readBool(ms);
                vo.maid = proto_util.readUInt(ms);
                vo.spirit = proto_util.readUInt(ms);
                vo.shishen = proto_util.readUInt(ms);
                vo.shouhu = proto_util.readUInt(ms);
                vo.add_hp = proto_util.readString(ms);
                vo.can_ride = proto_util.readBool(ms);
                vo.talk_button = proto_util.readBool(ms);
                vo.transfer = DataRead_Ex.readLoopUInt(ms);
                vo.money = DataRead_Ex.readLoopUInt(ms);
                vo.memo = proto_util.readString(ms);
                vo.memo1 = DataRead_Ex.readLoopUInt(ms);
                vo.choice_pk = DataRead_Ex.readLoopUInt(ms);
                vo.pk_drop = DataRead_Ex.readLoopUInt(ms);
                vo.is_blood = proto_util.readUInt(ms);
                vo.is_full = proto_util.readUInt(ms);
                vo.is_display = proto_util.readUInt(ms);
                vo.min_map = proto_util.readUInt(ms);
                vo.map_scale = proto_util.readUInt(ms);
                vo.strategy = proto_util.readString(ms);
                vo.is_hit = proto_util.readInt(ms);
                vo.is_take = proto_util.readUInt(ms);
                // des uses readLoopString, a string-list helper, and is the last field.
                vo.des = DataRead_Ex.readLoopString(ms);
                // Stored only after des is read; a repeated unikey among map rows aborts the load.
                value.Add(vo.unikey, vo);
            }

            // Name for SysMarkVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMarkVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMarkVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.attr = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.value = proto_util.readString(ms);
                vo.lvl_limit = proto_util.readInt(ms);
                vo.quality = proto_util.readInt(ms);
                vo.power = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMedal.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMedalVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix a name, signed ints, one list and a trailing string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMedal();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.star = proto_util.readInt(ms);
                vo.next = proto_util.readInt(ms);
                // attr is a readLoopUInt2 list read between next and through.
                vo.attr = DataRead_Ex.readLoopUInt2(ms);
                vo.through = proto_util.readInt(ms);
                vo.icon = proto_util.readInt(ms);
                vo.color = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.mini_icon = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMedicineGrowUpVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMedicineGrowUpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // One signed int followed by five strings per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMedicineGrowUpVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.exp = proto_util.readInt(ms);
                // hurt, att_max, hp, def_p and def_m are all strings here; they are kept as read.
                vo.hurt = proto_util.readString(ms);
                vo.att_max = proto_util.readString(ms);
                vo.hp = proto_util.readString(ms);
                vo.def_p = proto_util.readString(ms);
                vo.def_m = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMedicinePurifyVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMedicinePurifyVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars with one name string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMedicinePurifyVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.exp = proto_util.readUInt(ms);
                vo.addition = proto_util.readUInt(ms);
                vo.goods = proto_util.readUInt(ms);
                vo.gold = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMedicineVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMedicineVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix a name, three signed ints and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMedicineVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readInt(ms);
                vo.silver = proto_util.readInt(ms);
                vo.need_lvl = proto_util.readInt(ms);
                // activation uses readLoopUInt2 and closes the record.
                vo.activation = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMonoRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMonoRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMonoRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.zijin = proto_util.readUInt(ms);
                vo.reward = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMonoTimeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMonoTimeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMonoTimeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.time = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMonsterAdaptRuleVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMonsterAdaptRuleVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record is unikey followed by a long run of signed ints with no strings or
            // lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMonsterAdaptRuleVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.fight_capacity = proto_util.readInt(ms);
                vo.hp = proto_util.readInt(ms);
                vo.att_p_min = proto_util.readInt(ms);
                vo.att_p_max = proto_util.readInt(ms);
                vo.att_m_min = proto_util.readInt(ms);
                vo.att_m_max = proto_util.readInt(ms);
                vo.def_p = proto_util.readInt(ms);
                vo.def_m = proto_util.readInt(ms);
                vo.hurt_p = proto_util.readInt(ms);
                vo.hurt_m = proto_util.readInt(ms);
                vo.hurt_final = proto_util.readInt(ms);
                vo.def_fire_wall = proto_util.readInt(ms);
                vo.def_thunder = proto_util.readInt(ms);
                vo.def_ice_frost = proto_util.readInt(ms);
                vo.exp = proto_util.readInt(ms);
                vo.gold = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMonsterAiVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMonsterAiVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Seven signed ints follow unikey in each record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMonsterAiVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.walk_time = proto_util.readInt(ms);
                vo.stand_time = proto_util.readInt(ms);
                vo.attack_interval = proto_util.readInt(ms);
                vo.fight_capacity_influence = proto_util.readInt(ms);
                vo.move_speed_add = proto_util.readInt(ms);
                vo.attack_speed_reduce = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMonsterVo, the widest monster record; its many reads must match the
            // producer exactly.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMonsterVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads ints, strings, bools, lists and one 64-bit value in one long fixed
            // run.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMonsterVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.res = proto_util.readInt(ms);
                vo.print = proto_util.readInt(ms);
                vo.weapon = proto_util.readInt(ms);
                vo.is_action_replace = proto_util.readInt(ms);
                vo.icon = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.element = proto_util.readInt(ms);
                vo.quality = proto_util.readInt(ms);
                vo.must_kill = proto_util.readBool(ms);
                vo.type = proto_util.readInt(ms);
                vo.attack_long = proto_util.readBool(ms);
                vo.damage_cal = proto_util.readInt(ms);
                vo.camp = proto_util.readInt(ms);
                vo.sex = proto_util.readInt(ms);
                // ai_list is a readLoopUInt2 list read just before hp.
                vo.ai_list = DataRead_Ex.readLoopUInt2(ms);
                // hp is the only field in this file read with readULong, wider than the int and
                // uint readers, so the producer must write this column in that width.
                vo.hp = proto_util.readULong(ms);
                vo.att_p_min = proto_util.readInt(ms);
                vo.att_p_max = proto_util.readInt(ms);
                vo.att_m_min = proto_util.readInt(ms);
                vo.att_m_max = proto_util.readInt(ms);
                vo.def_p = proto_util.readInt(ms);
                vo.def_m = proto_util.readInt(ms);
                vo.def_re = proto_util.readInt(ms);
                vo.hit = proto_util.readInt(ms);
                vo.dodge = proto_util.readInt(ms);
                vo.crit = proto_util.readInt(ms);
                vo.flex = proto_util.readInt(ms);
                vo.hurt_re_p = proto_util.readInt(ms);
                vo.hurt_re_m = proto_util.readInt(ms);
                vo.hurt_p = proto_util.readInt(ms);
                vo.hurt_m = proto_util.readInt(ms);
                vo.hurt_final = proto_util.readInt(ms);
                vo.def_fire_wall = proto_util.readInt(ms);
                vo.def_thunder = proto_util.readInt(ms);
                vo.def_ice_frost = proto_util.readInt(ms);
                vo.hurt_add_p = proto_util.readInt(ms);
                vo.hurt_add_m = proto_util.readInt(ms);
                vo.hurt_re_fire_wall = proto_util.readInt(ms);
                vo.hurt_re_thunder = proto_util.readInt(ms);
                vo.hurt_re_ice_frost = proto_util.readInt(ms);
                vo.stiff_opp = proto_util.readInt(ms);
                vo.stiff_time = proto_util.readInt(ms);
                // speed is a signed list between stiff_time and angry_speed.
                vo.speed = DataRead_Ex.readLoopInt(ms);
                vo.angry_speed = proto_util.readInt(ms);
                vo.angry_last = proto_util.readInt(ms);
                vo.active = proto_util.readBool(ms);
                vo.searchLength = proto_util.readInt(ms);
                vo.searchStop = proto_util.readInt(ms);
                vo.attackAccuracy = proto_util.readInt(ms);
                vo.attackMovePro = proto_util.readInt(ms);
                vo.cruise_range = proto_util.readInt(ms);
                vo.sight_range = proto_util.readInt(ms);
                vo.track_range = proto_util.readInt(ms);
                vo.ai = proto_util.readInt(ms);
                vo.skill_ids = proto_util.readString(ms);
                vo.unconvent_skill = proto_util.readInt(ms);
                vo.drop = proto_util.readString(ms);
                vo.goods_normal = proto_util.readString(ms);
                vo.goods_normal_unbind = proto_util.readString(ms);
                vo.goods_private_unbind = proto_util.readString(ms);
                vo.sound_dead = proto_util.readInt(ms);
                vo.expire = proto_util.readUInt(ms);
                vo.born_effect = proto_util.readInt(ms);
                vo.born_show = proto_util.readInt(ms);
                vo.shake_screen = proto_util.readString(ms);
                vo.born_type = proto_util.readInt(ms);
                vo.death_type = proto_util.readInt(ms);
                vo.born_show_time = proto_util.readInt(ms);
                vo.hp_count = proto_util.readInt(ms);
                vo.hurt_resist = proto_util.readInt(ms);
                vo.idle_speak = proto_util.readString(ms);
                vo.fight_speak = proto_util.readString(ms);
                vo.death_speak = proto_util.readString(ms);
                vo.hurt_down_resist = proto_util.readInt(ms);
                vo.Floating_Resist = proto_util.readInt(ms);
                vo.move_ratio = proto_util.readInt(ms);
                vo.buff_resist = proto_util.readString(ms);
                vo.shield_def = proto_util.readInt(ms);
                vo.blood_effect = proto_util.readBool(ms);
                vo.boom = proto_util.readString(ms);
                vo.model_radio = proto_util.readInt(ms);
                vo.towards = proto_util.readUInt(ms);
                vo.fixed_injury = proto_util.readUInt(ms);
                vo.recover_after_battle = proto_util.readUInt(ms);
                // Stored after recover_after_battle; a repeated unikey among monster rows aborts
                // the load.
                value.Add(vo.unikey, vo);
            }

            // Name for SysMount.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMountVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix many list fields with narrow byte reads and bools.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMount();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // model, mount_res and head_pic are three consecutive readLoopUInt lists.
                vo.model = DataRead_Ex.readLoopUInt(ms);
                vo.mount_res = DataRead_Ex.readLoopUInt(ms);
                vo.head_pic = DataRead_Ex.readLoopUInt(ms);
                vo.model_ratio = DataRead_Ex.readLoopInt(ms);
                vo.model_ratio2 = DataRead_Ex.readLoopInt(ms);
                vo.model_angle = proto_util.readInt(ms);
                // type uses readUByte; compound_soul and resolve_soul below are also narrow byte
                // reads.
                vo.type = proto_util.readUByte(ms);
                vo.name = proto_util.readString(ms);
                vo.soul_id = proto_util.readUInt(ms);
                vo.compound_soul = proto_util.readUByte(ms);
                vo.resolve_soul = proto_util.readUByte(ms);
                vo.att = DataRead_Ex.readLoopUInt2(ms);
                vo.speed = DataRead_Ex.readLoopInt(ms);
                vo.bone_path = proto_util.readString(ms);
                vo.bone_path1 = proto_util.readString(ms);
                vo.effect = DataRead_Ex.readLoopUInt(ms);
                // isDouble and is_wing are bools with price between them.
                vo.isDouble = proto_util.readBool(ms);
                vo.price = proto_util.readUInt(ms);
                vo.is_wing = proto_util.readBool(ms);
                vo.fixed_att = DataRead_Ex.readLoopUInt2(ms);
                vo.rebirth_cost = DataRead_Ex.readLoopUInt(ms);
                vo.rebirth_limit = DataRead_Ex.readLoopUInt2(ms);
                vo.image_size = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMountGrow.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMountGrowVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMountGrow();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.exp = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysMountStar.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysMountStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are signed ints with one signed list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysMountStar();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.pro = proto_util.readInt(ms);
                // goods is a readLoopInt list between pro and goods_lucky.
                vo.goods = DataRead_Ex.readLoopInt(ms);
                vo.goods_lucky = proto_util.readInt(ms);
                vo.grade = proto_util.readInt(ms);
                vo.plus = proto_util.readInt(ms);
                vo.plus_every = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysmysteryVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysmysteryVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysmysteryVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.map = proto_util.readUInt(ms);
                vo.num_max = proto_util.readUInt(ms);
                vo.boss_id = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysNpcVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysNpcVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, strings, bools, one byte read and one signed list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysNpcVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.npcId = proto_util.readInt(ms);
                vo.mapid = proto_util.readUInt(ms);
                vo.halfImgAtlas = proto_util.readInt(ms);
                vo.halfImgSprite = proto_util.readString(ms);
                vo.model = proto_util.readInt(ms);
                vo.print = proto_util.readInt(ms);
                vo.is_job = proto_util.readBool(ms);
                // model_url uses readUByte right after the bool is_job.
                vo.model_url = proto_util.readUByte(ms);
                vo.wing = proto_util.readInt(ms);
                vo.mount = proto_util.readInt(ms);
                vo.equip = proto_util.readInt(ms);
                // change is a readLoopInt list between equip and towards.
                vo.change = DataRead_Ex.readLoopInt(ms);
                vo.towards = proto_util.readInt(ms);
                vo.function_show = proto_util.readBool(ms);
                vo.function = proto_util.readString(ms);
                vo.enter_num = proto_util.readInt(ms);
                vo.title = proto_util.readInt(ms);
                vo.model_ratio = proto_util.readUInt(ms);
                vo.fixspeak = proto_util.readString(ms);
                vo.speak = proto_util.readUInt(ms);
                vo.function_name = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysOffHookVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysOffHookVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three scalars then two lists per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysOffHookVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                // prize uses readLoopUInt3 and display readLoopUInt2.
                vo.prize = DataRead_Ex.readLoopUInt3(ms);
                vo.display = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPay.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPayVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are a type, a name and ten signed ints.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPay();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.money = proto_util.readInt(ms);
                vo.diamond = proto_util.readInt(ms);
                vo.icon = proto_util.readInt(ms);
                vo.hot = proto_util.readInt(ms);
                vo.diam_type = proto_util.readInt(ms);
                vo.doublebonus = proto_util.readInt(ms);
                vo.doublebonus_1 = proto_util.readInt(ms);
                vo.bonus = proto_util.readInt(ms);
                vo.pay_mode = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPetEquipTargetVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPetEquipTargetVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, id and a readLoopUInt list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPetEquipTargetVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.att = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPolishControlVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPolishControlVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record, the last a readLoopUInt2 list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPolishControlVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.goods = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPolishVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPolishVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Six unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPolishVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.attr = proto_util.readUInt(ms);
                vo.star = proto_util.readUInt(ms);
                vo.color = proto_util.readUInt(ms);
                vo.value = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPower.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPower
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints with two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPower();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.big_icon = proto_util.readInt(ms);
                vo.down_icon = proto_util.readInt(ms);
                vo.icon = proto_util.readInt(ms);
                vo.quality = proto_util.readInt(ms);
                vo.color = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.attr = proto_util.readString(ms);
                vo.self_exp = proto_util.readInt(ms);
                vo.exp_ratio = proto_util.readInt(ms);
                vo.suit = proto_util.readInt(ms);
                vo.formula = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPowerOrderVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPowerOrderVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // A signed id followed by three strings per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPowerOrderVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.order = proto_util.readString(ms);
                vo.reward = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPowerStarVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPowerStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and five strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPowerStarVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.rate = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.info = proto_util.readString(ms);
                vo.res = proto_util.readInt(ms);
                vo.cost = proto_util.readString(ms);
                vo.reward = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPowerSuit.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPowerSuit
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix a signed id, three strings and a signed int.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPowerSuit();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.group = proto_util.readString(ms);
                vo.effect = proto_util.readString(ms);
                vo.fight_point = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPriceVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPriceVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPriceVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.money = proto_util.readInt(ms);
                // diam and gold are consecutive readLoopUInt lists after the signed money.
                vo.diam = DataRead_Ex.readLoopUInt(ms);
                vo.gold = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysPurify.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysPurifyVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed scalars with several list helpers.
            for (int i = 0; i < count; ++i) {
                var vo = new SysPurify();
                vo.unikey = proto_util.readUInt(ms);
                vo.star = proto_util.readInt(ms);
                vo.chance = proto_util.readInt(ms);
                // goods_re uses readLoopUInt2 and goods_hold readLoopUInt, back to back.
                vo.goods_re = DataRead_Ex.readLoopUInt2(ms);
                vo.goods_hold = DataRead_Ex.readLoopUInt(ms);
                vo.goods_lucky = proto_util.readUInt(ms);
                vo.target = DataRead_Ex.readLoopUInt2(ms);
                vo.effect = DataRead_Ex.readLoopUInt(ms);
                vo.gold = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.goods_tu = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysQuizVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysQuizVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // A signed id, three strings and a signed int per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysQuizVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.question = proto_util.readString(ms);
                vo.answer_1 = proto_util.readString(ms);
                vo.answer_2 = proto_util.readString(ms);
                vo.bingo = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysReadyLoadVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysReadyLoadVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints with two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysReadyLoadVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.maintype = proto_util.readInt(ms);
                vo.subtype = proto_util.readInt(ms);
                vo.mainid = proto_util.readString(ms);
                vo.subid = proto_util.readString(ms);
                vo.priority = proto_util.readInt(ms);
                vo.job = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRechargeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRechargeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, a name and three lists of two kinds.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRechargeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = DataRead_Ex.readLoopUInt(ms);
                vo.condition = proto_util.readUInt(ms);
                // reward uses readLoopUInt3 between condition and model_type.
                vo.reward = DataRead_Ex.readLoopUInt3(ms);
                vo.model_type = proto_util.readUInt(ms);
                vo.model = DataRead_Ex.readLoopUInt(ms);
                vo.zhanli = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRedCostVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRedCostVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRedCostVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.attr = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                vo.item = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRefineryAttVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRefineryAttVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, signed id and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRefineryAttVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.refinery = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRelicBreak.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRelicBreakVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars with four list fields.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRelicBreak();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                // relic_id is a list here, not a scalar, and is read right after type.
                vo.relic_id = DataRead_Ex.readLoopUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.lvup = DataRead_Ex.readLoopUInt2(ms);
                vo.star_att = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRelicModel.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRelicModelVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are four unsigned scalars and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRelicModel();
                vo.unikey = proto_util.readUInt(ms);
                vo.model = proto_util.readUInt(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.ui_model = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                // show_position and show_angle are consecutive readLoopUInt lists.
                vo.show_position = DataRead_Ex.readLoopUInt(ms);
                vo.show_angle = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRelicStar.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRelicStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRelicStar();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.rank = proto_util.readUInt(ms);
                vo.exp = proto_util.readInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRelicVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRelicVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, two strings and three lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRelicVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.job = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.combine = DataRead_Ex.readLoopUInt(ms);
                vo.condition = DataRead_Ex.readLoopUInt(ms);
                vo.condition_desc = proto_util.readString(ms);
                vo.price = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysResourceDomainLvlVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysResourceDomainLvlVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Only unikey and exp per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysResourceDomainLvlVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysResourceDomainRefreshVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysResourceDomainRefreshVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysResourceDomainRefreshVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.add = proto_util.readUInt(ms);
                vo.cost_time = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysResourceDomainVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysResourceDomainVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix narrow byte reads, two lists, a scalar and a name.
            for (int i = 0; i < count; ++i) {
                var vo = new SysResourceDomainVo();
                vo.unikey = proto_util.readUInt(ms);
                // id and type both use readUByte here, narrower than unikey's readUInt.
                vo.id = proto_util.readUByte(ms);
                vo.type = proto_util.readUByte(ms);
                vo.goods_reward = DataRead_Ex.readLoopUInt2(ms);
                vo.build_exp = DataRead_Ex.readLoopUInt(ms);
                vo.start_lvl = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRoadsReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRoadsRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRoadsReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.num = proto_util.readInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRoleBaseInfoVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRoleBaseInfoVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints and three strings, with upper-case field names.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRoleBaseInfoVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.JobId = proto_util.readInt(ms);
                vo.Name = proto_util.readString(ms);
                vo.Model = proto_util.readString(ms);
                vo.print = proto_util.readInt(ms);
                vo.SkillList = proto_util.readString(ms);
                vo.weapon = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRoleRebirthVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRoleRebirthVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five unsigned scalars then one list per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRoleRebirthVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.gold = proto_util.readUInt(ms);
                vo.level = proto_util.readUInt(ms);
                vo.lilian = proto_util.readUInt(ms);
                vo.attr = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysRumor.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysRumorVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Two signed ints and two strings per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysRumor();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.title = proto_util.readString(ms);
                vo.format = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSafe.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSafeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSafe();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // pos uses readLoopUInt3 and is the record's only list.
                vo.pos = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSevenDayRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSevenDayRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are a type and two lists of different kinds.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSevenDayRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.icon = DataRead_Ex.readLoopUInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSevenDayVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSevenDayVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, two strings and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSevenDayVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.type = proto_util.readUInt(ms);
                vo.subtype = proto_util.readUInt(ms);
                vo.level = proto_util.readUInt(ms);
                vo.tran = proto_util.readUInt(ms);
                vo.condition = proto_util.readUInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.dec = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for Syssevenday_invest.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //Syssevenday_investVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Two signed ints and two readLoopUInt2 lists per record.
            for (int i = 0; i < count; ++i) {
                var vo = new Syssevenday_invest();
                vo.unikey = proto_util.readUInt(ms);
                vo.day = proto_util.readInt(ms);
                vo.price = proto_util.readInt(ms);
                vo.item1 = DataRead_Ex.readLoopUInt2(ms);
                vo.item2 = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysShiShenVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysShiShenVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, a name and two readLoopUInt2 lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysShiShenVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                vo.display = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.active = proto_util.readUInt(ms);
                vo.diam = proto_util.readUInt(ms);
                vo.getexp = DataRead_Ex.readLoopUInt2(ms);
                vo.attr = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSignVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSignVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three signed ints then a string per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSignVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.day = proto_util.readInt(ms);
                vo.time = proto_util.readInt(ms);
                vo.vip = proto_util.readInt(ms);
                vo.goods = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSkillActionVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSkillActionVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix bools, ints, a string and several list helpers of different kinds.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSkillActionVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                // penetrate and immune_control are two bools right after the signed id.
                vo.penetrate = proto_util.readBool(ms);
                vo.immune_control = proto_util.readBool(ms);
                vo.name = proto_util.readString(ms);
                vo.action_id = proto_util.readInt(ms);
                vo.movement = DataRead_Ex.readLoopInt(ms);
                vo.use_eff = DataRead_Ex.readLoopUInt(ms);
                vo.use_eff_can_switch = proto_util.readBool(ms);
                vo.use_eff_need_follow = proto_util.readBool(ms);
                vo.environ_eff = proto_util.readInt(ms);
                vo.warn_eff = DataRead_Ex.readLoopInt(ms);
                // process_eff and call_monster are consecutive readLoopInt2 lists.
                vo.process_eff = DataRead_Ex.readLoopInt2(ms);
                vo.call_monster = DataRead_Ex.readLoopInt2(ms);
                vo.tar_eff = DataRead_Ex.readLoopUInt(ms);
                vo.buff_eff = proto_util.readInt(ms);
                vo.bullet_x = proto_util.readInt(ms);
                vo.bullet_y = proto_util.readInt(ms);
                vo.impact_style = proto_util.readInt(ms);
                vo.is_att = proto_util.readBool(ms);
                vo.shake = proto_util.readString(ms);
                vo.bullet_speed = proto_util.readInt(ms);
                vo.IsBullet = proto_util.readBool(ms);
                vo.BulletType = proto_util.readInt(ms);
                vo.check_delay = proto_util.readInt(ms);
                vo.check_time = proto_util.readInt(ms);
                vo.CheckInterval = proto_util.readInt(ms);
                vo.bullet_centre = proto_util.readInt(ms);
                vo.BulletWidth = proto_util.readInt(ms);
                vo.BulletHeight = proto_util.readInt(ms);
                vo.bullet_last = proto_util.readInt(ms);
                vo.BulletTravelDistance = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSkillBaseVo, a wide record.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSkillBaseVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads many ints and bools plus several lists; the order of all of them is
            // fixed by the producer.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSkillBaseVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.icon = proto_util.readInt(ms);
                vo.position = proto_util.readInt(ms);
                vo.skill_group = proto_util.readUInt(ms);
                vo.change_towards = proto_util.readInt(ms);
                vo.can_follow = proto_util.readBool(ms);
                vo.can_move = proto_util.readBool(ms);
                vo.continue_use_times = proto_util.readUInt(ms);
                vo.color = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.job = proto_util.readInt(ms);
                vo.active = proto_util.readBool(ms);
                vo.reset_skillid = proto_util.readInt(ms);
                vo.pre = proto_util.readInt(ms);
                vo.next = proto_util.readInt(ms);
                vo.evolve = proto_util.readInt(ms);
                vo.evo_relation = proto_util.readString(ms);
                vo.point = proto_util.readInt(ms);
                vo.beiley = proto_util.readInt(ms);
                vo.skill_lvl = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.subtype = proto_util.readInt(ms);
                // special_data uses readLoopUShort, the only ushort list helper in this file.
                vo.special_data = DataRead_Ex.readLoopUShort(ms);
                vo.damage_times = proto_util.readInt(ms);
                vo.target_type = proto_util.readInt(ms);
                vo.harm_ratio = proto_util.readInt(ms);
                vo.target_dir = proto_util.readInt(ms);
                vo.cover_width = proto_util.readInt(ms);
                vo.cover_height = proto_util.readInt(ms);
                vo.Floating_Value = proto_util.readInt(ms);
                vo.stiff_pro = proto_util.readInt(ms);
                vo.destroy_shield = proto_util.readInt(ms);
                vo.back_dis = proto_util.readInt(ms);
                vo.mon_spacing = proto_util.readInt(ms);
                vo.target_num = proto_util.readInt(ms);
                vo.need_type = proto_util.readInt(ms);
                vo.need_value = proto_util.readInt(ms);
                vo.att_type = proto_util.readInt(ms);
                vo.key = proto_util.readInt(ms);
                vo.value = proto_util.readInt(ms);
                vo.data_per = proto_util.readInt(ms);
                vo.blood_per = proto_util.readInt(ms);
                vo.data_fixed = proto_util.readInt(ms);
                vo.extra_fight_point = DataRead_Ex.readLoopUInt(ms);
                vo.cd_public = proto_util.readInt(ms);
                vo.cd = proto_util.readInt(ms);
                vo.pet_reduce_cd = proto_util.readInt(ms);
                vo.need_slow_speed = proto_util.readBool(ms);
                vo.warn_time = proto_util.readInt(ms);
                vo.can_break = proto_util.readBool(ms);
                vo.warn_prolong_time = proto_util.readInt(ms);
                vo.warn_eff = proto_util.readInt(ms);
                vo.release_delay = proto_util.readInt(ms);
                vo.spcID = proto_util.readInt(ms);
                vo.spcArg = DataRead_Ex.readLoopInt(ms);
                vo.buff_condition = proto_util.readInt(ms);
                vo.buff_target = proto_util.readInt(ms);
                vo.buff_id = DataRead_Ex.readLoopInt(ms);
                // sound_id uses readLoopUInt2 and sound_hit readLoopUInt, back to back.
                vo.sound_id = DataRead_Ex.readLoopUInt2(ms);
                vo.sound_hit = DataRead_Ex.readLoopUInt(ms);
                vo.hit_type = proto_util.readInt(ms);
                vo.shake = proto_util.readUInt(ms);
                vo.need_keep = proto_util.readBool(ms);
                vo.scale = proto_util.readInt(ms);
                vo.shield_ratio = proto_util.readInt(ms);
                vo.is_normal_attack = proto_util.readBool(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSkillRefineVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSkillRefineVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix several integer widths, two strings and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSkillRefineVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                // skill_group and lvl use readUShort, not readUInt.
                vo.skill_group = proto_util.readUShort(ms);
                vo.lvl = proto_util.readUShort(ms);
                // job uses readUByte, and type below is also a byte read.
                vo.job = proto_util.readUByte(ms);
                vo.next = proto_util.readUInt(ms);
                vo.refine_point = proto_util.readUInt(ms);
                vo.skill_lvl = proto_util.readUShort(ms);
                vo.type = proto_util.readUByte(ms);
                vo.data_per = proto_util.readUInt(ms);
                vo.data_fixed = proto_util.readUInt(ms);
                vo.att = DataRead_Ex.readLoopUInt(ms);
                vo.extra_fight_point = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSlayReward.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSlayRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record, the last a readLoopUInt list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSlayReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.goods = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSoul.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSoulVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, a name and one readLoopUInt3 list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSoul();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.type = proto_util.readUInt(ms);
                vo.effect = proto_util.readUInt(ms);
                vo.color = proto_util.readUInt(ms);
                // grow is the only list and sits before swallow_exp.
                vo.grow = DataRead_Ex.readLoopUInt3(ms);
                vo.swallow_exp = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSoulColor.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSoulColorVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSoulColor();
                vo.unikey = proto_util.readUInt(ms);
                vo.color = proto_util.readUInt(ms);
                vo.cost = proto_util.readUInt(ms);
                vo.icon = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSoulExchange.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSoulExchangeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSoulExchange();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.material = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSoulExp.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSoulExpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSoulExp();
                vo.unikey = proto_util.readUInt(ms);
                vo.color = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSpecialTaskVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSpecialTaskVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix strings, unsigned scalars and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSpecialTaskVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.text = proto_util.readString(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.action = proto_util.readString(ms);
                vo.effect = proto_util.readUInt(ms);
                vo.target = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSpiritBreak.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSpiritBreakVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three scalars and three list fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSpiritBreak();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.spirit_id = proto_util.readUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.lvup = DataRead_Ex.readLoopUInt2(ms);
                vo.star_att = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSpiritStar.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSpiritStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record, exp signed.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSpiritStar();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.rank = proto_util.readUInt(ms);
                vo.exp = proto_util.readInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSpiritSystemVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSpiritSystemVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Same leading layout as the maid system records, plus two extra signed ints at the
            // end; a shared shape does not let either be read with the other's code.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSpiritSystemVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.model = proto_util.readUInt(ms);
                vo.res = proto_util.readUInt(ms);
                vo.route = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                vo.show_angle = proto_util.readUInt(ms);
                vo.condition = DataRead_Ex.readLoopUInt(ms);
                vo.height = proto_util.readUInt(ms);
                vo.effect = proto_util.readInt(ms);
                vo.model_radio1 = proto_util.readUInt(ms);
                vo.height1 = proto_util.readInt(ms);
                vo.show_angle1 = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSpiritVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSpiritVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and four strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSpiritVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.level_name = proto_util.readString(ms);
                vo.step = proto_util.readInt(ms);
                vo.step_name = proto_util.readString(ms);
                vo.att_name = proto_util.readInt(ms);
                vo.next = proto_util.readInt(ms);
                vo.spirit_point = proto_util.readInt(ms);
                vo.need_item = proto_util.readString(ms);
                vo.lvl_need = proto_util.readInt(ms);
                vo.attr = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysStarDavidsVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysStarDavidsVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysStarDavidsVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.attr = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysStarLvlVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysStarLvlVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysStarLvlVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.lvl = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysStarWarVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysStarWarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix a byte id, a name, ints and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysStarWarVo();
                vo.unikey = proto_util.readUInt(ms);
                // id uses readUByte here, unlike the readUInt ids of most tables.
                vo.id = proto_util.readUByte(ms);
                vo.name = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.target = proto_util.readUInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysStoresVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysStoresVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each record reads four fields, then twelve lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysStoresVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.cell_number = proto_util.readInt(ms);
                vo.talk = proto_util.readString(ms);
                // cell_1 through cell_12 are twelve consecutive readLoopUInt3 calls; each must
                // consume exactly its own bytes or every later cell is misread.
                vo.cell_1 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_2 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_3 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_4 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_5 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_6 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_7 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_8 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_9 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_10 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_11 = DataRead_Ex.readLoopUInt3(ms);
                vo.cell_12 = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysStrenthVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysStrenthVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, two strings and three signed lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysStrenthVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.strenlvl = proto_util.readInt(ms);
                vo.silver = proto_util.readString(ms);
                vo.solid = proto_util.readString(ms);
                vo.use_id = proto_util.readInt(ms);
                vo.increment = DataRead_Ex.readLoopInt(ms);
                vo.success = proto_util.readInt(ms);
                vo.att = DataRead_Ex.readLoopInt2(ms);
                vo.goods_tu = DataRead_Ex.readLoopInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysStrongerVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysStrongerVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, two strings and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysStrongerVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.lvl = DataRead_Ex.readLoopUInt2(ms);
                vo.icon = proto_util.readString(ms);
                vo.number = proto_util.readInt(ms);
                vo.star = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSubcontractVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSubcontractVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars and two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSubcontractVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.url = proto_util.readString(ms);
                vo.re_url = proto_util.readString(ms);
                vo.priority = proto_util.readUInt(ms);
                vo.is_tan = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSummonBossVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSummonBossVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record, the last a readLoopInt2 list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSummonBossVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.display = DataRead_Ex.readLoopInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysSystem_gift.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysSystemGiftVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysSystem_gift();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.desc = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTask, a wide record made mostly of strings.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTaskVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads many strings and ints plus two bools; every one must be present in
            // the data even if empty.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTask();
                vo.unikey = proto_util.readUInt(ms);
                vo.taskId = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.npcStart = proto_util.readUInt(ms);
                vo.npcMid = proto_util.readString(ms);
                vo.npcEnd = proto_util.readUInt(ms);
                vo.order = proto_util.readInt(ms);
                vo.change = proto_util.readString(ms);
                vo.trace_accept = proto_util.readString(ms);
                vo.accept_text = proto_util.readString(ms);
                vo.trace_uncom = proto_util.readString(ms);
                vo.uncom_text = proto_util.readString(ms);
                vo.trace_com = proto_util.readString(ms);
                vo.com_text = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.subType = proto_util.readInt(ms);
                vo.ins_req = proto_util.readString(ms);
                // processShow is a bool among many string fields.
                vo.processShow = proto_util.readBool(ms);
                vo.talk_accept_1 = proto_util.readString(ms);
                vo.talk_accept_2 = proto_util.readString(ms);
                vo.talk_accept_3 = proto_util.readString(ms);
                vo.talk_com_1 = proto_util.readString(ms);
                vo.talk_com_2 = proto_util.readString(ms);
                vo.talk_com_3 = proto_util.readString(ms);
                vo.talk_mid = proto_util.readString(ms);
                vo.pre_task = proto_util.readUInt(ms);
                vo.next_task = proto_util.readUInt(ms);
                vo.give_goods = proto_util.readUInt(ms);
                vo.talk_uncom = proto_util.readString(ms);
                vo.level = proto_util.readString(ms);
                vo.accept_icon = proto_util.readInt(ms);
                vo.uncom_icon = proto_util.readInt(ms);
                vo.com_icon = proto_util.readInt(ms);
                vo.times = proto_util.readInt(ms);
                vo.kill_monster = proto_util.readString(ms);
                vo.talk = proto_util.readUInt(ms);
                vo.req = proto_util.readString(ms);
                vo.exp = proto_util.readInt(ms);
                vo.gold = proto_util.readInt(ms);
                vo.diam = proto_util.readInt(ms);
                vo.spirit = proto_util.readInt(ms);
                vo.star = proto_util.readInt(ms);
                vo.ir_pro_limit = proto_util.readBool(ms);
                vo.item_reward = proto_util.readString(ms);
                vo.guild_exp = proto_util.readInt(ms);
                vo.guild_con = proto_util.readInt(ms);
                vo.guild_mon_exp = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTaskConveyVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTaskConveyVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix a name, a byte read, several scalars and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTaskConveyVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.taskId = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                // model_url uses readUByte right after the name.
                vo.model_url = proto_util.readUByte(ms);
                vo.model = proto_util.readUInt(ms);
                vo.print = proto_util.readUInt(ms);
                vo.model_ratio = proto_util.readUInt(ms);
                vo.speed = proto_util.readUInt(ms);
                vo.map = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTeamDungeonVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTeamDungeonVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and four strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTeamDungeonVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.mon = proto_util.readString(ms);
                vo.reward_show = proto_util.readString(ms);
                vo.first_reward = proto_util.readString(ms);
                vo.group_1 = proto_util.readInt(ms);
                vo.group = proto_util.readInt(ms);
                vo.group_name = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTeamTaskVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTeamTaskVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, a string and two readLoopUInt2 lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTeamTaskVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.map = proto_util.readUInt(ms);
                vo.describe = proto_util.readString(ms);
                vo.condition = DataRead_Ex.readLoopUInt2(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTemper.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTemperVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are signed ints plus one final list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTemper();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.cost_1 = proto_util.readInt(ms);
                vo.cost_2 = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.percent = proto_util.readInt(ms);
                vo.percent_max = proto_util.readInt(ms);
                vo.percent_pre = proto_util.readInt(ms);
                vo.probability = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysThroughVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysThroughVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and three strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysThroughVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.map_id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.show = proto_util.readInt(ms);
                vo.stage = proto_util.readInt(ms);
                vo.layer = proto_util.readInt(ms);
                vo.next = proto_util.readInt(ms);
                vo.goods = proto_util.readString(ms);
                vo.spirit_point = proto_util.readString(ms);
                vo.soul_point = proto_util.readInt(ms);
                vo.rec_ability = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTipsVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTipsVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // A signed int followed by three strings per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTipsVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.interval = proto_util.readString(ms);
                vo.content = proto_util.readString(ms);
                vo.tips = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTitleVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTitleVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and several strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTitleVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.intro = proto_util.readString(ms);
                vo.res_id = proto_util.readInt(ms);
                vo.border_color = proto_util.readString(ms);
                vo.attr_get = proto_util.readString(ms);
                vo.attr = proto_util.readString(ms);
                vo.capacity = proto_util.readInt(ms);
                vo.condition = proto_util.readString(ms);
                vo.last_time = proto_util.readInt(ms);
                vo.star = proto_util.readInt(ms);
                vo.model = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTopFightRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTopFightRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and three strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTopFightRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.id = proto_util.readInt(ms);
                vo.gold_reward = proto_util.readInt(ms);
                vo.desc = proto_util.readString(ms);
                vo.goods_reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTransPosVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTransPosVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, a name and a final bool.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTransPosVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.sub_type = proto_util.readInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.lvl_show = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.show = proto_util.readBool(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrapVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrapVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, strings and two bools.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrapVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.subType = proto_util.readInt(ms);
                vo.delay = proto_util.readInt(ms);
                vo.interval = proto_util.readInt(ms);
                vo.range = proto_util.readInt(ms);
                vo.data = proto_util.readString(ms);
                vo.res = proto_util.readInt(ms);
                vo.print = proto_util.readUInt(ms);
                vo.recycle = proto_util.readBool(ms);
                vo.show_name = proto_util.readBool(ms);
                vo.model_radio = proto_util.readUInt(ms);
                vo.collect_time = proto_util.readUInt(ms);
                vo.text = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTreasurePreview.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTreasurePreviewVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTreasurePreview();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                // type and subtype are both narrow byte reads after the unsigned id.
                vo.type = proto_util.readUByte(ms);
                vo.subtype = proto_util.readUByte(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpAssistSpaceVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpAssistSpaceVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpAssistSpaceVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.space = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpAssistVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpAssistVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Two scalars then three lists per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpAssistVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl = proto_util.readUInt(ms);
                vo.unlock = DataRead_Ex.readLoopUInt(ms);
                vo.pet_attr = DataRead_Ex.readLoopUInt2(ms);
                vo.role_attr = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpFetter.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpFetterVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are two scalars and three lists of three different kinds.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpFetter();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.fetter_trump = DataRead_Ex.readLoopUInt(ms);
                vo.evolution = DataRead_Ex.readLoopUInt2(ms);
                vo.fetter_add = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpGropUp.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpGropUpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpGropUp();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.golds = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpMarkGrowUpVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpMarkGrowUpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Six fields per record, all numeric.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpMarkGrowUpVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.quality_1 = proto_util.readInt(ms);
                vo.quality_2 = proto_util.readInt(ms);
                vo.quality_3 = proto_util.readInt(ms);
                vo.quality_4 = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpMarkVo; same field shape as the mark table read earlier, still read
            // by position.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpMarkVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpMarkVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.attr = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.value = proto_util.readString(ms);
                vo.lvl_limit = proto_util.readInt(ms);
                vo.quality = proto_util.readInt(ms);
                vo.power = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpRebirthVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpRebirthVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five unsigned scalars per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpRebirthVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.gold = proto_util.readUInt(ms);
                vo.level = proto_util.readUInt(ms);
                vo.evolution = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpSuit.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpSuit
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix strings and signed ints.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpSuit();
                vo.unikey = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readInt(ms);
                vo.intro = proto_util.readString(ms);
                vo.type = proto_util.readInt(ms);
                vo.contents = proto_util.readString(ms);
                vo.effect_skill = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysTrumpVo, a wide record with many string fields.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysTrumpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Each pass reads scalars of several widths, many strings and several lists in a fixed
            // order.
            for (int i = 0; i < count; ++i) {
                var vo = new SysTrumpVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.model = proto_util.readInt(ms);
                vo.trump_res = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.icon = proto_util.readInt(ms);
                // title uses readUByte and call_lvl below uses readUShort; both differ from the
                // readInt fields nearby.
                vo.title = proto_util.readUByte(ms);
                vo.call_lvl = proto_util.readUShort(ms);
                vo.desc = proto_util.readString(ms);
                vo.type = proto_util.readUByte(ms);
                vo.soul_id = proto_util.readInt(ms);
                vo.compound_soul = DataRead_Ex.readLoopInt(ms);
                vo.evolve = DataRead_Ex.readLoopUInt3(ms);
                vo.evolve_desc = proto_util.readString(ms);
                vo.normal_skill = proto_util.readString(ms);
                vo.speed = proto_util.readInt(ms);
                // hp through hurt_final are all read as strings in this table.
                vo.hp = proto_util.readString(ms);
                vo.att_p_min = proto_util.readString(ms);
                vo.att_p_max = proto_util.readString(ms);
                vo.att_m_min = proto_util.readString(ms);
                vo.att_m_max = proto_util.readString(ms);
                vo.def_p = proto_util.readString(ms);
                vo.def_m = proto_util.readString(ms);
                vo.hurt_p = proto_util.readString(ms);
                vo.hurt_m = proto_util.readString(ms);
                vo.ratio_fire_wall = proto_util.readString(ms);
                vo.ratio_thunder = proto_util.readString(ms);
                vo.ratio_ice_frost = proto_util.readString(ms);
                vo.hurt_fire_wall = proto_util.readString(ms);
                vo.hurt_thunder = proto_util.readString(ms);
                vo.hurt_ice_frost = proto_util.readString(ms);
                vo.def_fire_wall = proto_util.readString(ms);
                vo.def_thunder = proto_util.readString(ms);
                vo.def_ice_frost = proto_util.readString(ms);
                vo.hurt_final = proto_util.readString(ms);
                // advance_needs, advance and rebirth_attr are three consecutive readLoopUInt3
                // calls.
                vo.advance_needs = DataRead_Ex.readLoopUInt3(ms);
                vo.advance = DataRead_Ex.readLoopUInt3(ms);
                vo.rebirth_attr = DataRead_Ex.readLoopUInt3(ms);
                vo.reborn_cost = proto_util.readUInt(ms);
                vo.reborn_skill = DataRead_Ex.readLoopUInt(ms);
                vo.model_radio = proto_util.readInt(ms);
                vo.model_radio2 = proto_util.readInt(ms);
                vo.show_angle = proto_util.readInt(ms);
                vo.show_high = proto_util.readInt(ms);
                vo.image_size = proto_util.readInt(ms);
                vo.source_1 = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysUpgrade.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysUpgradeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, two strings and a signed int.
            for (int i = 0; i < count; ++i) {
                var vo = new SysUpgrade();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.star = proto_util.readString(ms);
                vo.guild = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysVipDroitVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysVipDroitVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields then a string per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysVipDroitVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.vip = proto_util.readInt(ms);
                vo.value = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysVipGiftVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysVipGiftVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are two scalars, two lists and a final scalar.
            for (int i = 0; i < count; ++i) {
                var vo = new SysVipGiftVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readUInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt(ms);
                vo.model = DataRead_Ex.readLoopUInt(ms);
                vo.model_type = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysVipInfoVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysVipInfoVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, strings and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysVipInfoVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.vip = proto_util.readInt(ms);
                vo.describe = proto_util.readString(ms);
                vo.exp = proto_util.readInt(ms);
                vo.reward = proto_util.readString(ms);
                vo.diam_bonus = proto_util.readInt(ms);
                vo.display_id = DataRead_Ex.readLoopUInt(ms);
                vo.display_des1 = proto_util.readString(ms);
                vo.display_des2 = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysVipReward; same shape as the VIP gift records, still parsed by position.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysVipRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysVipReward();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readUInt(ms);
                vo.reward = DataRead_Ex.readLoopUInt(ms);
                vo.model = DataRead_Ex.readLoopUInt(ms);
                vo.model_type = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWardrobeStr.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWardrobeStrVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are three scalars, three lists, then one scalar.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWardrobeStr();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.exp = proto_util.readUInt(ms);
                vo.goods_re1 = DataRead_Ex.readLoopUInt(ms);
                vo.goods_re2 = DataRead_Ex.readLoopUInt(ms);
                vo.goods_re3 = DataRead_Ex.readLoopUInt(ms);
                vo.gold_re = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWardrobeSuit.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWardrobeSuit
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, a name and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWardrobeSuit();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.job = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.form = DataRead_Ex.readLoopUInt(ms);
                vo.effect = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWardrobeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWardrobeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix unsigned scalars, a name, three lists and a final bool.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWardrobeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.job = proto_util.readUInt(ms);
                vo.icon = proto_util.readUInt(ms);
                vo.resource_id = proto_util.readUInt(ms);
                vo.print = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.att = DataRead_Ex.readLoopUInt(ms);
                vo.str = DataRead_Ex.readLoopUInt(ms);
                vo.renew = proto_util.readUInt(ms);
                vo.enchant = DataRead_Ex.readLoopUInt2(ms);
                vo.skin_effect = proto_util.readUInt(ms);
                // is_show_anyway is a bool and the last field of the record.
                vo.is_show_anyway = proto_util.readBool(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWeekActivityVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWeekActivityVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // After id and time, each record reads seven string-and-uint pairs, one per named day
            // field.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWeekActivityVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.time = proto_util.readUInt(ms);
                // monday is a string and monday1 a uint; every pair down to sunday follows the
                // same string-then-uint order.
                vo.monday = proto_util.readString(ms);
                vo.monday1 = proto_util.readUInt(ms);
                vo.tuesday = proto_util.readString(ms);
                vo.tuesday1 = proto_util.readUInt(ms);
                vo.wednesday = proto_util.readString(ms);
                vo.wednesday1 = proto_util.readUInt(ms);
                vo.thursday = proto_util.readString(ms);
                vo.thursday1 = proto_util.readUInt(ms);
                vo.friday = proto_util.readString(ms);
                vo.friday1 = proto_util.readUInt(ms);
                vo.saturday = proto_util.readString(ms);
                vo.saturday1 = proto_util.readUInt(ms);
                vo.sunday = proto_util.readString(ms);
                vo.sunday1 = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWildBossVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWildBossVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints, a name and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWildBossVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.map = proto_util.readInt(ms);
                vo.name = proto_util.readString(ms);
                vo.hard = proto_util.readInt(ms);
                vo.max_harm = proto_util.readInt(ms);
                vo.monster = proto_util.readInt(ms);
                vo.time = DataRead_Ex.readLoopInt(ms);
                vo.show_reward = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWingAwakeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWingAwakeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are signed ints and three readLoopInt lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWingAwakeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.pro = proto_util.readInt(ms);
                vo.goods = DataRead_Ex.readLoopInt(ms);
                vo.length = proto_util.readInt(ms);
                vo.fail_add = DataRead_Ex.readLoopInt(ms);
                vo.add = proto_util.readInt(ms);
                vo.att = DataRead_Ex.readLoopInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWingChangeVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWingChangeVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and three strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWingChangeVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.att = proto_util.readString(ms);
                vo.desc = proto_util.readString(ms);
                vo.direction = proto_util.readInt(ms);
                vo.resolve = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWingGrowVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWingGrowVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and two strings.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWingGrowVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.att_max = proto_util.readInt(ms);
                vo.def_p = proto_util.readInt(ms);
                vo.def_m = proto_util.readInt(ms);
                vo.gold = proto_util.readInt(ms);
                vo.goods = proto_util.readString(ms);
                vo.wing = proto_util.readInt(ms);
                vo.grow = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWingSendVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWingSendVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix ints, several strings and one list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWingSendVo();
                vo.unikey = proto_util.readUInt(ms);
                // type is read before id in this table, unlike most records where id comes first.
                vo.type = proto_util.readInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.order = proto_util.readUInt(ms);
                vo.lvl = proto_util.readInt(ms);
                vo.condition = proto_util.readString(ms);
                vo.icon = proto_util.readString(ms);
                vo.reward = DataRead_Ex.readLoopUInt2(ms);
                vo.title = proto_util.readString(ms);
                vo.detail_explain = proto_util.readString(ms);
                vo.receive_explain = proto_util.readString(ms);
                vo.show_id = proto_util.readString(ms);
                vo.direction = proto_util.readInt(ms);
                vo.color = proto_util.readUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWorldbossRewardVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWorldbossRewardVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Three fields per record: unikey, signed id and a string.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWorldbossRewardVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readInt(ms);
                vo.reward = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysWorship.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysWorshipVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record, the last a readLoopUInt2 list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysWorship();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.money = DataRead_Ex.readLoopUInt2(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZeroGiftVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZeroGiftVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, a name and a final list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZeroGiftVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.type = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.model_type = proto_util.readUInt(ms);
                vo.model = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZhanqiBreak.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZhanqiBreakVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are id, three lists of different kinds, with zhanqi_id itself a list.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZhanqiBreak();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.zhanqi_id = DataRead_Ex.readLoopUInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                vo.lvup = DataRead_Ex.readLoopUInt2(ms);
                vo.star_att = DataRead_Ex.readLoopUInt3(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZhanqiModel.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZhanqiModelVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records are three scalars and two lists.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZhanqiModel();
                vo.unikey = proto_util.readUInt(ms);
                vo.model = proto_util.readUInt(ms);
                vo.ui_model = proto_util.readUInt(ms);
                vo.model_radio = proto_util.readUInt(ms);
                vo.show_position = DataRead_Ex.readLoopUInt(ms);
                vo.show_angle = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZhanqiStar.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZhanqiStarVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Five fields per record, exp signed.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZhanqiStar();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.rank = proto_util.readUInt(ms);
                vo.exp = proto_util.readInt(ms);
                vo.cost = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZhanqiVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZhanqiVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix scalars, a name, two lists and a signed condition.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZhanqiVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.id = proto_util.readUInt(ms);
                vo.job = proto_util.readUInt(ms);
                vo.name = proto_util.readString(ms);
                vo.combine = DataRead_Ex.readLoopUInt(ms);
                vo.condition = proto_util.readInt(ms);
                vo.price = DataRead_Ex.readLoopUInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZifuGrowUpVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZifuGrowUpVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Six fields per record, all signed after unikey.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZifuGrowUpVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.level = proto_util.readInt(ms);
                vo.exp = proto_util.readInt(ms);
                vo.exp_reward = proto_util.readInt(ms);
                vo.gold_reward = proto_util.readInt(ms);
                vo.cost = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZifuLimitVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZifuLimitVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZifuLimitVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.num = proto_util.readInt(ms);
                vo.attack_limit = proto_util.readInt(ms);
                vo.loss_limit = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZifuRobberyVo.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZifuRobberyVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Four fields per record.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZifuRobberyVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.lvl_gap = proto_util.readInt(ms);
                vo.exp_ratio = proto_util.readInt(ms);
                vo.gold_ratio = proto_util.readInt(ms);
                value.Add(vo.unikey, vo);
            }

            // Name for SysZifuUnlockVo, the last section read.
            key = proto_util.readString(ms);
            value = new Dictionary<uint, object>();
            tlv.Add(key, value);
            //SysZifuUnlockVo
            ///////////////////////////////////////////////////////////////////////////
            count = proto_util.readUShort(ms);
            // Records mix signed ints and two strings; after the final record, nothing else is
            // read.
            for (int i = 0; i < count; ++i) {
                var vo = new SysZifuUnlockVo();
                vo.unikey = proto_util.readUInt(ms);
                vo.order = proto_util.readInt(ms);
                vo.type = proto_util.readInt(ms);
                vo.value = proto_util.readInt(ms);
                vo.reward = proto_util.readString(ms);
                vo.prompt = proto_util.readString(ms);
                value.Add(vo.unikey, vo);
            }

            // Any bytes left in the stream after the final section are not read or checked. The
            // returned map holds one inner dictionary per section, in the shape described in the
            // overview.
            return tlv;
        }
    }
}
