/*
 * Builds the fixed career table for the game and applies a quality setting first, all inside one
 * constructor. The constructor passes the device quality reading to the quality manager. It then
 * fills a local dictionary of raw track records keyed by small integers and creates a new roster
 * so it can read racer names from it. Every career entry then looks up its track by key and its
 * named racer targets by roster key, and is appended to the public list in source order. Nothing
 * is cached between instances, so each new TrackSet redoes all of this work.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The public list is the class's only state, and only the constructor fills it. The track
/// dictionary and the roster are locals that go out of scope once construction ends.
/// </summary>
public class TrackSet
{
    /// <summary>
    /// Entries keep the order of the Add calls below. Index 0 holds id 1, index 1 holds id 101, and
    /// the last index holds id 615. With twelve entries in each of the first four numbered blocks
    /// and fifteen in each of the last two, the list ends with 79 entries. The list is public and
    /// mutable, so callers can reorder or edit it after construction.
    /// </summary>
    public List<TrackInfo>  career = new List<TrackInfo> ();

    /// <summary>
    /// The steps run in a set order: the quality call, then the raw track table, then the roster,
    /// then the career entries. The entries depend on both locals, so those must exist before any
    /// TrackInfo is built.
    /// </summary>
    public TrackSet ()
    {
        // The quality reading is applied every time a TrackSet is constructed. If either call
        // throws, no track data is built and construction fails.
        QualityManager.SetQualityPropertyData (MwQualityCheck.GetQuality ());

        // Dictionary.Add throws ArgumentException on a repeated key. Adding a second record under
        // an existing number fails the whole constructor rather than replacing the first record.
        Dictionary<int, TrackRawData> trackSet = new Dictionary<int, TrackRawData> ();
        // Each raw record takes a display name, three scene strings and two integers. The daytime
        // records repeat one scene string in all three slots, and their two integers are always
        // equal to each other.
        trackSet.Add (1, new TrackRawData ("Mt.Ham", "newScene1", "newScene1", "newScene1", 2000, 2000));
        // Key 2 is the one record with 1000 in both integer slots. Keys 1 and 3 to 6 use 2000, and
        // key 7 uses 2400.
        trackSet.Add (2, new TrackRawData ("West holden", "newScene2", "newScene2", "newScene2", 1000, 1000));
        trackSet.Add (3, new TrackRawData ("FR speedway", "newScene3", "newScene3", "newScene3", 2000, 2000));
        trackSet.Add (4, new TrackRawData ("Af desert", "newScene4", "newScene4", "newScene4", 2000, 2000));
        trackSet.Add (5, new TrackRawData ("Gamma Heights", "newScene5", "newScene5", "newScene5", 2000, 2000));
        trackSet.Add (6, new TrackRawData ("DP City", "newScene6", "newScene6", "newScene6", 2000, 2000));
        // Key 7 is the last daytime record. Career entries reference keys 1 through 7, and every
        // one of those lookups needs its key present here.
        trackSet.Add (7, new TrackRawData ("Ale Costa", "newScene7", "newScene7", "newScene7", 2400, 2400));

        // The night records use the daytime key plus 100, so 102 pairs with 2 and 103 with 3.
        // Their first scene string gets a Night suffix, the second reuses the daytime scene, and
        // the third gets a _night suffix. Both integers are copied from the matching daytime
        // record.
        trackSet.Add (102, new TrackRawData ("West holden-night", "newScene2Night", "newScene2", "newScene2_night", 1000, 1000));
        // Same pattern as the record above: 103 copies key 3's name with a -night suffix, and
        // copies its 2000 and 2000 integers.
        trackSet.Add (103, new TrackRawData ("FR speedway-night", "newScene3Night", "newScene3", "newScene3_night", 2000, 2000));

        // A fresh roster is built for each TrackSet. The names read from it below are whatever
        // this new instance holds at construction time.
        PlayerSet playerSetIns = new PlayerSet ();
        // The roster keys read below are 0, 1, 2, 3, 4, 7 and 100. The Dictionary indexer throws
        // KeyNotFoundException for an absent key, so a roster without any one of these makes the
        // constructor fail.
        Dictionary<int, PlayerInfo> srcPlayerInfo = playerSetIns.playerSet;

        // NORMAL_RACE
        career.Add (new TrackInfo (1, 0, trackSet[2], 0, 0, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.CAR_101, 100, 0, TrackInfo.MISSION_TYPE.NONE, string.Empty, TrackInfo.MISSION_TYPE.NONE, string.Empty, SItemData.PART_TYPE.NONE, 0));

        // STORY_RACE1
        career.Add (new TrackInfo (101, 1, trackSet[3], 100, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.CAR_101, 400, 0, TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.WEAPON, 300));
        // The first argument is the entry id. Its hundreds digit matches the second argument, for
        // example 102 gives 1 and 212 gives 2, while the lone entry with id 1 uses 0. Within each
        // numbered block the ninth and tenth arguments stay fixed: 400 and 0 here, then 450/40,
        // 500/80, 550/120, 600/170 and 650/210 in the later blocks.
        career.Add (new TrackInfo (102, 1, trackSet[4], 0, 8, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.OVERTAKE, "3", SItemData.PART_TYPE.WEAPON, 200));
        // Localization.Get runs once per GET_ITEM entry while the constructor runs. The text
        // passed in is therefore the one for the language active at that moment. This entry also
        // carries a CLASS_E constraint, where every other entry in this block after 101 uses NONE.
        career.Add (new TrackInfo (103, 1, trackSet[2], 0, 6, 1, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.CLASS_E, 400, 0, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.NONE, 100));
        // A KILL_SPECIFIC_RACER target is a racer's name taken from the roster. Every other mission
        // target is a number written as a string, for example "3" for OVERTAKE or "130" for
        // RACE_TIME. Anything that reads these targets back has to parse them from text.
        career.Add (new TrackInfo (104, 1, trackSet[4], 0, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.OVERTAKE, "3", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[3].name, SItemData.PART_TYPE.WEAPON, 600));
        // In this block the fourth argument steps 100 on 101, 0 on 102 to 106, 110 on 107 to 109
        // and 120 on 110 to 112. Later blocks follow a similar stepping pattern.
        career.Add (new TrackInfo (105, 1, trackSet[3], 0, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.NONE, 200));
        // An ELIMINATION entry keeps 8 in its fifth argument. That value is not tied to the race
        // type: several other ELIMINATION entries, such as 112, use 5.
        career.Add (new TrackInfo (106, 1, trackSet[2], 0, 8, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[2].name, SItemData.PART_TYPE.UTIL, 141));
        career.Add (new TrackInfo (107, 1, trackSet[3], 110, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.NONE, 200));
        // RACE_TIME sits in the first mission slot here with "130". Entry 210 uses the same target
        // in the second slot, so either slot accepts any mission type.
        career.Add (new TrackInfo (108, 1, trackSet[4], 110, 8, 1, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.RACE_TIME, "130", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 111));
        // Both mission slots name racers here, taken from roster keys 1 and 2. Entries 512 and 612
        // repeat exactly this pair.
        career.Add (new TrackInfo (109, 1, trackSet[2], 110, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[1].name, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[2].name, SItemData.PART_TYPE.WEAPON, 400));
        career.Add (new TrackInfo (110, 1, trackSet[3], 120, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.NONE, 200));
        // This is the one entry in the table that uses REMAIN_AP, with target "50". Its first
        // target reads roster key 7, which must exist in the roster.
        career.Add (new TrackInfo (111, 1, trackSet[4], 120, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[7].name, TrackInfo.MISSION_TYPE.REMAIN_AP, "50", SItemData.PART_TYPE.WEAPON, 500));
        // This closes block 1 with the fifth argument at 5 on an ELIMINATION race, the lowest
        // value that argument takes anywhere in the table.
        career.Add (new TrackInfo (112, 1, trackSet[2], 120, 5, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 400, 0, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[1].name, TrackInfo.MISSION_TYPE.OVERTAKE, "4", SItemData.PART_TYPE.UTIL, 101));

        // STORY_RACE2
        career.Add (new TrackInfo (201, 2, trackSet[5], 200, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.WEAPON, 105));
        // Block 2 moves to 450 and 40 in the ninth and tenth arguments. This entry is the first to
        // use track key 7.
        career.Add (new TrackInfo (202, 2, trackSet[7], 200, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.OVERTAKE, "3", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (203, 2, trackSet[2], 200, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 131));
        career.Add (new TrackInfo (204, 2, trackSet[4], 200, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[3].name, SItemData.PART_TYPE.WEAPON, 700));
        career.Add (new TrackInfo (205, 2, trackSet[2], 200, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.OVERTAKE, "4", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 121));
        career.Add (new TrackInfo (206, 2, trackSet[3], 200, 5, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (207, 2, trackSet[5], 210, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.OVERTAKE, "5", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.WEAPON, 610));
        // Roster key 100 is read here and again in entry 404. It lies far outside the 0 to 7 range
        // the other entries use, so the roster must define that key separately.
        career.Add (new TrackInfo (208, 2, trackSet[7], 210, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[100].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (209, 2, trackSet[4], 210, 8, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.UTIL, 102));
        // The first mission is GET_ITEM and the second is RACE_TIME "130", the reverse of entry
        // 108's slot use. The fifth argument is 6.
        career.Add (new TrackInfo (210, 2, trackSet[3], 220, 6, 1, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RACE_TIME, "130", SItemData.PART_TYPE.NONE, 400));
        career.Add (new TrackInfo (211, 2, trackSet[5], 220, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 450, 40, TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "20", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.UTIL, 142));
        // The block ends with a CLASS_D constraint, just as block 3 ends with CLASS_C at entry
        // 312. No entry from 401 onward sets a constraint.
        career.Add (new TrackInfo (212, 2, trackSet[7], 220, 8, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.CLASS_D, 450, 40, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.WEAPON, 310));

        // STORY_RACE3
        career.Add (new TrackInfo (301, 3, trackSet[1], 300, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.OVERTAKE, "5", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.WEAPON, 210));
        // Block 3 moves to 500 and 80. Entry 301 above is the first to use track key 1, and this
        // entry is the first to use key 6.
        career.Add (new TrackInfo (302, 3, trackSet[6], 300, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.UTIL, 132));
        career.Add (new TrackInfo (303, 3, trackSet[7], 300, 7, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.NONE, 200));
        // GET_ITEM in this block is again paired with SPEED races. In the whole table only entries
        // 401 and 412 pair it with a NORMAL race.
        career.Add (new TrackInfo (304, 3, trackSet[2], 300, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.WEAPON, 410));
        career.Add (new TrackInfo (305, 3, trackSet[5], 300, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.UTIL, 161));
        career.Add (new TrackInfo (306, 3, trackSet[6], 300, 8, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.NONE, 200));
        // From here to 312 the fourth argument is 310, following the 300 used on 301 to 306.
        career.Add (new TrackInfo (307, 3, trackSet[1], 310, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.OVERTAKE, "5", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.WEAPON, 510));
        career.Add (new TrackInfo (308, 3, trackSet[2], 310, 5, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.UTIL, 122));
        career.Add (new TrackInfo (309, 3, trackSet[6], 310, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "20", SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (310, 3, trackSet[2], 310, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (311, 3, trackSet[1], 310, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.UTIL, 143));
        // CLASS_C is the last class constraint in the table. Blocks 1 to 3 carry E, D and C in
        // that order.
        career.Add (new TrackInfo (312, 3, trackSet[4], 310, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.CLASS_C, 500, 80, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.NONE, 200));

        // STORY_RACE4
        career.Add (new TrackInfo (401, 4, trackSet[2], 400, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.NONE, 200));
        // Block 4 moves to 550 and 120. This entry is the first with a KILL_RACERS target of "2";
        // all the ones before it use "1". Because targets are text, a reader sees "2" here, not a
        // number.
        career.Add (new TrackInfo (402, 4, trackSet[3], 400, 5, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "2", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 112));
        career.Add (new TrackInfo (403, 4, trackSet[5], 400, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "20", SItemData.PART_TYPE.NONE, 200));
        // Second use of roster key 100, which is read for the target name while the constructor
        // runs.
        career.Add (new TrackInfo (404, 4, trackSet[7], 400, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[100].name, SItemData.PART_TYPE.WEAPON, 320));
        career.Add (new TrackInfo (405, 4, trackSet[3], 400, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (406, 4, trackSet[5], 400, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "20", SItemData.PART_TYPE.UTIL, 133));
        career.Add (new TrackInfo (407, 4, trackSet[1], 400, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.WEAPON, 420));
        career.Add (new TrackInfo (408, 4, trackSet[2], 400, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.NONE, 200));
        // The fourth argument changes from 400 to 410 here and stays there until 412.
        career.Add (new TrackInfo (409, 4, trackSet[3], 410, 8, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "2", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 162));
        career.Add (new TrackInfo (410, 4, trackSet[6], 410, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.WEAPON, 800));
        career.Add (new TrackInfo (411, 4, trackSet[2], 410, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.NONE, 200));
        // A NORMAL race with GET_ITEM, so the mission type does not depend on the race type. It
        // closes block 4 with the twelfth entry.
        career.Add (new TrackInfo (412, 4, trackSet[3], 410, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 550, 120, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.UTIL, 151));

        // STORY_RACE5
        career.Add (new TrackInfo (501, 5, trackSet[3], 500, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.NONE, 200));
        // Block 5 moves to 600 and 170. Its fourth argument is 500 in every entry, with no
        // stepping within the block.
        career.Add (new TrackInfo (502, 5, trackSet[4], 500, 8, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.UTIL, 123));
        career.Add (new TrackInfo (503, 5, trackSet[2], 500, 6, 1, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.WEAPON, 115));
        career.Add (new TrackInfo (504, 5, trackSet[5], 500, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.WEAPON, 105));
        career.Add (new TrackInfo (505, 5, trackSet[7], 500, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.OVERTAKE, "3", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (506, 5, trackSet[2], 500, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 131));
        career.Add (new TrackInfo (507, 5, trackSet[4], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[3].name, SItemData.PART_TYPE.WEAPON, 620));
        career.Add (new TrackInfo (508, 5, trackSet[3], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.NONE, 200));
        // An ELIMINATION entry with 8 in the fifth argument, paired with a racer target from
        // roster key 2.
        career.Add (new TrackInfo (509, 5, trackSet[2], 500, 8, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[2].name, SItemData.PART_TYPE.UTIL, 113));
        career.Add (new TrackInfo (510, 5, trackSet[3], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.WEAPON, 810));
        career.Add (new TrackInfo (511, 5, trackSet[4], 500, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 163));
        // Both mission slots name racers, from roster keys 1 and 2, which repeats the pair from
        // entry 109.
        career.Add (new TrackInfo (512, 5, trackSet[2], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[1].name, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[2].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (513, 5, trackSet[3], 500, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.NONE, 200));
        // Roster key 7 leads here, and the KILL_RACERS target has moved to the second slot.
        career.Add (new TrackInfo (514, 5, trackSet[4], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[7].name, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", SItemData.PART_TYPE.WEAPON, 520));
        // Block 5 has fifteen entries, 501 to 515, where blocks 1 to 4 have twelve. This last one
        // pairs a racer target with KILL_RACERS "2" and sets the fifth argument to 5.
        career.Add (new TrackInfo (515, 5, trackSet[5], 500, 5, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 600, 170, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[1].name, TrackInfo.MISSION_TYPE.KILL_RACERS, "2", SItemData.PART_TYPE.UTIL, 152));

        // STORY_RACE6
        career.Add (new TrackInfo (601, 6, trackSet[2], 500, 6, 1, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.NONE, 200));
        // Block 6 moves to 650 and 210. It keeps 500 in the fourth argument, the same value as
        // block 5, instead of stepping up by 100 as the earlier blocks do.
        career.Add (new TrackInfo (602, 6, trackSet[4], 500, 8, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.UTIL, 200));
        career.Add (new TrackInfo (603, 6, trackSet[3], 500, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.WEAPON, 115));
        career.Add (new TrackInfo (604, 6, trackSet[1], 500, 7, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.OVERTAKE, "5", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.WEAPON, 210));
        career.Add (new TrackInfo (605, 6, trackSet[6], 500, 7, 1, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.UTIL, 132));
        // An ELIMINATION race on track key 7 with the fifth argument at 7, targeting roster key 4
        // in the second slot.
        career.Add (new TrackInfo (606, 6, trackSet[7], 500, 7, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[4].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (607, 6, trackSet[4], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[3].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (608, 6, trackSet[3], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.CONTINUOUS_HITS, "10", SItemData.PART_TYPE.WEAPON, 710));
        career.Add (new TrackInfo (609, 6, trackSet[2], 500, 8, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[2].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (610, 6, trackSet[3], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[0].name, SItemData.PART_TYPE.NONE, 200));
        career.Add (new TrackInfo (611, 6, trackSet[4], 500, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "3", SItemData.PART_TYPE.UTIL, 153));
        // A double racer target again, from roster keys 1 and 2. Both names must exist in the
        // roster when the constructor runs.
        career.Add (new TrackInfo (612, 6, trackSet[2], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[1].name, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[2].name, SItemData.PART_TYPE.WEAPON, 200));
        career.Add (new TrackInfo (613, 6, trackSet[3], 500, 8, 2, TrackInfo.RACE_TYPE.SPEED, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.GET_ITEM, Localization.Get ("LB_MISSION_ITEM"), TrackInfo.MISSION_TYPE.RAM_VEHICLES, "5", SItemData.PART_TYPE.NONE, 200));
        // Roster key 7 in the first slot with KILL_RACERS "1" second, the same slot pattern as
        // entry 514.
        career.Add (new TrackInfo (614, 6, trackSet[4], 500, 8, 2, TrackInfo.RACE_TYPE.NORMAL, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[7].name, TrackInfo.MISSION_TYPE.KILL_RACERS, "1", SItemData.PART_TYPE.WEAPON, 820));
        // This is the final Add call, so id 615 ends up at the last index of the list. It repeats
        // entry 515's mission pattern with track key 6.
        career.Add (new TrackInfo (615, 6, trackSet[6], 500, 5, 2, TrackInfo.RACE_TYPE.ELIMINATION, TrackInfo.CONSTRAINT.NONE, 650, 210, TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER, srcPlayerInfo[1].name, TrackInfo.MISSION_TYPE.KILL_RACERS, "2", SItemData.PART_TYPE.NONE, 500));
    }
}
