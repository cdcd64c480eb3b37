/*
 * Builds a fixed table of routes between numeric ids. Each key is an origin id and a destination
 * id joined by an underscore, and each value lists, in order, the ids to pass through after
 * leaving the origin, ending with the destination. The routes follow a tree centred on 10000: six
 * chains of four ids hang from it, such as 10001, 11001, 11002, 11003. There is also 41004 with
 * 41005 and 41006 below it, and 99999 beside 10000. A route between branches climbs to 10000 and
 * then goes down the other branch. Nothing is stored between calls.
 */
using System.Collections.Generic;

namespace com.game.data
{
    /// <summary>
    /// The class has no fields and only one static method, so nothing needs to be constructed or
    /// set up before GetRoadLinks is called, and no call depends on an earlier one.
    /// </summary>
    public class RoadLinkData
    {
        // 获得路网数据
        //获取两地之间的路线
        public static Dictionary<string, List<uint>> GetRoadLinks()
        {
            // Each call builds a new dictionary and new lists, so a caller that edits a returned
            // list or removes a key changes only its own copy. Dictionary.Add throws
            // ArgumentException on a repeated key, so every key below must be unique or every call
            // fails. Keys use the default string comparer, so a lookup must match exactly, for
            // example "10000_11003", with no spaces or padding. Adding a new id needs its own
            // block plus one entry for it in every other block.
            var dic = new Dictionary<string, List<uint>>();
            // Routes from 10000 begin with the first step away from it. A direct neighbour such as
            // 10001 is one step away, so its list holds only that id. The origin itself is left
            // out of the list. Because of this, the number of steps a caller walks equals the
            // list's Count, here 1.
            dic.Add("10000_10001", new List<uint>() { 10001 });
            dic.Add("10000_10002", new List<uint>() { 10002 });
            dic.Add("10000_10003", new List<uint>() { 10003 });
            dic.Add("10000_10004", new List<uint>() { 10004 });
            dic.Add("10000_10005", new List<uint>() { 10005 });
            dic.Add("10000_10006", new List<uint>() { 10006 });
            // Deeper ids are reached by walking down a chain. For 10000_11003 the list is 10001,
            // 11001, 11002, 11003: four steps, each one hop further from 10000. These three
            // entries share the prefix 10001, 11001, so reordering that chain means editing every
            // list that passes through it, including those in other blocks.
            dic.Add("10000_11001", new List<uint>() { 10001, 11001 });
            dic.Add("10000_11002", new List<uint>() { 10001, 11001, 11002 });
            dic.Add("10000_11003", new List<uint>() { 10001, 11001, 11002, 11003 });
            // Branches are not numbered in the order of their first ids. The first element shows
            // that 11004 to 11006 hang below 10004, while 11007 to 11009 hang below 10002. So the
            // branch an id belongs to cannot be worked out from its number; it has to be read from
            // the lists.
            dic.Add("10000_11004", new List<uint>() { 10004, 11004 });
            dic.Add("10000_11005", new List<uint>() { 10004, 11004, 11005 });
            dic.Add("10000_11006", new List<uint>() { 10004, 11004, 11005, 11006 });
            dic.Add("10000_11007", new List<uint>() { 10002, 11007 });
            dic.Add("10000_11008", new List<uint>() { 10002, 11007, 11008 });
            dic.Add("10000_11009", new List<uint>() { 10002, 11007, 11008, 11009 });
            // 11010 to 11012 lie below 10003, 11013 to 11015 below 10005, and 11016 to 11018 below
            // 10006. Within each group a list grows by one id per level, so from 10000 the list
            // length equals the destination's depth: 1 for 10003 and 3 for 11011.
            dic.Add("10000_11010", new List<uint>() { 10003, 11010 });
            dic.Add("10000_11011", new List<uint>() { 10003, 11010, 11011 });
            dic.Add("10000_11012", new List<uint>() { 10003, 11010, 11011, 11012 });
            dic.Add("10000_11013", new List<uint>() { 10005, 11013 });
            dic.Add("10000_11014", new List<uint>() { 10005, 11013, 11014 });
            dic.Add("10000_11015", new List<uint>() { 10005, 11013, 11014, 11015 });
            dic.Add("10000_11016", new List<uint>() { 10006, 11016 });
            dic.Add("10000_11017", new List<uint>() { 10006, 11016, 11017 });
            dic.Add("10000_11018", new List<uint>() { 10006, 11016, 11017, 11018 });
            // 41004 is a direct neighbour of 10000. 41005 and 41006 both hang from 41004 as
            // siblings, not as a chain: 10000_41006 is 41004, 41006 and does not pass through
            // 41005. So every route into either sibling includes 41004.
            dic.Add("10000_41004", new List<uint>() { 41004 });
            dic.Add("10000_41005", new List<uint>() { 41004, 41005 });
            dic.Add("10000_41006", new List<uint>() { 41004, 41006 });
            // 99999 is one step from 10000 and has nothing below it. No key in this block, or in
            // any block, ends in _42000, and no block has a key with the same id on both sides
            // such as 10000_10000.
            dic.Add("10000_99999", new List<uint>() { 99999 });

            // 10001 is one level below 10000. Every route from it that leaves its own chain first
            // climbs to 10000, so each such list is 10000 followed by the 10000 block's list for
            // the same destination. For 10001_11005 that gives 10000, then 10004, 11004, 11005.
            dic.Add("10001_10000", new List<uint>() { 10000 });
            // A sibling one level below 10000 is two steps away, going through the centre and
            // never straight across: 10001_10002 is 10000, 10002.
            dic.Add("10001_10002", new List<uint>() { 10000, 10002 });
            dic.Add("10001_10003", new List<uint>() { 10000, 10003 });
            dic.Add("10001_10004", new List<uint>() { 10000, 10004 });
            dic.Add("10001_10005", new List<uint>() { 10000, 10005 });
            dic.Add("10001_10006", new List<uint>() { 10000, 10006 });
            // Routes down 10001's own chain skip 10000. 10001_11003 is 11001, 11002, 11003, three
            // steps, one fewer than the same destination from 10000.
            dic.Add("10001_11001", new List<uint>() { 11001 });
            dic.Add("10001_11002", new List<uint>() { 11001, 11002 });
            dic.Add("10001_11003", new List<uint>() { 11001, 11002, 11003 });
            // The deepest destinations in other chains give the longest lists in this block.
            // 10001_11006 is 10000, 10004, 11004, 11005, 11006: five elements, one for the climb
            // plus four for the descent.
            dic.Add("10001_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("10001_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("10001_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("10001_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("10001_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("10001_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("10001_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("10001_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("10001_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("10001_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("10001_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("10001_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("10001_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("10001_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("10001_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            // The 41004 branch and 99999 are also reached through 10000, which gives lists such as
            // 10000, 41004, 41005 of two or three elements.
            dic.Add("10001_41004", new List<uint>() { 10000, 41004 });
            dic.Add("10001_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("10001_41006", new List<uint>() { 10000, 41004, 41006 });
            dic.Add("10001_99999", new List<uint>() { 10000, 99999 });

            // The 10002 block mirrors the 10001 block with the two swapped. 10002_10001 is 10000,
            // 10001. 10002_11003 is 10000, 10001, 11001, 11002, 11003: five steps, because the
            // origin is one level below 10000 and the destination four.
            dic.Add("10002_10000", new List<uint>() { 10000 });
            dic.Add("10002_10001", new List<uint>() { 10000, 10001 });
            dic.Add("10002_10003", new List<uint>() { 10000, 10003 });
            dic.Add("10002_10004", new List<uint>() { 10000, 10004 });
            dic.Add("10002_10005", new List<uint>() { 10000, 10005 });
            dic.Add("10002_10006", new List<uint>() { 10000, 10006 });
            dic.Add("10002_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("10002_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("10002_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("10002_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("10002_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("10002_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            // 10002's own chain, 11007 to 11009, is entered directly. 10002_11009 is 11007, 11008,
            // 11009 and does not visit 10000.
            dic.Add("10002_11007", new List<uint>() { 11007 });
            dic.Add("10002_11008", new List<uint>() { 11007, 11008 });
            dic.Add("10002_11009", new List<uint>() { 11007, 11008, 11009 });
            dic.Add("10002_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("10002_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("10002_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("10002_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("10002_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("10002_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("10002_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("10002_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("10002_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            dic.Add("10002_41004", new List<uint>() { 10000, 41004 });
            dic.Add("10002_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("10002_41006", new List<uint>() { 10000, 41004, 41006 });
            dic.Add("10002_99999", new List<uint>() { 10000, 99999 });

            // Routes from 10003 to anything outside the 11010 to 11012 chain start with 10000,
            // followed by the 10000 block's list for the same destination. For example,
            // 10003_41006 is 10000, 41004, 41006.
            dic.Add("10003_10000", new List<uint>() { 10000 });
            dic.Add("10003_10001", new List<uint>() { 10000, 10001 });
            dic.Add("10003_10002", new List<uint>() { 10000, 10002 });
            dic.Add("10003_10004", new List<uint>() { 10000, 10004 });
            dic.Add("10003_10005", new List<uint>() { 10000, 10005 });
            dic.Add("10003_10006", new List<uint>() { 10000, 10006 });
            dic.Add("10003_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("10003_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("10003_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("10003_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("10003_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("10003_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("10003_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("10003_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("10003_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            // The own-chain lists for 10003 start at 11010 and grow one id per level, ending at
            // 11012 with three elements.
            dic.Add("10003_11010", new List<uint>() { 11010 });
            dic.Add("10003_11011", new List<uint>() { 11010, 11011 });
            dic.Add("10003_11012", new List<uint>() { 11010, 11011, 11012 });
            dic.Add("10003_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("10003_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("10003_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("10003_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("10003_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("10003_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            dic.Add("10003_41004", new List<uint>() { 10000, 41004 });
            dic.Add("10003_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("10003_41006", new List<uint>() { 10000, 41004, 41006 });
            dic.Add("10003_99999", new List<uint>() { 10000, 99999 });

            // 10004 sits above 11004 to 11006. A cross-branch list has one element more than the
            // destination's depth below 10000. 10004_11009 is 10000, 10002, 11007, 11008, 11009:
            // five elements for a destination four levels down.
            dic.Add("10004_10000", new List<uint>() { 10000 });
            dic.Add("10004_10001", new List<uint>() { 10000, 10001 });
            dic.Add("10004_10002", new List<uint>() { 10000, 10002 });
            dic.Add("10004_10003", new List<uint>() { 10000, 10003 });
            dic.Add("10004_10005", new List<uint>() { 10000, 10005 });
            dic.Add("10004_10006", new List<uint>() { 10000, 10006 });
            dic.Add("10004_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("10004_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("10004_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            // Lists into 11004 to 11006 start at 11004 and skip 10000, so 10004_11006 has three
            // elements, not five.
            dic.Add("10004_11004", new List<uint>() { 11004 });
            dic.Add("10004_11005", new List<uint>() { 11004, 11005 });
            dic.Add("10004_11006", new List<uint>() { 11004, 11005, 11006 });
            dic.Add("10004_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("10004_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("10004_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("10004_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("10004_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("10004_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("10004_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("10004_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("10004_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("10004_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("10004_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("10004_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            dic.Add("10004_41004", new List<uint>() { 10000, 41004 });
            dic.Add("10004_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("10004_41006", new List<uint>() { 10000, 41004, 41006 });
            dic.Add("10004_99999", new List<uint>() { 10000, 99999 });

            // 10005 sits above 11013 to 11015. All its other routes go up to 10000 first; for
            // instance, 10005_99999 is 10000, 99999, two steps between two neighbours of 10000.
            dic.Add("10005_10000", new List<uint>() { 10000 });
            dic.Add("10005_10001", new List<uint>() { 10000, 10001 });
            dic.Add("10005_10002", new List<uint>() { 10000, 10002 });
            dic.Add("10005_10003", new List<uint>() { 10000, 10003 });
            dic.Add("10005_10004", new List<uint>() { 10000, 10004 });
            dic.Add("10005_10006", new List<uint>() { 10000, 10006 });
            dic.Add("10005_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("10005_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("10005_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("10005_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("10005_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("10005_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("10005_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("10005_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("10005_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("10005_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("10005_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("10005_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            // The own chain of 10005 is 11013, 11014, 11015, entered without going through 10000.
            dic.Add("10005_11013", new List<uint>() { 11013 });
            dic.Add("10005_11014", new List<uint>() { 11013, 11014 });
            dic.Add("10005_11015", new List<uint>() { 11013, 11014, 11015 });
            dic.Add("10005_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("10005_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("10005_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            dic.Add("10005_41004", new List<uint>() { 10000, 41004 });
            dic.Add("10005_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("10005_41006", new List<uint>() { 10000, 41004, 41006 });
            dic.Add("10005_99999", new List<uint>() { 10000, 99999 });

            // 10006 sits above 11016 to 11018 and follows the same pattern as the other ids one
            // level below 10000. 10006_11012 is 10000, 10003, 11010, 11011, 11012.
            dic.Add("10006_10000", new List<uint>() { 10000 });
            dic.Add("10006_10001", new List<uint>() { 10000, 10001 });
            dic.Add("10006_10002", new List<uint>() { 10000, 10002 });
            dic.Add("10006_10003", new List<uint>() { 10000, 10003 });
            dic.Add("10006_10004", new List<uint>() { 10000, 10004 });
            dic.Add("10006_10005", new List<uint>() { 10000, 10005 });
            dic.Add("10006_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("10006_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("10006_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("10006_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("10006_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("10006_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("10006_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("10006_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("10006_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("10006_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("10006_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("10006_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("10006_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("10006_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("10006_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            // The own chain of 10006 starts at 11016. 10006_11018 is 11016, 11017, 11018.
            dic.Add("10006_11016", new List<uint>() { 11016 });
            dic.Add("10006_11017", new List<uint>() { 11016, 11017 });
            dic.Add("10006_11018", new List<uint>() { 11016, 11017, 11018 });
            dic.Add("10006_41004", new List<uint>() { 10000, 41004 });
            dic.Add("10006_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("10006_41006", new List<uint>() { 10000, 41004, 41006 });
            dic.Add("10006_99999", new List<uint>() { 10000, 99999 });

            // 11001 is two levels down, so routes leaving its chain climb through 10001 and then
            // 10000. 11001_10000 is 10001, 10000. Every route into another branch keeps those two
            // ids at the front, as in 11001_11004: 10001, 10000, 10004, 11004.
            dic.Add("11001_10000", new List<uint>() { 10001, 10000 });
            // 10001 is the parent of 11001, so this route is one step and 10000 is not visited.
            dic.Add("11001_10001", new List<uint>() { 10001 });
            dic.Add("11001_10002", new List<uint>() { 10001, 10000, 10002 });
            dic.Add("11001_10003", new List<uint>() { 10001, 10000, 10003 });
            dic.Add("11001_10004", new List<uint>() { 10001, 10000, 10004 });
            dic.Add("11001_10005", new List<uint>() { 10001, 10000, 10005 });
            dic.Add("11001_10006", new List<uint>() { 10001, 10000, 10006 });
            // Going further down the same chain needs no climb: 11001_11003 is 11002, 11003.
            dic.Add("11001_11002", new List<uint>() { 11002 });
            dic.Add("11001_11003", new List<uint>() { 11002, 11003 });
            dic.Add("11001_11004", new List<uint>() { 10001, 10000, 10004, 11004 });
            dic.Add("11001_11005", new List<uint>() { 10001, 10000, 10004, 11004, 11005 });
            dic.Add("11001_11006", new List<uint>() { 10001, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11001_11007", new List<uint>() { 10001, 10000, 10002, 11007 });
            dic.Add("11001_11008", new List<uint>() { 10001, 10000, 10002, 11007, 11008 });
            dic.Add("11001_11009", new List<uint>() { 10001, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11001_11010", new List<uint>() { 10001, 10000, 10003, 11010 });
            dic.Add("11001_11011", new List<uint>() { 10001, 10000, 10003, 11010, 11011 });
            dic.Add("11001_11012", new List<uint>() { 10001, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11001_11013", new List<uint>() { 10001, 10000, 10005, 11013 });
            dic.Add("11001_11014", new List<uint>() { 10001, 10000, 10005, 11013, 11014 });
            dic.Add("11001_11015", new List<uint>() { 10001, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11001_11016", new List<uint>() { 10001, 10000, 10006, 11016 });
            dic.Add("11001_11017", new List<uint>() { 10001, 10000, 10006, 11016, 11017 });
            dic.Add("11001_11018", new List<uint>() { 10001, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11001_41004", new List<uint>() { 10001, 10000, 41004 });
            dic.Add("11001_41005", new List<uint>() { 10001, 10000, 41004, 41005 });
            dic.Add("11001_41006", new List<uint>() { 10001, 10000, 41004, 41006 });
            dic.Add("11001_99999", new List<uint>() { 10001, 10000, 99999 });

            // 11002 is three levels down, so routes leaving its chain begin with 11001, 10001,
            // 10000. The longest list in this block, 11002_11006, has seven elements: three
            // climbing, then 10004, 11004, 11005, 11006.
            dic.Add("11002_10000", new List<uint>() { 11001, 10001, 10000 });
            dic.Add("11002_10001", new List<uint>() { 11001, 10001 });
            dic.Add("11002_10002", new List<uint>() { 11001, 10001, 10000, 10002 });
            dic.Add("11002_10003", new List<uint>() { 11001, 10001, 10000, 10003 });
            dic.Add("11002_10004", new List<uint>() { 11001, 10001, 10000, 10004 });
            dic.Add("11002_10005", new List<uint>() { 11001, 10001, 10000, 10005 });
            dic.Add("11002_10006", new List<uint>() { 11001, 10001, 10000, 10006 });
            // Inside its own chain 11002 reaches a neighbour in one step either way: 11001 upward
            // and 11003 downward. Each of these lists holds only that id.
            dic.Add("11002_11001", new List<uint>() { 11001 });
            dic.Add("11002_11003", new List<uint>() { 11003 });
            dic.Add("11002_11004", new List<uint>() { 11001, 10001, 10000, 10004, 11004 });
            dic.Add("11002_11005", new List<uint>() { 11001, 10001, 10000, 10004, 11004, 11005 });
            dic.Add("11002_11006", new List<uint>() { 11001, 10001, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11002_11007", new List<uint>() { 11001, 10001, 10000, 10002, 11007 });
            dic.Add("11002_11008", new List<uint>() { 11001, 10001, 10000, 10002, 11007, 11008 });
            dic.Add("11002_11009", new List<uint>() { 11001, 10001, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11002_11010", new List<uint>() { 11001, 10001, 10000, 10003, 11010 });
            dic.Add("11002_11011", new List<uint>() { 11001, 10001, 10000, 10003, 11010, 11011 });
            dic.Add("11002_11012", new List<uint>() { 11001, 10001, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11002_11013", new List<uint>() { 11001, 10001, 10000, 10005, 11013 });
            dic.Add("11002_11014", new List<uint>() { 11001, 10001, 10000, 10005, 11013, 11014 });
            dic.Add("11002_11015", new List<uint>() { 11001, 10001, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11002_11016", new List<uint>() { 11001, 10001, 10000, 10006, 11016 });
            dic.Add("11002_11017", new List<uint>() { 11001, 10001, 10000, 10006, 11016, 11017 });
            dic.Add("11002_11018", new List<uint>() { 11001, 10001, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11002_41004", new List<uint>() { 11001, 10001, 10000, 41004 });
            dic.Add("11002_41005", new List<uint>() { 11001, 10001, 10000, 41004, 41005 });
            dic.Add("11002_41006", new List<uint>() { 11001, 10001, 10000, 41004, 41006 });
            dic.Add("11002_99999", new List<uint>() { 11001, 10001, 10000, 99999 });

            // 11003 is at the bottom of its chain, so every route here starts with 11002. A route
            // back is the outbound route reversed: 10000_11003 is 10001, 11001, 11002, 11003.
            // 11003_10000 drops the destination 11003, reverses the rest and appends 10000, giving
            // 11002, 11001, 10001, 10000.
            dic.Add("11003_10000", new List<uint>() { 11002, 11001, 10001, 10000 });
            dic.Add("11003_10001", new List<uint>() { 11002, 11001, 10001 });
            dic.Add("11003_10002", new List<uint>() { 11002, 11001, 10001, 10000, 10002 });
            dic.Add("11003_10003", new List<uint>() { 11002, 11001, 10001, 10000, 10003 });
            dic.Add("11003_10004", new List<uint>() { 11002, 11001, 10001, 10000, 10004 });
            dic.Add("11003_10005", new List<uint>() { 11002, 11001, 10001, 10000, 10005 });
            dic.Add("11003_10006", new List<uint>() { 11002, 11001, 10001, 10000, 10006 });
            // Upward routes inside the chain list every id in between, in order. 11003_11001 is
            // 11002, 11001.
            dic.Add("11003_11001", new List<uint>() { 11002, 11001 });
            dic.Add("11003_11002", new List<uint>() { 11002 });
            dic.Add("11003_11004", new List<uint>() { 11002, 11001, 10001, 10000, 10004, 11004 });
            dic.Add("11003_11005", new List<uint>() { 11002, 11001, 10001, 10000, 10004, 11004, 11005 });
            // Routes between the bottoms of two chains give the longest lists in the table.
            // 11003_11006 has eight elements: four to climb to 10000 and four to descend through
            // 10004 to 11006.
            dic.Add("11003_11006", new List<uint>() { 11002, 11001, 10001, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11003_11007", new List<uint>() { 11002, 11001, 10001, 10000, 10002, 11007 });
            dic.Add("11003_11008", new List<uint>() { 11002, 11001, 10001, 10000, 10002, 11007, 11008 });
            dic.Add("11003_11009", new List<uint>() { 11002, 11001, 10001, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11003_11010", new List<uint>() { 11002, 11001, 10001, 10000, 10003, 11010 });
            dic.Add("11003_11011", new List<uint>() { 11002, 11001, 10001, 10000, 10003, 11010, 11011 });
            dic.Add("11003_11012", new List<uint>() { 11002, 11001, 10001, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11003_11013", new List<uint>() { 11002, 11001, 10001, 10000, 10005, 11013 });
            dic.Add("11003_11014", new List<uint>() { 11002, 11001, 10001, 10000, 10005, 11013, 11014 });
            dic.Add("11003_11015", new List<uint>() { 11002, 11001, 10001, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11003_11016", new List<uint>() { 11002, 11001, 10001, 10000, 10006, 11016 });
            dic.Add("11003_11017", new List<uint>() { 11002, 11001, 10001, 10000, 10006, 11016, 11017 });
            dic.Add("11003_11018", new List<uint>() { 11002, 11001, 10001, 10000, 10006, 11016, 11017, 11018 });
            // A route into the 41004 branch from the bottom of a chain climbs the whole chain and
            // then descends only one or two levels. 11003_41006 is 11002, 11001, 10001, 10000,
            // 41004, 41006.
            dic.Add("11003_41004", new List<uint>() { 11002, 11001, 10001, 10000, 41004 });
            dic.Add("11003_41005", new List<uint>() { 11002, 11001, 10001, 10000, 41004, 41005 });
            dic.Add("11003_41006", new List<uint>() { 11002, 11001, 10001, 10000, 41004, 41006 });
            dic.Add("11003_99999", new List<uint>() { 11002, 11001, 10001, 10000, 99999 });

            // 11004 hangs below 10004, so its upward routes start with 10004, not 10001.
            // 11004_10004 is just 10004, and 11004_10000 is 10004, 10000.
            dic.Add("11004_10000", new List<uint>() { 10004, 10000 });
            dic.Add("11004_10001", new List<uint>() { 10004, 10000, 10001 });
            dic.Add("11004_10002", new List<uint>() { 10004, 10000, 10002 });
            dic.Add("11004_10003", new List<uint>() { 10004, 10000, 10003 });
            dic.Add("11004_10004", new List<uint>() { 10004 });
            dic.Add("11004_10005", new List<uint>() { 10004, 10000, 10005 });
            dic.Add("11004_10006", new List<uint>() { 10004, 10000, 10006 });
            dic.Add("11004_11001", new List<uint>() { 10004, 10000, 10001, 11001 });
            dic.Add("11004_11002", new List<uint>() { 10004, 10000, 10001, 11001, 11002 });
            dic.Add("11004_11003", new List<uint>() { 10004, 10000, 10001, 11001, 11002, 11003 });
            // 11005 and 11006 are below 11004 and are reached without leaving the chain, so 10000
            // does not appear in these lists.
            dic.Add("11004_11005", new List<uint>() { 11005 });
            dic.Add("11004_11006", new List<uint>() { 11005, 11006 });
            dic.Add("11004_11007", new List<uint>() { 10004, 10000, 10002, 11007 });
            dic.Add("11004_11008", new List<uint>() { 10004, 10000, 10002, 11007, 11008 });
            dic.Add("11004_11009", new List<uint>() { 10004, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11004_11010", new List<uint>() { 10004, 10000, 10003, 11010 });
            dic.Add("11004_11011", new List<uint>() { 10004, 10000, 10003, 11010, 11011 });
            dic.Add("11004_11012", new List<uint>() { 10004, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11004_11013", new List<uint>() { 10004, 10000, 10005, 11013 });
            dic.Add("11004_11014", new List<uint>() { 10004, 10000, 10005, 11013, 11014 });
            dic.Add("11004_11015", new List<uint>() { 10004, 10000, 10005, 11013, 11014, 11015 });
            // A cross-branch route from 11004 is two ids of climbing followed by the target's path
            // from 10000. 11004_11016 is 10004, 10000, 10006, 11016.
            dic.Add("11004_11016", new List<uint>() { 10004, 10000, 10006, 11016 });
            dic.Add("11004_11017", new List<uint>() { 10004, 10000, 10006, 11016, 11017 });
            dic.Add("11004_11018", new List<uint>() { 10004, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11004_41004", new List<uint>() { 10004, 10000, 41004 });
            dic.Add("11004_41005", new List<uint>() { 10004, 10000, 41004, 41005 });
            dic.Add("11004_41006", new List<uint>() { 10004, 10000, 41004, 41006 });
            dic.Add("11004_99999", new List<uint>() { 10004, 10000, 99999 });

            // 11005 leaves its chain through 11004 and 10004. 11005_10004 is 11004, 10004: two
            // steps, since only 11004 lies between them.
            dic.Add("11005_10000", new List<uint>() { 11004, 10004, 10000 });
            dic.Add("11005_10001", new List<uint>() { 11004, 10004, 10000, 10001 });
            dic.Add("11005_10002", new List<uint>() { 11004, 10004, 10000, 10002 });
            dic.Add("11005_10003", new List<uint>() { 11004, 10004, 10000, 10003 });
            dic.Add("11005_10004", new List<uint>() { 11004, 10004 });
            dic.Add("11005_10005", new List<uint>() { 11004, 10004, 10000, 10005 });
            dic.Add("11005_10006", new List<uint>() { 11004, 10004, 10000, 10006 });
            dic.Add("11005_11001", new List<uint>() { 11004, 10004, 10000, 10001, 11001 });
            dic.Add("11005_11002", new List<uint>() { 11004, 10004, 10000, 10001, 11001, 11002 });
            dic.Add("11005_11003", new List<uint>() { 11004, 10004, 10000, 10001, 11001, 11002, 11003 });
            // Both neighbours of 11005 inside the chain are single-step lists: 11004 above and
            // 11006 below.
            dic.Add("11005_11004", new List<uint>() { 11004 });
            dic.Add("11005_11006", new List<uint>() { 11006 });
            dic.Add("11005_11007", new List<uint>() { 11004, 10004, 10000, 10002, 11007 });
            dic.Add("11005_11008", new List<uint>() { 11004, 10004, 10000, 10002, 11007, 11008 });
            dic.Add("11005_11009", new List<uint>() { 11004, 10004, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11005_11010", new List<uint>() { 11004, 10004, 10000, 10003, 11010 });
            dic.Add("11005_11011", new List<uint>() { 11004, 10004, 10000, 10003, 11010, 11011 });
            dic.Add("11005_11012", new List<uint>() { 11004, 10004, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11005_11013", new List<uint>() { 11004, 10004, 10000, 10005, 11013 });
            dic.Add("11005_11014", new List<uint>() { 11004, 10004, 10000, 10005, 11013, 11014 });
            dic.Add("11005_11015", new List<uint>() { 11004, 10004, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11005_11016", new List<uint>() { 11004, 10004, 10000, 10006, 11016 });
            dic.Add("11005_11017", new List<uint>() { 11004, 10004, 10000, 10006, 11016, 11017 });
            dic.Add("11005_11018", new List<uint>() { 11004, 10004, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11005_41004", new List<uint>() { 11004, 10004, 10000, 41004 });
            dic.Add("11005_41005", new List<uint>() { 11004, 10004, 10000, 41004, 41005 });
            dic.Add("11005_41006", new List<uint>() { 11004, 10004, 10000, 41004, 41006 });
            dic.Add("11005_99999", new List<uint>() { 11004, 10004, 10000, 99999 });

            // 11006 is at the bottom of the 10004 chain, so every list here starts with 11005.
            // Routes to 10000 or beyond begin 11005, 11004, 10004, 10000.
            dic.Add("11006_10000", new List<uint>() { 11005, 11004, 10004, 10000 });
            dic.Add("11006_10001", new List<uint>() { 11005, 11004, 10004, 10000, 10001 });
            dic.Add("11006_10002", new List<uint>() { 11005, 11004, 10004, 10000, 10002 });
            dic.Add("11006_10003", new List<uint>() { 11005, 11004, 10004, 10000, 10003 });
            dic.Add("11006_10004", new List<uint>() { 11005, 11004, 10004 });
            dic.Add("11006_10005", new List<uint>() { 11005, 11004, 10004, 10000, 10005 });
            dic.Add("11006_10006", new List<uint>() { 11005, 11004, 10004, 10000, 10006 });
            dic.Add("11006_11001", new List<uint>() { 11005, 11004, 10004, 10000, 10001, 11001 });
            dic.Add("11006_11002", new List<uint>() { 11005, 11004, 10004, 10000, 10001, 11001, 11002 });
            dic.Add("11006_11003", new List<uint>() { 11005, 11004, 10004, 10000, 10001, 11001, 11002, 11003 });
            // Upward routes inside the chain are prefixes of that climb. 11006_11004 is 11005,
            // 11004, and 11006_10004 adds 10004.
            dic.Add("11006_11004", new List<uint>() { 11005, 11004 });
            dic.Add("11006_11005", new List<uint>() { 11005 });
            dic.Add("11006_11007", new List<uint>() { 11005, 11004, 10004, 10000, 10002, 11007 });
            dic.Add("11006_11008", new List<uint>() { 11005, 11004, 10004, 10000, 10002, 11007, 11008 });
            dic.Add("11006_11009", new List<uint>() { 11005, 11004, 10004, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11006_11010", new List<uint>() { 11005, 11004, 10004, 10000, 10003, 11010 });
            dic.Add("11006_11011", new List<uint>() { 11005, 11004, 10004, 10000, 10003, 11010, 11011 });
            dic.Add("11006_11012", new List<uint>() { 11005, 11004, 10004, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11006_11013", new List<uint>() { 11005, 11004, 10004, 10000, 10005, 11013 });
            dic.Add("11006_11014", new List<uint>() { 11005, 11004, 10004, 10000, 10005, 11013, 11014 });
            dic.Add("11006_11015", new List<uint>() { 11005, 11004, 10004, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11006_11016", new List<uint>() { 11005, 11004, 10004, 10000, 10006, 11016 });
            dic.Add("11006_11017", new List<uint>() { 11005, 11004, 10004, 10000, 10006, 11016, 11017 });
            dic.Add("11006_11018", new List<uint>() { 11005, 11004, 10004, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11006_41004", new List<uint>() { 11005, 11004, 10004, 10000, 41004 });
            dic.Add("11006_41005", new List<uint>() { 11005, 11004, 10004, 10000, 41004, 41005 });
            dic.Add("11006_41006", new List<uint>() { 11005, 11004, 10004, 10000, 41004, 41006 });
            dic.Add("11006_99999", new List<uint>() { 11005, 11004, 10004, 10000, 99999 });

            // 11007 is below 10002, so its climb starts 10002, 10000, and 11007_10002 is a single
            // step. Other branches follow, as in 11007_11001: 10002, 10000, 10001, 11001.
            dic.Add("11007_10000", new List<uint>() { 10002, 10000 });
            dic.Add("11007_10001", new List<uint>() { 10002, 10000, 10001 });
            dic.Add("11007_10002", new List<uint>() { 10002 });
            dic.Add("11007_10003", new List<uint>() { 10002, 10000, 10003 });
            dic.Add("11007_10004", new List<uint>() { 10002, 10000, 10004 });
            dic.Add("11007_10005", new List<uint>() { 10002, 10000, 10005 });
            dic.Add("11007_10006", new List<uint>() { 10002, 10000, 10006 });
            dic.Add("11007_11001", new List<uint>() { 10002, 10000, 10001, 11001 });
            dic.Add("11007_11002", new List<uint>() { 10002, 10000, 10001, 11001, 11002 });
            dic.Add("11007_11003", new List<uint>() { 10002, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11007_11004", new List<uint>() { 10002, 10000, 10004, 11004 });
            dic.Add("11007_11005", new List<uint>() { 10002, 10000, 10004, 11004, 11005 });
            dic.Add("11007_11006", new List<uint>() { 10002, 10000, 10004, 11004, 11005, 11006 });
            // 11008 and 11009 lie further down 11007's chain and are reached directly, one id per
            // level.
            dic.Add("11007_11008", new List<uint>() { 11008 });
            dic.Add("11007_11009", new List<uint>() { 11008, 11009 });
            dic.Add("11007_11010", new List<uint>() { 10002, 10000, 10003, 11010 });
            dic.Add("11007_11011", new List<uint>() { 10002, 10000, 10003, 11010, 11011 });
            dic.Add("11007_11012", new List<uint>() { 10002, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11007_11013", new List<uint>() { 10002, 10000, 10005, 11013 });
            dic.Add("11007_11014", new List<uint>() { 10002, 10000, 10005, 11013, 11014 });
            dic.Add("11007_11015", new List<uint>() { 10002, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11007_11016", new List<uint>() { 10002, 10000, 10006, 11016 });
            dic.Add("11007_11017", new List<uint>() { 10002, 10000, 10006, 11016, 11017 });
            dic.Add("11007_11018", new List<uint>() { 10002, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11007_41004", new List<uint>() { 10002, 10000, 41004 });
            dic.Add("11007_41005", new List<uint>() { 10002, 10000, 41004, 41005 });
            dic.Add("11007_41006", new List<uint>() { 10002, 10000, 41004, 41006 });
            dic.Add("11007_99999", new List<uint>() { 10002, 10000, 99999 });

            // 11008 is three levels down the 10002 chain. Routes that leave it begin 11007, 10002,
            // 10000. 11008_10002 is 11007, 10002.
            dic.Add("11008_10000", new List<uint>() { 11007, 10002, 10000 });
            dic.Add("11008_10001", new List<uint>() { 11007, 10002, 10000, 10001 });
            dic.Add("11008_10002", new List<uint>() { 11007, 10002 });
            dic.Add("11008_10003", new List<uint>() { 11007, 10002, 10000, 10003 });
            dic.Add("11008_10004", new List<uint>() { 11007, 10002, 10000, 10004 });
            dic.Add("11008_10005", new List<uint>() { 11007, 10002, 10000, 10005 });
            dic.Add("11008_10006", new List<uint>() { 11007, 10002, 10000, 10006 });
            dic.Add("11008_11001", new List<uint>() { 11007, 10002, 10000, 10001, 11001 });
            dic.Add("11008_11002", new List<uint>() { 11007, 10002, 10000, 10001, 11001, 11002 });
            dic.Add("11008_11003", new List<uint>() { 11007, 10002, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11008_11004", new List<uint>() { 11007, 10002, 10000, 10004, 11004 });
            dic.Add("11008_11005", new List<uint>() { 11007, 10002, 10000, 10004, 11004, 11005 });
            dic.Add("11008_11006", new List<uint>() { 11007, 10002, 10000, 10004, 11004, 11005, 11006 });
            // 11008 lies between 11007 and 11009, so both are one-step lists, one upward and one
            // downward.
            dic.Add("11008_11007", new List<uint>() { 11007 });
            dic.Add("11008_11009", new List<uint>() { 11009 });
            dic.Add("11008_11010", new List<uint>() { 11007, 10002, 10000, 10003, 11010 });
            dic.Add("11008_11011", new List<uint>() { 11007, 10002, 10000, 10003, 11010, 11011 });
            dic.Add("11008_11012", new List<uint>() { 11007, 10002, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11008_11013", new List<uint>() { 11007, 10002, 10000, 10005, 11013 });
            dic.Add("11008_11014", new List<uint>() { 11007, 10002, 10000, 10005, 11013, 11014 });
            dic.Add("11008_11015", new List<uint>() { 11007, 10002, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11008_11016", new List<uint>() { 11007, 10002, 10000, 10006, 11016 });
            dic.Add("11008_11017", new List<uint>() { 11007, 10002, 10000, 10006, 11016, 11017 });
            dic.Add("11008_11018", new List<uint>() { 11007, 10002, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11008_41004", new List<uint>() { 11007, 10002, 10000, 41004 });
            dic.Add("11008_41005", new List<uint>() { 11007, 10002, 10000, 41004, 41005 });
            dic.Add("11008_41006", new List<uint>() { 11007, 10002, 10000, 41004, 41006 });
            dic.Add("11008_99999", new List<uint>() { 11007, 10002, 10000, 99999 });

            // 11009 is at the bottom of the 10002 chain, so every list here starts with 11008.
            // 11009_10000 is 11008, 11007, 10002, 10000, four steps, the reverse of 10000_11009
            // without its last id and with 10000 added.
            dic.Add("11009_10000", new List<uint>() { 11008, 11007, 10002, 10000 });
            dic.Add("11009_10001", new List<uint>() { 11008, 11007, 10002, 10000, 10001 });
            dic.Add("11009_10002", new List<uint>() { 11008, 11007, 10002 });
            dic.Add("11009_10003", new List<uint>() { 11008, 11007, 10002, 10000, 10003 });
            dic.Add("11009_10004", new List<uint>() { 11008, 11007, 10002, 10000, 10004 });
            dic.Add("11009_10005", new List<uint>() { 11008, 11007, 10002, 10000, 10005 });
            dic.Add("11009_10006", new List<uint>() { 11008, 11007, 10002, 10000, 10006 });
            dic.Add("11009_11001", new List<uint>() { 11008, 11007, 10002, 10000, 10001, 11001 });
            dic.Add("11009_11002", new List<uint>() { 11008, 11007, 10002, 10000, 10001, 11001, 11002 });
            dic.Add("11009_11003", new List<uint>() { 11008, 11007, 10002, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11009_11004", new List<uint>() { 11008, 11007, 10002, 10000, 10004, 11004 });
            dic.Add("11009_11005", new List<uint>() { 11008, 11007, 10002, 10000, 10004, 11004, 11005 });
            dic.Add("11009_11006", new List<uint>() { 11008, 11007, 10002, 10000, 10004, 11004, 11005, 11006 });
            // Inside the chain, 11009_11007 is 11008, 11007 and 11009_10002 adds 10002, each one
            // id longer.
            dic.Add("11009_11007", new List<uint>() { 11008, 11007 });
            dic.Add("11009_11008", new List<uint>() { 11008 });
            dic.Add("11009_11010", new List<uint>() { 11008, 11007, 10002, 10000, 10003, 11010 });
            dic.Add("11009_11011", new List<uint>() { 11008, 11007, 10002, 10000, 10003, 11010, 11011 });
            dic.Add("11009_11012", new List<uint>() { 11008, 11007, 10002, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11009_11013", new List<uint>() { 11008, 11007, 10002, 10000, 10005, 11013 });
            dic.Add("11009_11014", new List<uint>() { 11008, 11007, 10002, 10000, 10005, 11013, 11014 });
            dic.Add("11009_11015", new List<uint>() { 11008, 11007, 10002, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11009_11016", new List<uint>() { 11008, 11007, 10002, 10000, 10006, 11016 });
            dic.Add("11009_11017", new List<uint>() { 11008, 11007, 10002, 10000, 10006, 11016, 11017 });
            dic.Add("11009_11018", new List<uint>() { 11008, 11007, 10002, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11009_41004", new List<uint>() { 11008, 11007, 10002, 10000, 41004 });
            dic.Add("11009_41005", new List<uint>() { 11008, 11007, 10002, 10000, 41004, 41005 });
            dic.Add("11009_41006", new List<uint>() { 11008, 11007, 10002, 10000, 41004, 41006 });
            dic.Add("11009_99999", new List<uint>() { 11008, 11007, 10002, 10000, 99999 });

            // 11010 hangs below 10003, so routes leaving its chain start 10003, 10000. 11010_10003
            // is the single step 10003.
            dic.Add("11010_10000", new List<uint>() { 10003, 10000 });
            dic.Add("11010_10001", new List<uint>() { 10003, 10000, 10001 });
            dic.Add("11010_10002", new List<uint>() { 10003, 10000, 10002 });
            dic.Add("11010_10003", new List<uint>() { 10003 });
            dic.Add("11010_10004", new List<uint>() { 10003, 10000, 10004 });
            dic.Add("11010_10005", new List<uint>() { 10003, 10000, 10005 });
            dic.Add("11010_10006", new List<uint>() { 10003, 10000, 10006 });
            dic.Add("11010_11001", new List<uint>() { 10003, 10000, 10001, 11001 });
            dic.Add("11010_11002", new List<uint>() { 10003, 10000, 10001, 11001, 11002 });
            dic.Add("11010_11003", new List<uint>() { 10003, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11010_11004", new List<uint>() { 10003, 10000, 10004, 11004 });
            dic.Add("11010_11005", new List<uint>() { 10003, 10000, 10004, 11004, 11005 });
            dic.Add("11010_11006", new List<uint>() { 10003, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11010_11007", new List<uint>() { 10003, 10000, 10002, 11007 });
            dic.Add("11010_11008", new List<uint>() { 10003, 10000, 10002, 11007, 11008 });
            dic.Add("11010_11009", new List<uint>() { 10003, 10000, 10002, 11007, 11008, 11009 });
            // 11011 and 11012 are further down the same chain and are reached without visiting
            // 10003 or 10000.
            dic.Add("11010_11011", new List<uint>() { 11011 });
            dic.Add("11010_11012", new List<uint>() { 11011, 11012 });
            dic.Add("11010_11013", new List<uint>() { 10003, 10000, 10005, 11013 });
            dic.Add("11010_11014", new List<uint>() { 10003, 10000, 10005, 11013, 11014 });
            dic.Add("11010_11015", new List<uint>() { 10003, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11010_11016", new List<uint>() { 10003, 10000, 10006, 11016 });
            dic.Add("11010_11017", new List<uint>() { 10003, 10000, 10006, 11016, 11017 });
            dic.Add("11010_11018", new List<uint>() { 10003, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11010_41004", new List<uint>() { 10003, 10000, 41004 });
            dic.Add("11010_41005", new List<uint>() { 10003, 10000, 41004, 41005 });
            dic.Add("11010_41006", new List<uint>() { 10003, 10000, 41004, 41006 });
            dic.Add("11010_99999", new List<uint>() { 10003, 10000, 99999 });

            // 11011 is three levels down the 10003 chain. Routes that leave it start 11010, 10003,
            // 10000. 11011_10003 is 11010, 10003.
            dic.Add("11011_10000", new List<uint>() { 11010, 10003, 10000 });
            dic.Add("11011_10001", new List<uint>() { 11010, 10003, 10000, 10001 });
            dic.Add("11011_10002", new List<uint>() { 11010, 10003, 10000, 10002 });
            dic.Add("11011_10003", new List<uint>() { 11010, 10003 });
            dic.Add("11011_10004", new List<uint>() { 11010, 10003, 10000, 10004 });
            dic.Add("11011_10005", new List<uint>() { 11010, 10003, 10000, 10005 });
            dic.Add("11011_10006", new List<uint>() { 11010, 10003, 10000, 10006 });
            dic.Add("11011_11001", new List<uint>() { 11010, 10003, 10000, 10001, 11001 });
            dic.Add("11011_11002", new List<uint>() { 11010, 10003, 10000, 10001, 11001, 11002 });
            dic.Add("11011_11003", new List<uint>() { 11010, 10003, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11011_11004", new List<uint>() { 11010, 10003, 10000, 10004, 11004 });
            dic.Add("11011_11005", new List<uint>() { 11010, 10003, 10000, 10004, 11004, 11005 });
            dic.Add("11011_11006", new List<uint>() { 11010, 10003, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11011_11007", new List<uint>() { 11010, 10003, 10000, 10002, 11007 });
            dic.Add("11011_11008", new List<uint>() { 11010, 10003, 10000, 10002, 11007, 11008 });
            dic.Add("11011_11009", new List<uint>() { 11010, 10003, 10000, 10002, 11007, 11008, 11009 });
            // 11010 above and 11012 below are each one step from 11011.
            dic.Add("11011_11010", new List<uint>() { 11010 });
            dic.Add("11011_11012", new List<uint>() { 11012 });
            dic.Add("11011_11013", new List<uint>() { 11010, 10003, 10000, 10005, 11013 });
            dic.Add("11011_11014", new List<uint>() { 11010, 10003, 10000, 10005, 11013, 11014 });
            dic.Add("11011_11015", new List<uint>() { 11010, 10003, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11011_11016", new List<uint>() { 11010, 10003, 10000, 10006, 11016 });
            dic.Add("11011_11017", new List<uint>() { 11010, 10003, 10000, 10006, 11016, 11017 });
            dic.Add("11011_11018", new List<uint>() { 11010, 10003, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11011_41004", new List<uint>() { 11010, 10003, 10000, 41004 });
            dic.Add("11011_41005", new List<uint>() { 11010, 10003, 10000, 41004, 41005 });
            dic.Add("11011_41006", new List<uint>() { 11010, 10003, 10000, 41004, 41006 });
            dic.Add("11011_99999", new List<uint>() { 11010, 10003, 10000, 99999 });

            // 11012 is at the bottom of the 10003 chain, so every list here starts with 11011.
            // 11012_11009 crosses to the bottom of another chain in eight steps: 11011, 11010,
            // 10003, 10000, 10002, 11007, 11008, 11009.
            dic.Add("11012_10000", new List<uint>() { 11011, 11010, 10003, 10000 });
            dic.Add("11012_10001", new List<uint>() { 11011, 11010, 10003, 10000, 10001 });
            dic.Add("11012_10002", new List<uint>() { 11011, 11010, 10003, 10000, 10002 });
            dic.Add("11012_10003", new List<uint>() { 11011, 11010, 10003 });
            dic.Add("11012_10004", new List<uint>() { 11011, 11010, 10003, 10000, 10004 });
            dic.Add("11012_10005", new List<uint>() { 11011, 11010, 10003, 10000, 10005 });
            dic.Add("11012_10006", new List<uint>() { 11011, 11010, 10003, 10000, 10006 });
            dic.Add("11012_11001", new List<uint>() { 11011, 11010, 10003, 10000, 10001, 11001 });
            dic.Add("11012_11002", new List<uint>() { 11011, 11010, 10003, 10000, 10001, 11001, 11002 });
            dic.Add("11012_11003", new List<uint>() { 11011, 11010, 10003, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11012_11004", new List<uint>() { 11011, 11010, 10003, 10000, 10004, 11004 });
            dic.Add("11012_11005", new List<uint>() { 11011, 11010, 10003, 10000, 10004, 11004, 11005 });
            dic.Add("11012_11006", new List<uint>() { 11011, 11010, 10003, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11012_11007", new List<uint>() { 11011, 11010, 10003, 10000, 10002, 11007 });
            dic.Add("11012_11008", new List<uint>() { 11011, 11010, 10003, 10000, 10002, 11007, 11008 });
            dic.Add("11012_11009", new List<uint>() { 11011, 11010, 10003, 10000, 10002, 11007, 11008, 11009 });
            // Upward lists inside the chain grow one id per level: 11012_11010 is 11011, 11010.
            dic.Add("11012_11010", new List<uint>() { 11011, 11010 });
            dic.Add("11012_11011", new List<uint>() { 11011 });
            dic.Add("11012_11013", new List<uint>() { 11011, 11010, 10003, 10000, 10005, 11013 });
            dic.Add("11012_11014", new List<uint>() { 11011, 11010, 10003, 10000, 10005, 11013, 11014 });
            dic.Add("11012_11015", new List<uint>() { 11011, 11010, 10003, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("11012_11016", new List<uint>() { 11011, 11010, 10003, 10000, 10006, 11016 });
            dic.Add("11012_11017", new List<uint>() { 11011, 11010, 10003, 10000, 10006, 11016, 11017 });
            dic.Add("11012_11018", new List<uint>() { 11011, 11010, 10003, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11012_41004", new List<uint>() { 11011, 11010, 10003, 10000, 41004 });
            dic.Add("11012_41005", new List<uint>() { 11011, 11010, 10003, 10000, 41004, 41005 });
            dic.Add("11012_41006", new List<uint>() { 11011, 11010, 10003, 10000, 41004, 41006 });
            dic.Add("11012_99999", new List<uint>() { 11011, 11010, 10003, 10000, 99999 });

            // 11013 hangs below 10005, so its climb starts 10005, 10000, and 11013_10005 is the
            // single step 10005.
            dic.Add("11013_10000", new List<uint>() { 10005, 10000 });
            dic.Add("11013_10001", new List<uint>() { 10005, 10000, 10001 });
            dic.Add("11013_10002", new List<uint>() { 10005, 10000, 10002 });
            dic.Add("11013_10003", new List<uint>() { 10005, 10000, 10003 });
            dic.Add("11013_10004", new List<uint>() { 10005, 10000, 10004 });
            dic.Add("11013_10005", new List<uint>() { 10005 });
            dic.Add("11013_10006", new List<uint>() { 10005, 10000, 10006 });
            dic.Add("11013_11001", new List<uint>() { 10005, 10000, 10001, 11001 });
            dic.Add("11013_11002", new List<uint>() { 10005, 10000, 10001, 11001, 11002 });
            dic.Add("11013_11003", new List<uint>() { 10005, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11013_11004", new List<uint>() { 10005, 10000, 10004, 11004 });
            dic.Add("11013_11005", new List<uint>() { 10005, 10000, 10004, 11004, 11005 });
            dic.Add("11013_11006", new List<uint>() { 10005, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11013_11007", new List<uint>() { 10005, 10000, 10002, 11007 });
            dic.Add("11013_11008", new List<uint>() { 10005, 10000, 10002, 11007, 11008 });
            dic.Add("11013_11009", new List<uint>() { 10005, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11013_11010", new List<uint>() { 10005, 10000, 10003, 11010 });
            dic.Add("11013_11011", new List<uint>() { 10005, 10000, 10003, 11010, 11011 });
            dic.Add("11013_11012", new List<uint>() { 10005, 10000, 10003, 11010, 11011, 11012 });
            // Further down the chain, 11014 and 11015 are reached directly; 11013_11015 is 11014,
            // 11015.
            dic.Add("11013_11014", new List<uint>() { 11014 });
            dic.Add("11013_11015", new List<uint>() { 11014, 11015 });
            dic.Add("11013_11016", new List<uint>() { 10005, 10000, 10006, 11016 });
            dic.Add("11013_11017", new List<uint>() { 10005, 10000, 10006, 11016, 11017 });
            dic.Add("11013_11018", new List<uint>() { 10005, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11013_41004", new List<uint>() { 10005, 10000, 41004 });
            dic.Add("11013_41005", new List<uint>() { 10005, 10000, 41004, 41005 });
            dic.Add("11013_41006", new List<uint>() { 10005, 10000, 41004, 41006 });
            dic.Add("11013_99999", new List<uint>() { 10005, 10000, 99999 });

            // 11014 is three levels down the 10005 chain. Routes that leave it start 11013, 10005,
            // 10000. 11014_10005 is 11013, 10005.
            dic.Add("11014_10000", new List<uint>() { 11013, 10005, 10000 });
            dic.Add("11014_10001", new List<uint>() { 11013, 10005, 10000, 10001 });
            dic.Add("11014_10002", new List<uint>() { 11013, 10005, 10000, 10002 });
            dic.Add("11014_10003", new List<uint>() { 11013, 10005, 10000, 10003 });
            dic.Add("11014_10004", new List<uint>() { 11013, 10005, 10000, 10004 });
            dic.Add("11014_10005", new List<uint>() { 11013, 10005 });
            dic.Add("11014_10006", new List<uint>() { 11013, 10005, 10000, 10006 });
            dic.Add("11014_11001", new List<uint>() { 11013, 10005, 10000, 10001, 11001 });
            dic.Add("11014_11002", new List<uint>() { 11013, 10005, 10000, 10001, 11001, 11002 });
            dic.Add("11014_11003", new List<uint>() { 11013, 10005, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11014_11004", new List<uint>() { 11013, 10005, 10000, 10004, 11004 });
            dic.Add("11014_11005", new List<uint>() { 11013, 10005, 10000, 10004, 11004, 11005 });
            dic.Add("11014_11006", new List<uint>() { 11013, 10005, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11014_11007", new List<uint>() { 11013, 10005, 10000, 10002, 11007 });
            dic.Add("11014_11008", new List<uint>() { 11013, 10005, 10000, 10002, 11007, 11008 });
            dic.Add("11014_11009", new List<uint>() { 11013, 10005, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11014_11010", new List<uint>() { 11013, 10005, 10000, 10003, 11010 });
            dic.Add("11014_11011", new List<uint>() { 11013, 10005, 10000, 10003, 11010, 11011 });
            dic.Add("11014_11012", new List<uint>() { 11013, 10005, 10000, 10003, 11010, 11011, 11012 });
            // 11014's chain neighbours, 11013 above and 11015 below, are single-step lists.
            dic.Add("11014_11013", new List<uint>() { 11013 });
            dic.Add("11014_11015", new List<uint>() { 11015 });
            dic.Add("11014_11016", new List<uint>() { 11013, 10005, 10000, 10006, 11016 });
            dic.Add("11014_11017", new List<uint>() { 11013, 10005, 10000, 10006, 11016, 11017 });
            dic.Add("11014_11018", new List<uint>() { 11013, 10005, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11014_41004", new List<uint>() { 11013, 10005, 10000, 41004 });
            dic.Add("11014_41005", new List<uint>() { 11013, 10005, 10000, 41004, 41005 });
            dic.Add("11014_41006", new List<uint>() { 11013, 10005, 10000, 41004, 41006 });
            dic.Add("11014_99999", new List<uint>() { 11013, 10005, 10000, 99999 });

            // 11015 is at the bottom of the 10005 chain, so every list here starts with 11014.
            // 11015_99999 is 11014, 11013, 10005, 10000, 99999: four steps up and one across from
            // 10000.
            dic.Add("11015_10000", new List<uint>() { 11014, 11013, 10005, 10000 });
            dic.Add("11015_10001", new List<uint>() { 11014, 11013, 10005, 10000, 10001 });
            dic.Add("11015_10002", new List<uint>() { 11014, 11013, 10005, 10000, 10002 });
            dic.Add("11015_10003", new List<uint>() { 11014, 11013, 10005, 10000, 10003 });
            dic.Add("11015_10004", new List<uint>() { 11014, 11013, 10005, 10000, 10004 });
            dic.Add("11015_10005", new List<uint>() { 11014, 11013, 10005 });
            dic.Add("11015_10006", new List<uint>() { 11014, 11013, 10005, 10000, 10006 });
            dic.Add("11015_11001", new List<uint>() { 11014, 11013, 10005, 10000, 10001, 11001 });
            dic.Add("11015_11002", new List<uint>() { 11014, 11013, 10005, 10000, 10001, 11001, 11002 });
            dic.Add("11015_11003", new List<uint>() { 11014, 11013, 10005, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11015_11004", new List<uint>() { 11014, 11013, 10005, 10000, 10004, 11004 });
            dic.Add("11015_11005", new List<uint>() { 11014, 11013, 10005, 10000, 10004, 11004, 11005 });
            dic.Add("11015_11006", new List<uint>() { 11014, 11013, 10005, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11015_11007", new List<uint>() { 11014, 11013, 10005, 10000, 10002, 11007 });
            dic.Add("11015_11008", new List<uint>() { 11014, 11013, 10005, 10000, 10002, 11007, 11008 });
            dic.Add("11015_11009", new List<uint>() { 11014, 11013, 10005, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11015_11010", new List<uint>() { 11014, 11013, 10005, 10000, 10003, 11010 });
            dic.Add("11015_11011", new List<uint>() { 11014, 11013, 10005, 10000, 10003, 11010, 11011 });
            dic.Add("11015_11012", new List<uint>() { 11014, 11013, 10005, 10000, 10003, 11010, 11011, 11012 });
            // 11015_11013 is 11014, 11013, and 11015_10005 adds 10005 as the next id of the climb.
            dic.Add("11015_11013", new List<uint>() { 11014, 11013 });
            dic.Add("11015_11014", new List<uint>() { 11014 });
            dic.Add("11015_11016", new List<uint>() { 11014, 11013, 10005, 10000, 10006, 11016 });
            dic.Add("11015_11017", new List<uint>() { 11014, 11013, 10005, 10000, 10006, 11016, 11017 });
            dic.Add("11015_11018", new List<uint>() { 11014, 11013, 10005, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("11015_41004", new List<uint>() { 11014, 11013, 10005, 10000, 41004 });
            dic.Add("11015_41005", new List<uint>() { 11014, 11013, 10005, 10000, 41004, 41005 });
            dic.Add("11015_41006", new List<uint>() { 11014, 11013, 10005, 10000, 41004, 41006 });
            dic.Add("11015_99999", new List<uint>() { 11014, 11013, 10005, 10000, 99999 });

            // 11016 hangs below 10006, so its climb starts 10006, 10000, and 11016_10006 is the
            // single step 10006.
            dic.Add("11016_10000", new List<uint>() { 10006, 10000 });
            dic.Add("11016_10001", new List<uint>() { 10006, 10000, 10001 });
            dic.Add("11016_10002", new List<uint>() { 10006, 10000, 10002 });
            dic.Add("11016_10003", new List<uint>() { 10006, 10000, 10003 });
            dic.Add("11016_10004", new List<uint>() { 10006, 10000, 10004 });
            dic.Add("11016_10005", new List<uint>() { 10006, 10000, 10005 });
            dic.Add("11016_10006", new List<uint>() { 10006 });
            dic.Add("11016_11001", new List<uint>() { 10006, 10000, 10001, 11001 });
            dic.Add("11016_11002", new List<uint>() { 10006, 10000, 10001, 11001, 11002 });
            dic.Add("11016_11003", new List<uint>() { 10006, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11016_11004", new List<uint>() { 10006, 10000, 10004, 11004 });
            dic.Add("11016_11005", new List<uint>() { 10006, 10000, 10004, 11004, 11005 });
            dic.Add("11016_11006", new List<uint>() { 10006, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11016_11007", new List<uint>() { 10006, 10000, 10002, 11007 });
            dic.Add("11016_11008", new List<uint>() { 10006, 10000, 10002, 11007, 11008 });
            dic.Add("11016_11009", new List<uint>() { 10006, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11016_11010", new List<uint>() { 10006, 10000, 10003, 11010 });
            dic.Add("11016_11011", new List<uint>() { 10006, 10000, 10003, 11010, 11011 });
            dic.Add("11016_11012", new List<uint>() { 10006, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11016_11013", new List<uint>() { 10006, 10000, 10005, 11013 });
            dic.Add("11016_11014", new List<uint>() { 10006, 10000, 10005, 11013, 11014 });
            dic.Add("11016_11015", new List<uint>() { 10006, 10000, 10005, 11013, 11014, 11015 });
            // 11017 and 11018 lie further down the same chain and are reached without leaving it.
            dic.Add("11016_11017", new List<uint>() { 11017 });
            dic.Add("11016_11018", new List<uint>() { 11017, 11018 });
            dic.Add("11016_41004", new List<uint>() { 10006, 10000, 41004 });
            dic.Add("11016_41005", new List<uint>() { 10006, 10000, 41004, 41005 });
            dic.Add("11016_41006", new List<uint>() { 10006, 10000, 41004, 41006 });
            dic.Add("11016_99999", new List<uint>() { 10006, 10000, 99999 });

            // 11017 is three levels down the 10006 chain. Routes that leave it start 11016, 10006,
            // 10000. 11017_10006 is 11016, 10006.
            dic.Add("11017_10000", new List<uint>() { 11016, 10006, 10000 });
            dic.Add("11017_10001", new List<uint>() { 11016, 10006, 10000, 10001 });
            dic.Add("11017_10002", new List<uint>() { 11016, 10006, 10000, 10002 });
            dic.Add("11017_10003", new List<uint>() { 11016, 10006, 10000, 10003 });
            dic.Add("11017_10004", new List<uint>() { 11016, 10006, 10000, 10004 });
            dic.Add("11017_10005", new List<uint>() { 11016, 10006, 10000, 10005 });
            dic.Add("11017_10006", new List<uint>() { 11016, 10006 });
            dic.Add("11017_11001", new List<uint>() { 11016, 10006, 10000, 10001, 11001 });
            dic.Add("11017_11002", new List<uint>() { 11016, 10006, 10000, 10001, 11001, 11002 });
            dic.Add("11017_11003", new List<uint>() { 11016, 10006, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11017_11004", new List<uint>() { 11016, 10006, 10000, 10004, 11004 });
            dic.Add("11017_11005", new List<uint>() { 11016, 10006, 10000, 10004, 11004, 11005 });
            dic.Add("11017_11006", new List<uint>() { 11016, 10006, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11017_11007", new List<uint>() { 11016, 10006, 10000, 10002, 11007 });
            dic.Add("11017_11008", new List<uint>() { 11016, 10006, 10000, 10002, 11007, 11008 });
            dic.Add("11017_11009", new List<uint>() { 11016, 10006, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11017_11010", new List<uint>() { 11016, 10006, 10000, 10003, 11010 });
            dic.Add("11017_11011", new List<uint>() { 11016, 10006, 10000, 10003, 11010, 11011 });
            dic.Add("11017_11012", new List<uint>() { 11016, 10006, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11017_11013", new List<uint>() { 11016, 10006, 10000, 10005, 11013 });
            dic.Add("11017_11014", new List<uint>() { 11016, 10006, 10000, 10005, 11013, 11014 });
            dic.Add("11017_11015", new List<uint>() { 11016, 10006, 10000, 10005, 11013, 11014, 11015 });
            // 11016 above and 11018 below are each one step from 11017.
            dic.Add("11017_11016", new List<uint>() { 11016 });
            dic.Add("11017_11018", new List<uint>() { 11018 });
            dic.Add("11017_41004", new List<uint>() { 11016, 10006, 10000, 41004 });
            dic.Add("11017_41005", new List<uint>() { 11016, 10006, 10000, 41004, 41005 });
            dic.Add("11017_41006", new List<uint>() { 11016, 10006, 10000, 41004, 41006 });
            dic.Add("11017_99999", new List<uint>() { 11016, 10006, 10000, 99999 });

            // 11018 is at the bottom of the 10006 chain, so every list here starts with 11017.
            // 11018_11003 is 11017, 11016, 10006, 10000, 10001, 11001, 11002, 11003, eight
            // elements.
            dic.Add("11018_10000", new List<uint>() { 11017, 11016, 10006, 10000 });
            dic.Add("11018_10001", new List<uint>() { 11017, 11016, 10006, 10000, 10001 });
            dic.Add("11018_10002", new List<uint>() { 11017, 11016, 10006, 10000, 10002 });
            dic.Add("11018_10003", new List<uint>() { 11017, 11016, 10006, 10000, 10003 });
            dic.Add("11018_10004", new List<uint>() { 11017, 11016, 10006, 10000, 10004 });
            dic.Add("11018_10005", new List<uint>() { 11017, 11016, 10006, 10000, 10005 });
            dic.Add("11018_10006", new List<uint>() { 11017, 11016, 10006 });
            dic.Add("11018_11001", new List<uint>() { 11017, 11016, 10006, 10000, 10001, 11001 });
            dic.Add("11018_11002", new List<uint>() { 11017, 11016, 10006, 10000, 10001, 11001, 11002 });
            dic.Add("11018_11003", new List<uint>() { 11017, 11016, 10006, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("11018_11004", new List<uint>() { 11017, 11016, 10006, 10000, 10004, 11004 });
            dic.Add("11018_11005", new List<uint>() { 11017, 11016, 10006, 10000, 10004, 11004, 11005 });
            dic.Add("11018_11006", new List<uint>() { 11017, 11016, 10006, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("11018_11007", new List<uint>() { 11017, 11016, 10006, 10000, 10002, 11007 });
            dic.Add("11018_11008", new List<uint>() { 11017, 11016, 10006, 10000, 10002, 11007, 11008 });
            dic.Add("11018_11009", new List<uint>() { 11017, 11016, 10006, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("11018_11010", new List<uint>() { 11017, 11016, 10006, 10000, 10003, 11010 });
            dic.Add("11018_11011", new List<uint>() { 11017, 11016, 10006, 10000, 10003, 11010, 11011 });
            dic.Add("11018_11012", new List<uint>() { 11017, 11016, 10006, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("11018_11013", new List<uint>() { 11017, 11016, 10006, 10000, 10005, 11013 });
            dic.Add("11018_11014", new List<uint>() { 11017, 11016, 10006, 10000, 10005, 11013, 11014 });
            dic.Add("11018_11015", new List<uint>() { 11017, 11016, 10006, 10000, 10005, 11013, 11014, 11015 });
            // Upward lists inside the chain are prefixes of the climb: 11018_11016 is 11017,
            // 11016.
            dic.Add("11018_11016", new List<uint>() { 11017, 11016 });
            dic.Add("11018_11017", new List<uint>() { 11017 });
            dic.Add("11018_41004", new List<uint>() { 11017, 11016, 10006, 10000, 41004 });
            dic.Add("11018_41005", new List<uint>() { 11017, 11016, 10006, 10000, 41004, 41005 });
            dic.Add("11018_41006", new List<uint>() { 11017, 11016, 10006, 10000, 41004, 41006 });
            dic.Add("11018_99999", new List<uint>() { 11017, 11016, 10006, 10000, 99999 });

            // 41004 is directly next to 10000, so its routes into the chains look exactly like
            // those from 10001 through 10006. 41004_11003 is 10000, 10001, 11001, 11002, 11003.
            dic.Add("41004_10000", new List<uint>() { 10000 });
            dic.Add("41004_10001", new List<uint>() { 10000, 10001 });
            dic.Add("41004_10002", new List<uint>() { 10000, 10002 });
            dic.Add("41004_10003", new List<uint>() { 10000, 10003 });
            dic.Add("41004_10004", new List<uint>() { 10000, 10004 });
            dic.Add("41004_10005", new List<uint>() { 10000, 10005 });
            dic.Add("41004_10006", new List<uint>() { 10000, 10006 });
            dic.Add("41004_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("41004_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("41004_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("41004_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("41004_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("41004_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("41004_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("41004_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("41004_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("41004_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("41004_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("41004_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("41004_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("41004_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("41004_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("41004_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("41004_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("41004_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            // 41005 and 41006 hang directly from 41004, so each is reached in one step.
            dic.Add("41004_41005", new List<uint>() { 41005 });
            dic.Add("41004_41006", new List<uint>() { 41006 });
            // 41004 reaches 99999 through 10000, not directly: the list is 10000, 99999.
            dic.Add("41004_99999", new List<uint>() { 10000, 99999 });

            // 41005 climbs to 41004 first, so every list here starts with 41004. Lists that leave
            // the 41004 branch continue with 10000, as in 41005_10003: 41004, 10000, 10003.
            dic.Add("41005_10000", new List<uint>() { 41004, 10000 });
            dic.Add("41005_10001", new List<uint>() { 41004, 10000, 10001 });
            dic.Add("41005_10002", new List<uint>() { 41004, 10000, 10002 });
            dic.Add("41005_10003", new List<uint>() { 41004, 10000, 10003 });
            dic.Add("41005_10004", new List<uint>() { 41004, 10000, 10004 });
            dic.Add("41005_10005", new List<uint>() { 41004, 10000, 10005 });
            dic.Add("41005_10006", new List<uint>() { 41004, 10000, 10006 });
            dic.Add("41005_11001", new List<uint>() { 41004, 10000, 10001, 11001 });
            dic.Add("41005_11002", new List<uint>() { 41004, 10000, 10001, 11001, 11002 });
            dic.Add("41005_11003", new List<uint>() { 41004, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("41005_11004", new List<uint>() { 41004, 10000, 10004, 11004 });
            dic.Add("41005_11005", new List<uint>() { 41004, 10000, 10004, 11004, 11005 });
            dic.Add("41005_11006", new List<uint>() { 41004, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("41005_11007", new List<uint>() { 41004, 10000, 10002, 11007 });
            dic.Add("41005_11008", new List<uint>() { 41004, 10000, 10002, 11007, 11008 });
            dic.Add("41005_11009", new List<uint>() { 41004, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("41005_11010", new List<uint>() { 41004, 10000, 10003, 11010 });
            dic.Add("41005_11011", new List<uint>() { 41004, 10000, 10003, 11010, 11011 });
            dic.Add("41005_11012", new List<uint>() { 41004, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("41005_11013", new List<uint>() { 41004, 10000, 10005, 11013 });
            dic.Add("41005_11014", new List<uint>() { 41004, 10000, 10005, 11013, 11014 });
            dic.Add("41005_11015", new List<uint>() { 41004, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("41005_11016", new List<uint>() { 41004, 10000, 10006, 11016 });
            dic.Add("41005_11017", new List<uint>() { 41004, 10000, 10006, 11016, 11017 });
            dic.Add("41005_11018", new List<uint>() { 41004, 10000, 10006, 11016, 11017, 11018 });
            dic.Add("41005_41004", new List<uint>() { 41004 });
            // Between the siblings 41005 and 41006 the route goes back up through 41004, not
            // straight across. 41005_41006 is 41004, 41006.
            dic.Add("41005_41006", new List<uint>() { 41004, 41006 });
            dic.Add("41005_99999", new List<uint>() { 41004, 10000, 99999 });

            // 41006 mirrors 41005: every list here starts with 41004, and lists leaving the branch
            // continue with 10000. 41006_11012 is 41004, 10000, 10003, 11010, 11011, 11012.
            dic.Add("41006_10000", new List<uint>() { 41004, 10000 });
            dic.Add("41006_10001", new List<uint>() { 41004, 10000, 10001 });
            dic.Add("41006_10002", new List<uint>() { 41004, 10000, 10002 });
            dic.Add("41006_10003", new List<uint>() { 41004, 10000, 10003 });
            dic.Add("41006_10004", new List<uint>() { 41004, 10000, 10004 });
            dic.Add("41006_10005", new List<uint>() { 41004, 10000, 10005 });
            dic.Add("41006_10006", new List<uint>() { 41004, 10000, 10006 });
            dic.Add("41006_11001", new List<uint>() { 41004, 10000, 10001, 11001 });
            dic.Add("41006_11002", new List<uint>() { 41004, 10000, 10001, 11001, 11002 });
            dic.Add("41006_11003", new List<uint>() { 41004, 10000, 10001, 11001, 11002, 11003 });
            dic.Add("41006_11004", new List<uint>() { 41004, 10000, 10004, 11004 });
            dic.Add("41006_11005", new List<uint>() { 41004, 10000, 10004, 11004, 11005 });
            dic.Add("41006_11006", new List<uint>() { 41004, 10000, 10004, 11004, 11005, 11006 });
            dic.Add("41006_11007", new List<uint>() { 41004, 10000, 10002, 11007 });
            dic.Add("41006_11008", new List<uint>() { 41004, 10000, 10002, 11007, 11008 });
            dic.Add("41006_11009", new List<uint>() { 41004, 10000, 10002, 11007, 11008, 11009 });
            dic.Add("41006_11010", new List<uint>() { 41004, 10000, 10003, 11010 });
            dic.Add("41006_11011", new List<uint>() { 41004, 10000, 10003, 11010, 11011 });
            dic.Add("41006_11012", new List<uint>() { 41004, 10000, 10003, 11010, 11011, 11012 });
            dic.Add("41006_11013", new List<uint>() { 41004, 10000, 10005, 11013 });
            dic.Add("41006_11014", new List<uint>() { 41004, 10000, 10005, 11013, 11014 });
            dic.Add("41006_11015", new List<uint>() { 41004, 10000, 10005, 11013, 11014, 11015 });
            dic.Add("41006_11016", new List<uint>() { 41004, 10000, 10006, 11016 });
            dic.Add("41006_11017", new List<uint>() { 41004, 10000, 10006, 11016, 11017 });
            dic.Add("41006_11018", new List<uint>() { 41004, 10000, 10006, 11016, 11017, 11018 });
            // 41006_41005 goes through 41004 and is the reverse of 41005_41006 from the 41005
            // block.
            dic.Add("41006_41004", new List<uint>() { 41004 });
            dic.Add("41006_41005", new List<uint>() { 41004, 41005 });
            dic.Add("41006_99999", new List<uint>() { 41004, 10000, 99999 });

            // 42000 appears only as an origin. Every list here starts with 10000, the same pattern
            // as routes from the ids directly next to 10000. This block has 29 entries, one more
            // than the others, because it lists 10000, 99999 and every id that appears as a
            // destination. No block has a key ending in _42000.
            dic.Add("42000_10000", new List<uint>() { 10000 });
            dic.Add("42000_10001", new List<uint>() { 10000, 10001 });
            dic.Add("42000_10002", new List<uint>() { 10000, 10002 });
            dic.Add("42000_10003", new List<uint>() { 10000, 10003 });
            dic.Add("42000_10004", new List<uint>() { 10000, 10004 });
            dic.Add("42000_10005", new List<uint>() { 10000, 10005 });
            dic.Add("42000_10006", new List<uint>() { 10000, 10006 });
            dic.Add("42000_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("42000_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("42000_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("42000_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("42000_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("42000_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("42000_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("42000_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("42000_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("42000_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("42000_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("42000_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("42000_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("42000_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("42000_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("42000_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("42000_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("42000_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            // Routes from 42000 into the 41004 branch also pass through 10000: 42000_41005 is
            // 10000, 41004, 41005.
            dic.Add("42000_41004", new List<uint>() { 10000, 41004 });
            dic.Add("42000_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("42000_41006", new List<uint>() { 10000, 41004, 41006 });
            // 42000 reaches 99999 in two steps, 10000 then 99999, the same as from any id directly
            // next to 10000.
            dic.Add("42000_99999", new List<uint>() { 10000, 99999 });

            // 99999 is a leaf next to 10000, so every route from it starts with 10000. Its lists
            // match the 42000 lists for the same destination; for example, 99999_11006 is 10000,
            // 10004, 11004, 11005, 11006. This block has no key for 42000 as a destination.
            dic.Add("99999_10000", new List<uint>() { 10000 });
            dic.Add("99999_10001", new List<uint>() { 10000, 10001 });
            dic.Add("99999_10002", new List<uint>() { 10000, 10002 });
            dic.Add("99999_10003", new List<uint>() { 10000, 10003 });
            dic.Add("99999_10004", new List<uint>() { 10000, 10004 });
            dic.Add("99999_10005", new List<uint>() { 10000, 10005 });
            dic.Add("99999_10006", new List<uint>() { 10000, 10006 });
            dic.Add("99999_11001", new List<uint>() { 10000, 10001, 11001 });
            dic.Add("99999_11002", new List<uint>() { 10000, 10001, 11001, 11002 });
            dic.Add("99999_11003", new List<uint>() { 10000, 10001, 11001, 11002, 11003 });
            dic.Add("99999_11004", new List<uint>() { 10000, 10004, 11004 });
            dic.Add("99999_11005", new List<uint>() { 10000, 10004, 11004, 11005 });
            dic.Add("99999_11006", new List<uint>() { 10000, 10004, 11004, 11005, 11006 });
            dic.Add("99999_11007", new List<uint>() { 10000, 10002, 11007 });
            dic.Add("99999_11008", new List<uint>() { 10000, 10002, 11007, 11008 });
            dic.Add("99999_11009", new List<uint>() { 10000, 10002, 11007, 11008, 11009 });
            dic.Add("99999_11010", new List<uint>() { 10000, 10003, 11010 });
            dic.Add("99999_11011", new List<uint>() { 10000, 10003, 11010, 11011 });
            dic.Add("99999_11012", new List<uint>() { 10000, 10003, 11010, 11011, 11012 });
            dic.Add("99999_11013", new List<uint>() { 10000, 10005, 11013 });
            dic.Add("99999_11014", new List<uint>() { 10000, 10005, 11013, 11014 });
            dic.Add("99999_11015", new List<uint>() { 10000, 10005, 11013, 11014, 11015 });
            dic.Add("99999_11016", new List<uint>() { 10000, 10006, 11016 });
            dic.Add("99999_11017", new List<uint>() { 10000, 10006, 11016, 11017 });
            dic.Add("99999_11018", new List<uint>() { 10000, 10006, 11016, 11017, 11018 });
            // The 41004 branch is reached through 10000 first: 99999_41004 is 10000, 41004, and
            // 99999_41006 adds 41006 after 41004.
            dic.Add("99999_41004", new List<uint>() { 10000, 41004 });
            dic.Add("99999_41005", new List<uint>() { 10000, 41004, 41005 });
            dic.Add("99999_41006", new List<uint>() { 10000, 41004, 41006 });
            // The dictionary is returned exactly as built. Pairs that were never added, such as
            // 10000_10000 or any route ending in 42000, are not present. Looking one up with the
            // indexer throws KeyNotFoundException, while TryGetValue returns false and leaves its
            // out list null.
            return dic;
        }
    }
}
