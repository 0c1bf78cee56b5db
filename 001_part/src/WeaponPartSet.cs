/*
 * Fills a dictionary of weapon part definitions, keyed by integer uid, entirely from literal
 * values in the constructor. Each entry is a WeaponPartInfo built from a string, three integers, a
 * WeaponPartInfo.DirectionType value, a list of WeaponUpgradeInfo rows, three more integers and
 * three strings. Most parts get their own five-row list, while the Backward parts and the entries
 * from uid 1100 up share one empty list. Nothing is read from outside, so every new instance
 * rebuilds all 32 entries, and callers reach them only through the public dataSet field.
 */
using System.Collections.Generic;



public class WeaponPartSet
{
    /// <summary>
    /// uid를 key로 갖는다
    /// </summary>
    public Dictionary<int, WeaponPartInfo > dataSet = new Dictionary<int, WeaponPartInfo>();
    /// <summary>
    /// Every entry goes in through Dictionary.Add, which throws ArgumentException for a key already
    /// present, so a new part needs a uid not used here or construction fails. Uids fall into
    /// ranges: 1 to 5 first, then families in the 100s through 800s with two or three variants
    /// each, then entries from 1100 up.
    /// </summary>
    public WeaponPartSet()
    {
        // One empty list object is passed as the upgrade argument to all ten parts added without
        // rows: uids 3, 600, 610, 620, 700, 710, 1100, 1400, 1410 and 1420. Those same ten entries
        // also pass 0, 0, 0 as the three integers after the list.
        List<WeaponUpgradeInfo> dummyUpgradeInfos = new List<WeaponUpgradeInfo>();

        //MG 중
        List<WeaponUpgradeInfo> upgradeInfo1 = new List<WeaponUpgradeInfo>();
        // Rows are appended in order, so a row's position in the list, 0 to 4, is its index. In
        // every list in this constructor, the row at index 0 has 0 as its second, fourth and sixth
        // argument.
        upgradeInfo1.Add(new WeaponUpgradeInfo(100, 0, 200, 0, 100, 0));
        upgradeInfo1.Add(new WeaponUpgradeInfo(110, 20, 210, 20, 90, 20));
        upgradeInfo1.Add(new WeaponUpgradeInfo(120, 30, 220, 30, 80, 30));
        upgradeInfo1.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo1.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        // Keys 1 to 5 all end with the literal sentence "This is a test weapon.", and the four of
        // them that have upgrade rows pass 4, 4, 4 after the list.
        dataSet.Add(1, new WeaponPartInfo("MG M01", 50, 100, 200, WeaponPartInfo.DirectionType.Foward, upgradeInfo1, 4, 4, 4,
            "MachineGun1", "machinegun1", "This is a test weapon."));

        //CANNON 중
        List<WeaponUpgradeInfo> upgradeInfo2 = new List<WeaponUpgradeInfo>();
        // Repeats upgradeInfo1 row for row but lives in a separate List object, as do upgradeInfo4
        // and upgradeInfo5, so editing one of these four lists leaves the others unchanged.
        upgradeInfo2.Add(new WeaponUpgradeInfo(100, 0, 200, 0, 100, 0));
        upgradeInfo2.Add(new WeaponUpgradeInfo(110, 20, 210, 20, 90, 20));
        upgradeInfo2.Add(new WeaponUpgradeInfo(120, 30, 220, 30, 80, 30));
        upgradeInfo2.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo2.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        dataSet.Add(2, new WeaponPartInfo("Cannon", 50, 100, 200, WeaponPartInfo.DirectionType.Foward, upgradeInfo2, 4, 4, 4,
            "Cannon", "shotgun1", "This is a test weapon."));

        //MINE BOX 중
        dataSet.Add(3, new WeaponPartInfo("MineBox", 50, 100, 200, WeaponPartInfo.DirectionType.Backward, dummyUpgradeInfos, 0, 0, 0,
            "MineBox", "mine", "This is a test weapon."));

        //MISSILE LAUNCHER 3 중
        List<WeaponUpgradeInfo> upgradeInfo4 = new List<WeaponUpgradeInfo>();
        upgradeInfo4.Add(new WeaponUpgradeInfo(100, 0, 200, 0, 100, 0));
        upgradeInfo4.Add(new WeaponUpgradeInfo(110, 20, 210, 20, 90, 20));
        upgradeInfo4.Add(new WeaponUpgradeInfo(120, 30, 220, 30, 80, 30));
        upgradeInfo4.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo4.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        dataSet.Add(4, new WeaponPartInfo("ML-3", 50, 100, 200, WeaponPartInfo.DirectionType.Foward, upgradeInfo4, 4, 4, 4,
        "missile_launcher3", "missilelauncher2", "This is a test weapon."));

        //MISSILE LAUNCHER 1 중
        List<WeaponUpgradeInfo> upgradeInfo5 = new List<WeaponUpgradeInfo>();
        upgradeInfo5.Add(new WeaponUpgradeInfo(100, 0, 200, 0, 100, 0));
        upgradeInfo5.Add(new WeaponUpgradeInfo(110, 20, 210, 20, 90, 20));
        upgradeInfo5.Add(new WeaponUpgradeInfo(120, 30, 220, 30, 80, 30));
        upgradeInfo5.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo5.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        // Trailing strings can repeat across entries: key 5's "missilelauncher1" also appears at
        // uid 500, and key 4's "missilelauncher2" appears at uid 510. Such a string therefore does
        // not identify a single part.
        dataSet.Add(5, new WeaponPartInfo("ML-1", 50, 100, 200, WeaponPartInfo.DirectionType.Foward, upgradeInfo5, 4, 4, 4,
        "missile_launcher", "missilelauncher1", "This is a test weapon."));

        //----------- 이쯤부터 진짜 쓰는 무기 -------------//
        //-------------- MG 3개 ------------//
        List<WeaponUpgradeInfo> upgradeInfo100 = new List<WeaponUpgradeInfo>();
        // The literal 00 is a plain decimal 0 in C#; a leading zero does not make it octal.
        upgradeInfo100.Add(new WeaponUpgradeInfo(200, 0, 200, 00, 50, 0));
        upgradeInfo100.Add(new WeaponUpgradeInfo(220, 300, 230, 300, 50, 20));
        upgradeInfo100.Add(new WeaponUpgradeInfo(240, 600, 260, 600, 50, 30));
        upgradeInfo100.Add(new WeaponUpgradeInfo(260, 900, 230, 900, 50, 40));
        upgradeInfo100.Add(new WeaponUpgradeInfo(280, 1200, 240, 1200, 50, 50));
        // From uid 100 on, the last argument is an upper-case identifier such as "WEAPON_MG_001"
        // instead of the sentence used for keys 1 to 5.
        dataSet.Add(100, new WeaponPartInfo("MG-001", 50, 500, 1000, WeaponPartInfo.DirectionType.Foward, upgradeInfo100, 2, 2, 0,
            "MachineGun1", "machinegun1", "WEAPON_MG_001"));
        // Uids within a family are not evenly spaced: this group uses 100, 105 and 115 while later
        // families step by 10, so a variant's uid cannot be computed as a base plus a fixed step.
        List<WeaponUpgradeInfo> upgradeInfo105 = new List<WeaponUpgradeInfo>();
        upgradeInfo105.Add(new WeaponUpgradeInfo(210, 0, 200, 00, 100, 0));
        upgradeInfo105.Add(new WeaponUpgradeInfo(230, 300, 230, 300, 80, 20));
        upgradeInfo105.Add(new WeaponUpgradeInfo(250, 600, 260, 600, 80, 30));
        upgradeInfo105.Add(new WeaponUpgradeInfo(260, 900, 230, 900, 80, 40));
        upgradeInfo105.Add(new WeaponUpgradeInfo(240, 1200, 240, 1200, 80, 50));
        dataSet.Add(105, new WeaponPartInfo("MG-010", 80, 2000, 3000, WeaponPartInfo.DirectionType.Foward, upgradeInfo105, 2, 2, 1,
            "MachineGun2", "machinegun2", "WEAPON_MG_010"));
        List<WeaponUpgradeInfo> upgradeInfo115 = new List<WeaponUpgradeInfo>();
        upgradeInfo115.Add(new WeaponUpgradeInfo(220, 0, 200, 00, 130, 0));
        upgradeInfo115.Add(new WeaponUpgradeInfo(240, 300, 230, 300, 110, 20));
        upgradeInfo115.Add(new WeaponUpgradeInfo(260, 600, 260, 600, 100, 30));
        upgradeInfo115.Add(new WeaponUpgradeInfo(260, 900, 230, 900, 100, 40));
        upgradeInfo115.Add(new WeaponUpgradeInfo(280, 1200, 240, 1200, 100, 50));
        dataSet.Add(115, new WeaponPartInfo("MG-012", 100, 3000, 6000, WeaponPartInfo.DirectionType.Foward, upgradeInfo115, 2, 2, 1,
            "MachineGun3", "machinegun3", "WEAPON_MG_012"));

        //----------- RMG 3개 ------------//
        List<WeaponUpgradeInfo> upgradeInfo200 = new List<WeaponUpgradeInfo>();
        // Across the rows the first argument rises by 10 and the third by 2 per index. For
        // example, index 2 is (260, 600, 14, ...), that is index 0's 240 + 2×10 and 10 + 2×2.
        upgradeInfo200.Add(new WeaponUpgradeInfo(240, 0, 10, 00, 80, 0));
        upgradeInfo200.Add(new WeaponUpgradeInfo(250, 300, 12, 300, 80, 20));
        upgradeInfo200.Add(new WeaponUpgradeInfo(260, 600, 14, 600, 80, 30));
        upgradeInfo200.Add(new WeaponUpgradeInfo(270, 600, 16, 900, 80, 40));
        upgradeInfo200.Add(new WeaponUpgradeInfo(280, 1200, 18, 1200, 80, 50));
        dataSet.Add(200, new WeaponPartInfo("RMG-7", 80, 1500, 3000, WeaponPartInfo.DirectionType.Foward, upgradeInfo200, 2, 2, 1,
            "bazooka1", "bazooka1", "WEAPON_RMG_7"));
        List<WeaponUpgradeInfo> upgradeInfo210 = new List<WeaponUpgradeInfo>();
        upgradeInfo210.Add(new WeaponUpgradeInfo(240, 0, 10, 00, 120, 0));
        // Lists that look alike can differ in a single value: this row ends in 300 where
        // upgradeInfo200's row 1 ends in 20, so each list has to be edited on its own.
        upgradeInfo210.Add(new WeaponUpgradeInfo(250, 300, 12, 300, 100, 300));
        upgradeInfo210.Add(new WeaponUpgradeInfo(260, 600, 14, 600, 80, 30));
        upgradeInfo210.Add(new WeaponUpgradeInfo(270, 600, 16, 900, 80, 40));
        upgradeInfo210.Add(new WeaponUpgradeInfo(280, 1200, 18, 1200, 80, 50));
        dataSet.Add(210, new WeaponPartInfo("RMG-10", 100, 2500, 5000, WeaponPartInfo.DirectionType.Foward, upgradeInfo210, 2, 2, 1,
            "bazooka2", "bazooka2", "WEAPON_RMG_10"));
        List<WeaponUpgradeInfo> upgradeInfo220 = new List<WeaponUpgradeInfo>();
        upgradeInfo220.Add(new WeaponUpgradeInfo(240, 0, 10, 00, 130, 0));
        upgradeInfo220.Add(new WeaponUpgradeInfo(250, 300, 12, 300, 110, 300));
        upgradeInfo220.Add(new WeaponUpgradeInfo(260, 600, 14, 600, 80, 30));
        upgradeInfo220.Add(new WeaponUpgradeInfo(270, 600, 16, 900, 80, 40));
        upgradeInfo220.Add(new WeaponUpgradeInfo(280, 1200, 18, 1200, 80, 50));
        dataSet.Add(220, new WeaponPartInfo("SP-CANNON", 120, 3500, 7000, WeaponPartInfo.DirectionType.Foward, upgradeInfo220, 2, 2, 1,
            "bazooka3", "bazooka3", "WEAPON_SP_CANNON"));

        //------------ SHOTGUN 3개 ----------//
        List<WeaponUpgradeInfo> upgradeInfo300 = new List<WeaponUpgradeInfo>();
        // In the 200s, 300s and 400s families, the three lists agree in the first four arguments
        // of every row and match completely in rows 2 to 4. Within a family, only the fifth and
        // sixth arguments of rows 0 and 1 tell the variants apart.
        upgradeInfo300.Add(new WeaponUpgradeInfo(200, 0, 18, 0, 60, 0));
        upgradeInfo300.Add(new WeaponUpgradeInfo(210, 300, 20, 300, 90, 20));
        upgradeInfo300.Add(new WeaponUpgradeInfo(220, 600, 22, 600, 80, 30));
        upgradeInfo300.Add(new WeaponUpgradeInfo(230, 40, 24, 40, 70, 40));
        upgradeInfo300.Add(new WeaponUpgradeInfo(240, 50, 26, 50, 60, 50));
        dataSet.Add(300, new WeaponPartInfo("SH-02", 60, 1000, 2000, WeaponPartInfo.DirectionType.Foward, upgradeInfo300, 2, 2, 0,
            "shotgun1", "shotgun1", "WEAPON_SH_02"));
        List<WeaponUpgradeInfo> upgradeInfo310 = new List<WeaponUpgradeInfo>();
        upgradeInfo310.Add(new WeaponUpgradeInfo(200, 0, 18, 0, 90, 0));
        upgradeInfo310.Add(new WeaponUpgradeInfo(210, 300, 20, 300, 70, 300));
        upgradeInfo310.Add(new WeaponUpgradeInfo(220, 600, 22, 600, 80, 30));
        upgradeInfo310.Add(new WeaponUpgradeInfo(230, 40, 24, 40, 70, 40));
        upgradeInfo310.Add(new WeaponUpgradeInfo(240, 50, 26, 50, 60, 50));
        dataSet.Add(310, new WeaponPartInfo("SH-03", 80, 2000, 4000, WeaponPartInfo.DirectionType.Foward, upgradeInfo310, 2, 2, 1,
            "shotgun2", "shotgun2", "WEAPON_SH_03"));
        List<WeaponUpgradeInfo> upgradeInfo320 = new List<WeaponUpgradeInfo>();
        upgradeInfo320.Add(new WeaponUpgradeInfo(200, 0, 18, 0, 120, 0));
        upgradeInfo320.Add(new WeaponUpgradeInfo(210, 300, 20, 300, 100, 300));
        upgradeInfo320.Add(new WeaponUpgradeInfo(220, 600, 22, 600, 80, 30));
        upgradeInfo320.Add(new WeaponUpgradeInfo(230, 40, 24, 40, 70, 40));
        upgradeInfo320.Add(new WeaponUpgradeInfo(240, 50, 26, 50, 60, 50));
        dataSet.Add(320, new WeaponPartInfo("SH-03M", 100, 3000, 6000, WeaponPartInfo.DirectionType.Foward, upgradeInfo320, 2, 2, 1,
            "shotgun3", "shotgun3", "WEAPON_SH_03M"));

        //------------ RIFLE 3개 ----------//
        List<WeaponUpgradeInfo> upgradeInfo400 = new List<WeaponUpgradeInfo>();
        upgradeInfo400.Add(new WeaponUpgradeInfo(250, 0, 30, 0, 70, 0));
        upgradeInfo400.Add(new WeaponUpgradeInfo(260, 300, 40, 300, 90, 20));
        upgradeInfo400.Add(new WeaponUpgradeInfo(270, 600, 50, 600, 80, 30));
        upgradeInfo400.Add(new WeaponUpgradeInfo(250, 40, 230, 40, 70, 40));
        upgradeInfo400.Add(new WeaponUpgradeInfo(250, 50, 240, 50, 60, 50));
        dataSet.Add(400, new WeaponPartInfo("RF-01S", 70, 1500, 3000, WeaponPartInfo.DirectionType.Foward, upgradeInfo400, 2, 2, 0,
            "rifle1", "rifle1", "WEAPON_RF_01S"));
        List<WeaponUpgradeInfo> upgradeInfo410 = new List<WeaponUpgradeInfo>();
        upgradeInfo410.Add(new WeaponUpgradeInfo(250, 0, 30, 0, 100, 0));
        upgradeInfo410.Add(new WeaponUpgradeInfo(260, 300, 40, 300, 80, 300));
        upgradeInfo410.Add(new WeaponUpgradeInfo(270, 600, 50, 600, 80, 30));
        upgradeInfo410.Add(new WeaponUpgradeInfo(250, 40, 230, 40, 70, 40));
        upgradeInfo410.Add(new WeaponUpgradeInfo(250, 50, 240, 50, 60, 50));
        dataSet.Add(410, new WeaponPartInfo("RF-02A", 90, 2500, 5000, WeaponPartInfo.DirectionType.Foward, upgradeInfo410, 2, 2, 1,
            "rifle2", "rifle2", "WEAPON_RF_02A"));
        List<WeaponUpgradeInfo> upgradeInfo420 = new List<WeaponUpgradeInfo>();
        upgradeInfo420.Add(new WeaponUpgradeInfo(250, 0, 30, 0, 120, 0));
        upgradeInfo420.Add(new WeaponUpgradeInfo(260, 300, 40, 300, 100, 300));
        upgradeInfo420.Add(new WeaponUpgradeInfo(270, 600, 50, 600, 80, 30));
        upgradeInfo420.Add(new WeaponUpgradeInfo(250, 40, 230, 40, 70, 40));
        upgradeInfo420.Add(new WeaponUpgradeInfo(250, 50, 240, 50, 60, 50));
        dataSet.Add(420, new WeaponPartInfo("RF-03", 100, 3500, 8000, WeaponPartInfo.DirectionType.Foward, upgradeInfo420, 2, 2, 1,
            "rifle3", "rifle3", "WEAPON_RF_03"));

        //------------ MISSILE 3개 ------//
        List<WeaponUpgradeInfo> upgradeInfo500 = new List<WeaponUpgradeInfo>();
        // Across 500, 510 and 520 the first four arguments match row for row, and rows 3 and 4
        // match completely. The variants differ only in the fifth argument of rows 0 to 2 and the
        // sixth argument of row 2.
        upgradeInfo500.Add(new WeaponUpgradeInfo(80, 0, 10, 0, 120, 0));
        upgradeInfo500.Add(new WeaponUpgradeInfo(90, 300, 12, 300, 100, 300));
        upgradeInfo500.Add(new WeaponUpgradeInfo(120, 30, 14, 600, 80, 30));
        upgradeInfo500.Add(new WeaponUpgradeInfo(130, 40, 16, 900, 70, 40));
        upgradeInfo500.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        // Among the parts with upgrade rows from uid 100 up, only this family passes 1 rather than
        // 2 as the first integer after the list.
        dataSet.Add(500, new WeaponPartInfo("Sparrow-1", 100, 2000, 4000, WeaponPartInfo.DirectionType.Foward, upgradeInfo500, 1, 2, 1,
            "missileLauncher1", "missilelauncher1", "WEAPON_SPARROW_1"));
        List<WeaponUpgradeInfo> upgradeInfo510 = new List<WeaponUpgradeInfo>();
        upgradeInfo510.Add(new WeaponUpgradeInfo(80, 0, 10, 0, 180, 0));
        upgradeInfo510.Add(new WeaponUpgradeInfo(90, 300, 12, 300, 150, 300));
        upgradeInfo510.Add(new WeaponUpgradeInfo(120, 30, 14, 600, 130, 600));
        upgradeInfo510.Add(new WeaponUpgradeInfo(130, 40, 16, 900, 70, 40));
        upgradeInfo510.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        dataSet.Add(510, new WeaponPartInfo("Sparrow-1B", 150, 3500, 5000, WeaponPartInfo.DirectionType.Foward, upgradeInfo510, 1, 2, 2,
            "missileLauncher2", "missilelauncher2", "WEAPON_SPARROW_1B"));
        List<WeaponUpgradeInfo> upgradeInfo520 = new List<WeaponUpgradeInfo>();
        upgradeInfo520.Add(new WeaponUpgradeInfo(80, 0, 10, 0, 200, 0));
        upgradeInfo520.Add(new WeaponUpgradeInfo(90, 300, 12, 300, 180, 300));
        upgradeInfo520.Add(new WeaponUpgradeInfo(120, 30, 14, 600, 160, 600));
        upgradeInfo520.Add(new WeaponUpgradeInfo(130, 40, 16, 900, 70, 40));
        upgradeInfo520.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        dataSet.Add(520, new WeaponPartInfo("Blitz-M", 200, 4500, 9000, WeaponPartInfo.DirectionType.Foward, upgradeInfo520, 1, 2, 2,
            "missileLauncher3", "missilelauncher3", "WEAPON_BLITZ_M"));

        //------------ MINE 3개 --------//
        dataSet.Add(600, new WeaponPartInfo("Mine-01", 80, 800, 1000, WeaponPartInfo.DirectionType.Backward, dummyUpgradeInfos, 0, 0, 0,
            "MineBox", "mine", "WEAPON_MINE_01"));
        // From uid 100 up, the 600s and 700s groups are the only parts passed
        // DirectionType.Backward, and none of them has upgrade rows.
        dataSet.Add(610, new WeaponPartInfo("Mine-01B", 100, 1000, 2000, WeaponPartInfo.DirectionType.Backward, dummyUpgradeInfos, 0, 0, 0,
            "MineBox2", "mine", "WEAPON_MINE_01B"));
        dataSet.Add(620, new WeaponPartInfo("AT-Mine", 150, 2000, 5000, WeaponPartInfo.DirectionType.Backward, dummyUpgradeInfos, 0, 0, 0,
            "MineBox3", "mine", "AT_MINE"));

        //------------ SpreadMine 2개 --------//
        dataSet.Add(700, new WeaponPartInfo("SP-Mine", 100, 1500, 4000, WeaponPartInfo.DirectionType.Backward, dummyUpgradeInfos, 0, 0, 0,
            "SpreadMine", "sphere_mine", "WEAPON_SP_MINE"));
        // This group has two entries, so there is no uid 720.
        dataSet.Add(710, new WeaponPartInfo("SP-Mine II", 150, 3000, 4000, WeaponPartInfo.DirectionType.Backward, dummyUpgradeInfos, 0, 0, 0,
            "SpreadMine2", "sphere_mine", "WEAPON_SP_MINE2"));

        //------------ MRL 3개 --------//
        List<WeaponUpgradeInfo> upgradeInfo800 = new List<WeaponUpgradeInfo>();
        // As with the 500s lists, the three lists in this family share the first four arguments of
        // each row and all of rows 3 and 4. They differ only in the fifth argument of rows 0 to 2
        // and the sixth of rows 1 and 2.
        upgradeInfo800.Add(new WeaponUpgradeInfo(200, 0, 10, 0, 120, 0));
        upgradeInfo800.Add(new WeaponUpgradeInfo(210, 20, 12, 300, 90, 20));
        upgradeInfo800.Add(new WeaponUpgradeInfo(220, 30, 14, 600, 80, 30));
        upgradeInfo800.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo800.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        dataSet.Add(800, new WeaponPartInfo("MRL-1", 120, 2000, 3000, WeaponPartInfo.DirectionType.Foward, upgradeInfo800, 2, 2, 0,
            "mrl1", "mrl1", "MRL_1"));
        List<WeaponUpgradeInfo> upgradeInfo810 = new List<WeaponUpgradeInfo>();
        upgradeInfo810.Add(new WeaponUpgradeInfo(200, 0, 10, 0, 160, 0));
        upgradeInfo810.Add(new WeaponUpgradeInfo(210, 20, 12, 300, 130, 300));
        upgradeInfo810.Add(new WeaponUpgradeInfo(220, 30, 14, 600, 80, 30));
        upgradeInfo810.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo810.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        dataSet.Add(810, new WeaponPartInfo("MRL-2", 150, 2000, 3000, WeaponPartInfo.DirectionType.Foward, upgradeInfo810, 2, 2, 1,
            "mrl2", "mrl2", "MRL_2"));
        List<WeaponUpgradeInfo> upgradeInfo820 = new List<WeaponUpgradeInfo>();
        upgradeInfo820.Add(new WeaponUpgradeInfo(200, 0, 10, 0, 200, 0));
        upgradeInfo820.Add(new WeaponUpgradeInfo(210, 20, 12, 300, 180, 300));
        upgradeInfo820.Add(new WeaponUpgradeInfo(220, 30, 14, 600, 160, 600));
        upgradeInfo820.Add(new WeaponUpgradeInfo(130, 40, 230, 40, 70, 40));
        upgradeInfo820.Add(new WeaponUpgradeInfo(140, 50, 240, 50, 60, 50));
        // Only uids 510, 520 and this one pass 2 as the last of the three integers after the list.
        // The other parts with rows from uid 100 up pass 0 or 1, and test keys 1, 2, 4 and 5 pass
        // 4.
        dataSet.Add(820, new WeaponPartInfo("MRL-3", 200, 5000, 3000, WeaponPartInfo.DirectionType.Foward, upgradeInfo820, 2, 2, 2,
            "mrl3", "mrl3", "MRL_3"));

        //------------ ENEMY 4개 --------//
        dataSet.Add(1100, new WeaponPartInfo("MG-001_ENEMY", 50, 500, 1000, WeaponPartInfo.DirectionType.Foward, dummyUpgradeInfos, 0, 0, 0,
            "MachineGun1_enemy", "machinegun1", "WEAPON_MG_001"));
        // Each uid from 1100 up is an earlier uid plus 1000 (1100 from 100, 1400 from 400, 1410
        // from 410, 1420 from 420). Each repeats that entry's second trailing string and last
        // string, but takes the shared empty list and 0, 0, 0 instead of upgrade rows.
        dataSet.Add(1400, new WeaponPartInfo("RF-01S_ENEMY", 70, 1500, 3000, WeaponPartInfo.DirectionType.Foward, dummyUpgradeInfos, 0, 0, 0,
            "rifle1_enemy", "rifle1", "WEAPON_RF_01S"));
        dataSet.Add(1410, new WeaponPartInfo("RF-02A", 90, 2500, 5000, WeaponPartInfo.DirectionType.Foward, dummyUpgradeInfos, 0, 0, 0,
            "rifle2", "rifle2", "WEAPON_RF_02A"));
        // This entry passes 4000 as its second integer where uid 420 passes 3500, so these entries
        // are not exact copies of the ones they mirror.
        dataSet.Add(1420, new WeaponPartInfo("RF-03", 100, 4000, 8000, WeaponPartInfo.DirectionType.Foward, dummyUpgradeInfos, 0, 0, 0,
            "rifle3", "rifle3", "WEAPON_RF_03"));

    }

}
