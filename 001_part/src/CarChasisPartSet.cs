/*
 * Builds, once per instance, a fixed table of 25 cars in the public dataSet dictionary, keyed by
 * an integer id. For each car the constructor first fills a list of UpgradeInfo rows, taking each
 * row's prices from the price ladder of that car's class block. It then passes that list to a new
 * CarChasisInfo, together with the class, name, numbers and strings, and adds the result under the
 * car's key. Keys 101–106 are class E, 201–206 D, 301–305 C, 401–404 B and 501–504 A, and each
 * block builds its own ladder before any of its cars. Nothing is read from outside, and the table
 * is complete when the constructor returns.
 */
using System.Collections.Generic;
// This info is more structural // This is data set for data driven game

public class CarChasisPartSet
{
    /// <summary>
    /// The field initializer runs before the constructor body, so this dictionary exists and is
    /// empty when the first Add below runs. Each new CarChasisPartSet gets its own dictionary with
    /// the same 25 entries. Because the field is public and mutable, any holder of the instance can
    /// add, replace or remove cars after construction.
    /// </summary>
    public Dictionary<int, CarChasisInfo> dataSet = new Dictionary<int, CarChasisInfo>();// it contains all the cars info and full cars and data also

    /// <summary>
    /// Fills dataSet in five class blocks. Every block follows the same three steps in the same
    /// order: build a six-entry price ladder, then for each car build its UpgradeInfo list, then
    /// add one CarChasisInfo under the car's key. A ladder must exist before any row that indexes
    /// into it. Ladders and upgrade lists are locals; only the objects built from them reach
    /// dataSet.
    /// </summary>
    public CarChasisPartSet()
    {
        //********** Specific prices for cars. Similar cars have similar pricing.
        List<int> baseLine02PriceList = new List<int>();
        // The ladder starts at 0, so any row that reads index 0 carries a price of zero in all six
        // of its price slots. Worked values: index 1 = 200, 2 = 400, 3 = 800, 4 = 1600, 5 = 3200.
        // Each entry after index 1 doubles the one before, so index i (for i ≥ 1) is 200 ×
        // 2^(i−1).
        baseLine02PriceList.Add(0);
        baseLine02PriceList.Add(200);
        baseLine02PriceList.Add(400);
        baseLine02PriceList.Add(800);
        baseLine02PriceList.Add(1600);
        // This sixth Add makes index 5 the highest valid index. Any row that reads
        // baseLine02PriceList[6] would throw ArgumentOutOfRangeException while the constructor
        // runs. A row added past the sixth must therefore reuse index 5, as the seventh rows in
        // later blocks do.
        baseLine02PriceList.Add(3200);

        // Each UpgradeInfo call takes twelve arguments as six value-and-price pairs. Odd positions
        // carry the row's own numbers, called the first to sixth value here. Even positions carry
        // a price read from the block's ladder, and within one row all six prices read the same
        // index. Rows are added in order, so in this list row n reads ladder index n. The ints are
        // read from the ladder when the row is built, so the local ladder list is not kept by
        // anything.
        List<UpgradeInfo> c01Upg = new List<UpgradeInfo>();

        // Row 0 reads index 0 of the ladder, so all six of its prices are 0. In this row the first
        // value is 280 and the second is 380. The second value sits exactly 100 above the first
        // here and in every later row outside the class A block.
        c01Upg.Add(new UpgradeInfo(280, baseLine02PriceList[0], 380, baseLine02PriceList[0], 170,
                                   baseLine02PriceList[0], 1.2f, baseLine02PriceList[0], 9.7f,
                                   baseLine02PriceList[0], 400,
                                   baseLine02PriceList[0])); //0                200            400              800               1600             3200
        // Row 1 reads index 1, so each price slot is 200. Trace: the first value moves from 280 to
        // 308, and the second from 380 to 408, which keeps the 100 gap. The sixth value moves from
        // 400 to 430.
        c01Upg.Add(new UpgradeInfo(308, baseLine02PriceList[1], 408, baseLine02PriceList[1], 175,
                                   baseLine02PriceList[1], 1.25f, baseLine02PriceList[1], 9.4f,
                                   baseLine02PriceList[1], 430,
                                   baseLine02PriceList[1])); //200
        // Row 2 reads index 2, so each price slot is 400. The fourth value goes 1.2f → 1.25f →
        // 1.3f across rows 0 to 2, and the fifth goes 9.7f → 9.4f → 9.1f.
        c01Upg.Add(new UpgradeInfo(316, baseLine02PriceList[2], 416, baseLine02PriceList[2], 180,
                                   baseLine02PriceList[2], 1.3f, baseLine02PriceList[2], 9.1f, baseLine02PriceList[2],
                                   460,
                                   baseLine02PriceList[2])); //400
        // Row 3 reads index 3, so each price slot is 800. The second value is 424, which is 324 +
        // 100.
        c01Upg.Add(new UpgradeInfo(324, baseLine02PriceList[3], 424, baseLine02PriceList[3], 185,
                                   baseLine02PriceList[3], 1.4f, baseLine02PriceList[3], 8.8f, baseLine02PriceList[3],
                                   490,
                                   baseLine02PriceList[3])); //800
        // Row 4 reads index 4, so each price slot is 1600. This is the second-highest ladder step.
        c01Upg.Add(new UpgradeInfo(332, baseLine02PriceList[4], 432, baseLine02PriceList[4], 190,
                                   baseLine02PriceList[4], 1.4f, baseLine02PriceList[4], 8.5f, baseLine02PriceList[4],
                                   420,
                                   baseLine02PriceList[4])); //1600
        // Row 5 reads index 5, so each price slot is 3200, the top of this ladder. c01Upg ends
        // here with six rows, so code that walks a car's rows must take the count from the list
        // and not assume six or seven.
        c01Upg.Add(new UpgradeInfo(320, baseLine02PriceList[5], 420, baseLine02PriceList[5], 195,
                                   baseLine02PriceList[5], 1.4f, baseLine02PriceList[5], 8.2f, baseLine02PriceList[5],
                                   450, baseLine02PriceList[5])); // 3200
        // Adds key 101. The argument order is: class, name, three numbers (950, 2000, 200), three
        // more (2, 1, 2), a comma-separated token string, the upgrade list, five integers (4, 4,
        // 3, 3, 0), and four strings. The four strings are an id, that id followed by "_shop", an
        // image name, and a description. This token string opens with a plain name token,
        // "car01_color1", before its #-prefixed hex tokens. Dictionary.Add throws
        // ArgumentException on a key already present; the exception leaves the constructor, and no
        // instance is returned.
        dataSet.Add(101, new CarChasisInfo(CarChasisInfo.CAR_CLASS.E, "TITUS", 950, 2000, 200,
                                           2, 1, 2, "car01_color1, #84D328, #DE2447, #E9EAE0, #2D425F, #5D6664",
                                           c01Upg, 4, 4, 3, 3, 0, "car01",
                                           "car01_shop", "Kooper_image", "This is a test car."));

        // The list variable's number matches the id string it is later paired with (c04Upg goes
        // with "car04"). That pairing is not the dictionary key, which is 102.
        List<UpgradeInfo> c04Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. The first value is 282 and the second is 382.
        c04Upg.Add(new UpgradeInfo(282, baseLine02PriceList[0], 382, baseLine02PriceList[0], 180,
                                   baseLine02PriceList[0], 1.1f, baseLine02PriceList[0], 9.5f,
                                   baseLine02PriceList[0], 400,
                                   baseLine02PriceList[0])); //0                200            400              800               1600             3200
        // Row 1 reads price 200. The first value rises by 8 per row in this list: 282, 290, 298,
        // 306, 314, 322.
        c04Upg.Add(new UpgradeInfo(290, baseLine02PriceList[1], 390, baseLine02PriceList[1], 183,
                                   baseLine02PriceList[1], 1.25f, baseLine02PriceList[1], 9.2f,
                                   baseLine02PriceList[1], 430,
                                   baseLine02PriceList[1])); //200
        // Row 2 reads price 400. The third value climbs 180, 183, 186 over the first three rows.
        c04Upg.Add(new UpgradeInfo(298, baseLine02PriceList[2], 398, baseLine02PriceList[2], 186,
                                   baseLine02PriceList[2], 1.3f, baseLine02PriceList[2], 8.9f, baseLine02PriceList[2],
                                   460,
                                   baseLine02PriceList[2])); //400
        // Row 3 reads price 800. The fourth value is 1.35f here, between row 2's 1.3f and row 4's
        // 1.4f.
        c04Upg.Add(new UpgradeInfo(306, baseLine02PriceList[3], 406, baseLine02PriceList[3], 189,
                                   baseLine02PriceList[3], 1.35f, baseLine02PriceList[3], 8.6f, baseLine02PriceList[3],
                                   490,
                                   baseLine02PriceList[3])); //800
        // Row 4 reads price 1600. The sixth value is 520, which is 30 above row 3's 490.
        c04Upg.Add(new UpgradeInfo(314, baseLine02PriceList[4], 414, baseLine02PriceList[4], 192,
                                   baseLine02PriceList[4], 1.4f, baseLine02PriceList[4], 8.3f, baseLine02PriceList[4],
                                   520,
                                   baseLine02PriceList[4])); //1600
        // Last of six rows, at index 5, so each price slot is 3200. The third value jumps to 205
        // here, 13 above row 4's 192.
        c04Upg.Add(new UpgradeInfo(322, baseLine02PriceList[5], 422, baseLine02PriceList[5], 205,
                                   baseLine02PriceList[5], 1.4f, baseLine02PriceList[5], 8.1f, baseLine02PriceList[5],
                                   550, baseLine02PriceList[5])); // 3200
        // Key 102, class E, with the id string "car04". The dictionary key and the number in the
        // id string follow different sequences, so neither can be computed from the other. This
        // token string has two spaces before "#952531". Code that splits it only on commas gets
        // tokens with leading spaces of different widths.
        dataSet.Add(102, new CarChasisInfo(CarChasisInfo.CAR_CLASS.E, "BENZI", 950, 2500, 250,
                                           2,
                                           1, 2, "#2D5A9A, #B1B4BB,  #952531, #48973B, #C05625",
                                           c04Upg, 4, 3, 3, 4, 0, "car04",
                                           "car04_shop", "Kooper_image", "This is a test car."));

        // c05Upg has six rows. The first value steps by 8 from 300 to 340, and the second value
        // stays 100 above it in every row.
        List<UpgradeInfo> c05Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. Its sixth value is 350, the lowest starting sixth value in the class
        // E block.
        c05Upg.Add(new UpgradeInfo(300, baseLine02PriceList[0], 400, baseLine02PriceList[0], 175,
                                   baseLine02PriceList[0], 1.25f, baseLine02PriceList[0], 8.8f,
                                   baseLine02PriceList[0], 350,
                                   baseLine02PriceList[0])); //0                200            400              800               1600             3200
        // Row 1 reads price 200. The fifth value goes from 8.8f to 8.6f.
        c05Upg.Add(new UpgradeInfo(308, baseLine02PriceList[1], 408, baseLine02PriceList[1], 178,
                                   baseLine02PriceList[1], 1.3f, baseLine02PriceList[1], 8.6f, baseLine02PriceList[1],
                                   380,
                                   baseLine02PriceList[1])); //200
        // Row 2 reads price 400. The sixth value rises by 30 per row in this list: 350, 380, 410,
        // 440, 470, 500.
        c05Upg.Add(new UpgradeInfo(316, baseLine02PriceList[2], 416, baseLine02PriceList[2], 181,
                                   baseLine02PriceList[2], 1.35f, baseLine02PriceList[2], 8.4f, baseLine02PriceList[2],
                                   410,
                                   baseLine02PriceList[2])); //400
        // Row 3 reads price 800. The second value is 424 = 324 + 100.
        c05Upg.Add(new UpgradeInfo(324, baseLine02PriceList[3], 424, baseLine02PriceList[3], 184,
                                   baseLine02PriceList[3], 1.4f, baseLine02PriceList[3], 8.2f, baseLine02PriceList[3],
                                   440,
                                   baseLine02PriceList[3])); //800
        // Row 4 reads price 1600. The fourth value reaches 1.4f here and stays at 1.4f in row 5.
        c05Upg.Add(new UpgradeInfo(332, baseLine02PriceList[4], 432, baseLine02PriceList[4], 187,
                                   baseLine02PriceList[4], 1.4f, baseLine02PriceList[4], 7.9f, baseLine02PriceList[4],
                                   470,
                                   baseLine02PriceList[4])); //1600
        // Row 5 reads price 3200, which closes c05Upg with six rows.
        c05Upg.Add(new UpgradeInfo(340, baseLine02PriceList[5], 440, baseLine02PriceList[5], 190,
                                   baseLine02PriceList[5], 1.4f, baseLine02PriceList[5], 7.7f, baseLine02PriceList[5],
                                   500,
                                   baseLine02PriceList[5])); // 3200
        // Key 103, class E. The five integers here are 2, 4, 4, 2, 0; across all 25 cars the first
        // four of them stay between 2 and 5. This token string holds five hex tokens and no
        // leading name token.
        dataSet.Add(103, new CarChasisInfo(CarChasisInfo.CAR_CLASS.E, "CARABO", 950, 3000, 200,
                                           2,
                                           1, 2, "#E02D1F, #F3F3F5, #DABD33, #BBE6F6, #3D3938",
                                           c05Upg, 2, 4, 4, 2, 0, "car05",
                                           "car05_shop", "Kooper_image", "This is a test car."));

        // c11Upg starts from 273/373. The first value then jumps to 308 in row 1, while the 100
        // gap to the second value holds in every row.
        List<UpgradeInfo> c11Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. Its sixth value of 550 is the highest starting sixth value in class
        // E.
        c11Upg.Add(new UpgradeInfo(273, baseLine02PriceList[0], 373, baseLine02PriceList[0], 180,
                                   baseLine02PriceList[0], 1.2f, baseLine02PriceList[0], 9.9f,
                                   baseLine02PriceList[0],
                                   550,
                                   baseLine02PriceList[0])); //0                200            400              800               1600             3200
        // Row 1 reads index 1, so each price slot is 200.
        c11Upg.Add(new UpgradeInfo(308, baseLine02PriceList[1], 408, baseLine02PriceList[1], 183,
                                   baseLine02PriceList[1],
                                   1.25f, baseLine02PriceList[1], 9.6f, baseLine02PriceList[1], 580,
                                   baseLine02PriceList[1])); //200
        // Row 2 reads index 2, so each price slot is 400.
        c11Upg.Add(new UpgradeInfo(316, baseLine02PriceList[2], 416, baseLine02PriceList[2], 186,
                                   baseLine02PriceList[2], 1.3f,
                                   baseLine02PriceList[2], 9.3f, baseLine02PriceList[2], 610,
                                   baseLine02PriceList[2])); //400
        // Row 3 reads index 3, so each price slot is 800. The fifth value here is written as the
        // integer literal 9, where the other rows use float literals.
        c11Upg.Add(new UpgradeInfo(324, baseLine02PriceList[3], 424, baseLine02PriceList[3], 189,
                                   baseLine02PriceList[3],
                                   1.35f, baseLine02PriceList[3], 9, baseLine02PriceList[3], 640,
                                   baseLine02PriceList[3])); //800
        // Row 4 reads index 4, so each price slot is 1600. The fourth value is 1.38f.
        c11Upg.Add(new UpgradeInfo(332, baseLine02PriceList[4], 432, baseLine02PriceList[4], 192,
                                   baseLine02PriceList[4],
                                   1.38f, baseLine02PriceList[4], 8.7f, baseLine02PriceList[4], 670,
                                   baseLine02PriceList[4])); //1600
        // Row 5 reads index 5, so each price slot is 3200, and the list ends at six rows.
        c11Upg.Add(new UpgradeInfo(313, baseLine02PriceList[5], 413, baseLine02PriceList[5], 195,
                                   baseLine02PriceList[5],
                                   1.4f, baseLine02PriceList[5], 8.4f, baseLine02PriceList[5], 650,
                                   baseLine02PriceList[5])); // 3200
        // Key 104, class E. Its fifth integer is 1, where most cars have 0. Only keys 104, 203,
        // 301 and 402 carry 1 in that slot, and every other car carries 0.
        dataSet.Add(104, new CarChasisInfo(CarChasisInfo.CAR_CLASS.E, "GUSTAV", 950, 5000, 350,
                                           2,
                                           1, 2, "#17181C, #B20000, #92A8C0, #EFB13A, #A49E9A",
                                           c11Upg, 3, 4, 3, 4,
                                           1, "car11", "car11_shop", "Kooper_image", "This is a test car."));

        // c21Upg has six rows. The first value steps by 8 from 300 to 340, and the sixth value
        // steps by 30 from 450 to 600.
        List<UpgradeInfo> c21Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. The third value starts at 190 and rises by 3 per row to 202, then by
        // 8 to 210 in the last row.
        c21Upg.Add(new UpgradeInfo(300, baseLine02PriceList[0], 400, baseLine02PriceList[0], 190,
                                   baseLine02PriceList[0],
                                   1.1f, baseLine02PriceList[0], 8.8f, baseLine02PriceList[0], 450,
                                   baseLine02PriceList[0])); //0                200            400              800               1600             3200
        // Row 1 reads price 200. The fourth value rises in 0.05 steps from 1.1f up to 1.3f, and
        // then by 0.02 to 1.32f.
        c21Upg.Add(new UpgradeInfo(308, baseLine02PriceList[1], 408, baseLine02PriceList[1], 193,
                                   baseLine02PriceList[1],
                                   1.15f, baseLine02PriceList[1], 8.6f, baseLine02PriceList[1], 480,
                                   baseLine02PriceList[1])); //200
        // Row 2 reads price 400.
        c21Upg.Add(new UpgradeInfo(316, baseLine02PriceList[2], 416, baseLine02PriceList[2], 196,
                                   baseLine02PriceList[2],
                                   1.2f, baseLine02PriceList[2], 8.4f, baseLine02PriceList[2], 510,
                                   baseLine02PriceList[2])); //400
        // Row 3 reads price 800.
        c21Upg.Add(new UpgradeInfo(324, baseLine02PriceList[3], 424, baseLine02PriceList[3], 199,
                                   baseLine02PriceList[3],
                                   1.25f, baseLine02PriceList[3], 8.2f, baseLine02PriceList[3], 540,
                                   baseLine02PriceList[3])); //800
        // Row 4 reads price 1600.
        c21Upg.Add(new UpgradeInfo(332, baseLine02PriceList[4], 432, baseLine02PriceList[4], 202,
                                   baseLine02PriceList[4],
                                   1.3f, baseLine02PriceList[4], 7.9f, baseLine02PriceList[4], 570,
                                   baseLine02PriceList[4])); //1600
        // Row 5 reads price 3200, which ends c21Upg.
        c21Upg.Add(new UpgradeInfo(340, baseLine02PriceList[5], 440, baseLine02PriceList[5], 210,
                                   baseLine02PriceList[5],
                                   1.32f, baseLine02PriceList[5], 7.7f, baseLine02PriceList[5], 600,
                                   baseLine02PriceList[5])); // 3200
        // Key 105, class E. Its second number, 9000, is passed in the same slot that held 2000 for
        // key 101. Like key 101, its token string opens with a name token ("car21_color1")
        // followed by five hex tokens.
        dataSet.Add(105, new CarChasisInfo(CarChasisInfo.CAR_CLASS.E, "SPIDER", 950, 9000, 300,
                                           2,
                                           1, 2,
                                           "car21_color1, #E7D42D, #267FCB, #532D22, #DA1214, #E8E8E8",
                                           c21Upg, 4, 4, 3, 4, 0, "car21",
                                           "car21_shop", "Kooper_image", "This is a test car."));

        // c23Upg repeats c21Upg's first, second, fourth and fifth values row for row. It differs
        // only in the third values (starting at 180, not 190) and the sixth values (starting at
        // 500, not 450).
        List<UpgradeInfo> c23Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c23Upg.Add(new UpgradeInfo(300, baseLine02PriceList[0], 400, baseLine02PriceList[0], 180,
                                   baseLine02PriceList[0],
                                   1.1f, baseLine02PriceList[0], 8.8f, baseLine02PriceList[0], 500,
                                   baseLine02PriceList[0])); //0                200            400              800               1600             3200
        // Row 1 reads price 200.
        c23Upg.Add(new UpgradeInfo(308, baseLine02PriceList[1], 408, baseLine02PriceList[1], 183,
                                   baseLine02PriceList[1],
                                   1.15f, baseLine02PriceList[1], 8.6f, baseLine02PriceList[1], 530,
                                   baseLine02PriceList[1])); //200
        // Row 2 reads price 400.
        c23Upg.Add(new UpgradeInfo(316, baseLine02PriceList[2], 416, baseLine02PriceList[2], 186,
                                   baseLine02PriceList[2],
                                   1.2f, baseLine02PriceList[2], 8.4f, baseLine02PriceList[2], 560,
                                   baseLine02PriceList[2])); //400
        // Row 3 reads price 800.
        c23Upg.Add(new UpgradeInfo(324, baseLine02PriceList[3], 424, baseLine02PriceList[3], 189,
                                   baseLine02PriceList[3],
                                   1.25f, baseLine02PriceList[3], 8.2f, baseLine02PriceList[3], 590,
                                   baseLine02PriceList[3])); //800
        // Row 4 reads price 1600.
        c23Upg.Add(new UpgradeInfo(332, baseLine02PriceList[4], 432, baseLine02PriceList[4], 192,
                                   baseLine02PriceList[4],
                                   1.3f, baseLine02PriceList[4], 7.9f, baseLine02PriceList[4], 620,
                                   baseLine02PriceList[4])); //1600
        // Row 5 reads price 3200, the last of six rows.
        c23Upg.Add(new UpgradeInfo(340, baseLine02PriceList[5], 440, baseLine02PriceList[5], 195,
                                   baseLine02PriceList[5],
                                   1.32f, baseLine02PriceList[5], 7.7f, baseLine02PriceList[5], 650,
                                   baseLine02PriceList[5])); // 3200
        // Key 106 is the last class E entry. Its token string holds one name token and three hex
        // tokens, four tokens in all. Token counts vary from car to car in this table, from three
        // up to seven.
        dataSet.Add(106, new CarChasisInfo(CarChasisInfo.CAR_CLASS.E, "KABANCLE", 950, 9300, 350,
                                           2,
                                           1, 2, "car23_color1, #8BB14C, #CEAA6E, #282930", c23Upg, 4,
                                           4, 3, 4, 0, "car23", "car23_shop", "Kooper_image", "This is a test car."));


        //CAR CLASS #D#
        List<int> baseLine03PriceList = new List<int>();
        // Class D ladder. Same shape as the class E ladder but based on 250: index 0 = 0, then
        // 250, 500, 1000, 2000, 4000. Index 1 rises by 50 per class block: 200, 250, 300, 350, 400
        // from class E to class A.
        baseLine03PriceList.Add(0);
        baseLine03PriceList.Add(250);
        baseLine03PriceList.Add(500);
        baseLine03PriceList.Add(1000);
        baseLine03PriceList.Add(2000);
        baseLine03PriceList.Add(4000);
        // First class D list. From here on, rows read baseLine03PriceList, so row 5 costs 4000 in
        // each price slot instead of 3200.
        List<UpgradeInfo> c06Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. The first value is 310 and the second is 410.
        c06Upg.Add(new UpgradeInfo(310, baseLine03PriceList[0], 410, baseLine03PriceList[0], 190,
                                   baseLine03PriceList[0],
                                   1.1f, baseLine03PriceList[0], 8.5f, baseLine03PriceList[0], 500,
                                   baseLine03PriceList[0]));
        // Row 1 reads price 250.
        c06Upg.Add(new UpgradeInfo(318, baseLine03PriceList[1], 418, baseLine03PriceList[1], 193,
                                   baseLine03PriceList[1],
                                   1.15f, baseLine03PriceList[1], 8.3f, baseLine03PriceList[1], 530,
                                   baseLine03PriceList[1]));
        // Row 2 reads price 500.
        c06Upg.Add(new UpgradeInfo(326, baseLine03PriceList[2], 426, baseLine03PriceList[2], 196,
                                   baseLine03PriceList[2],
                                   1.2f, baseLine03PriceList[2], 8.1f, baseLine03PriceList[2], 560,
                                   baseLine03PriceList[2]));
        // Row 3 reads price 1000.
        c06Upg.Add(new UpgradeInfo(334, baseLine03PriceList[3], 434, baseLine03PriceList[3], 199,
                                   baseLine03PriceList[3],
                                   1.25f, baseLine03PriceList[3], 7.9f, baseLine03PriceList[3], 590,
                                   baseLine03PriceList[3]));
        // Row 4 reads price 2000.
        c06Upg.Add(new UpgradeInfo(342, baseLine03PriceList[4], 442, baseLine03PriceList[4], 202,
                                   baseLine03PriceList[4],
                                   1.3f, baseLine03PriceList[4], 7.7f, baseLine03PriceList[4], 620,
                                   baseLine03PriceList[4]));
        // Row 5 reads price 4000, the top of this ladder; c06Upg has six rows.
        c06Upg.Add(new UpgradeInfo(350, baseLine03PriceList[5], 450, baseLine03PriceList[5], 210,
                                   baseLine03PriceList[5],
                                   1.32f, baseLine03PriceList[5], 7.5f, baseLine03PriceList[5], 650,
                                   baseLine03PriceList[5]));
        // Key 201, class D. This token string has no hex tokens: it holds three name tokens,
        // "car06_color1" through "car06_color3". Code that reads this string must handle both name
        // tokens and #-prefixed hex tokens.
        dataSet.Add(201, new CarChasisInfo(CarChasisInfo.CAR_CLASS.D, "PYTHON", 950, 9500, 350,
                                           2,
                                           1, 2,
                                           "car06_color1, car06_color2, car06_color3",
                                           c06Upg, 3, 4, 2, 4, 0, "car06",
                                           "car06_shop", "Kooper_image", "This is a test car."));

        // c03Upg steps its first value by 8 (320 to 360) and its sixth value by 50 (500 to 750).
        List<UpgradeInfo> c03Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c03Upg.Add(new UpgradeInfo(320, baseLine03PriceList[0], 420, baseLine03PriceList[0], 190,
                                   baseLine03PriceList[0],
                                   1.15f, baseLine03PriceList[0], 8.3f, baseLine03PriceList[0], 500,
                                   baseLine03PriceList[0]));
        // Row 1 reads price 250.
        c03Upg.Add(new UpgradeInfo(328, baseLine03PriceList[1], 428, baseLine03PriceList[1], 195,
                                   baseLine03PriceList[1],
                                   1.2f, baseLine03PriceList[1], 8.1f, baseLine03PriceList[1], 550,
                                   baseLine03PriceList[1]));
        // Row 2 reads price 500.
        c03Upg.Add(new UpgradeInfo(336, baseLine03PriceList[2], 436, baseLine03PriceList[2], 200,
                                   baseLine03PriceList[2],
                                   1.25f, baseLine03PriceList[2], 7.9f, baseLine03PriceList[2], 600,
                                   baseLine03PriceList[2]));
        // Row 3 reads price 1000.
        c03Upg.Add(new UpgradeInfo(344, baseLine03PriceList[3], 444, baseLine03PriceList[3], 205,
                                   baseLine03PriceList[3],
                                   1.3f, baseLine03PriceList[3], 7.7f, baseLine03PriceList[3], 650,
                                   baseLine03PriceList[3]));
        // Row 4 reads price 2000.
        c03Upg.Add(new UpgradeInfo(352, baseLine03PriceList[4], 452, baseLine03PriceList[4], 210,
                                   baseLine03PriceList[4],
                                   1.35f, baseLine03PriceList[4], 7.5f, baseLine03PriceList[4], 700,
                                   baseLine03PriceList[4]));
        // Row 5 reads price 4000, the last of six rows.
        c03Upg.Add(new UpgradeInfo(360, baseLine03PriceList[5], 460, baseLine03PriceList[5], 215,
                                   baseLine03PriceList[5],
                                   1.4f, baseLine03PriceList[5], 7.3f, baseLine03PriceList[5], 750,
                                   baseLine03PriceList[5]));
        // Key 202, class D. The five integers are 4, 3, 3, 2, 0.
        dataSet.Add(202, new CarChasisInfo(CarChasisInfo.CAR_CLASS.D, "SONTANA", 950, 13000, 300,
                                           2,
                                           1, 2, "car03_color1, #BA0B10, #E2E2E4, #1A2233",
                                           c03Upg, 4, 3, 3, 2, 0, "car03",
                                           "car03_shop", "Kooper_image", "This is a test car."));

        // c02Upg is the first list with seven rows. Its first value steps by 5 instead of 8: 275,
        // 280, 285, 290, 295, 300, and then 300 again.
        List<UpgradeInfo> c02Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. The sixth value starts at 650 and rises by 30 per row to 800.
        c02Upg.Add(new UpgradeInfo(275, baseLine03PriceList[0], 375, baseLine03PriceList[0], 180,
                                   baseLine03PriceList[0],
                                   1.2f, baseLine03PriceList[0], 9.6f, baseLine03PriceList[0], 650,
                                   baseLine03PriceList[0]));
        // Row 1 reads price 250.
        c02Upg.Add(new UpgradeInfo(280, baseLine03PriceList[1], 380, baseLine03PriceList[1], 185,
                                   baseLine03PriceList[1],
                                   1.25f, baseLine03PriceList[1], 9.4f, baseLine03PriceList[1], 680,
                                   baseLine03PriceList[1]));
        // Row 2 reads price 500. The third value jumps from 185 to 196 here.
        c02Upg.Add(new UpgradeInfo(285, baseLine03PriceList[2], 385, baseLine03PriceList[2], 196,
                                   baseLine03PriceList[2],
                                   1.3f, baseLine03PriceList[2], 9.2f, baseLine03PriceList[2], 710,
                                   baseLine03PriceList[2]));
        // Row 3 reads price 1000. The fifth value is the integer literal 9 here.
        c02Upg.Add(new UpgradeInfo(290, baseLine03PriceList[3], 390, baseLine03PriceList[3], 199,
                                   baseLine03PriceList[3],
                                   1.31f, baseLine03PriceList[3], 9, baseLine03PriceList[3], 740,
                                   baseLine03PriceList[3]));
        // Row 4 reads price 2000.
        c02Upg.Add(new UpgradeInfo(295, baseLine03PriceList[4], 395, baseLine03PriceList[4], 202,
                                   baseLine03PriceList[4],
                                   1.32f, baseLine03PriceList[4], 8.8f, baseLine03PriceList[4], 770,
                                   baseLine03PriceList[4]));
        // Row 5 reads price 4000.
        c02Upg.Add(new UpgradeInfo(300, baseLine03PriceList[5], 400, baseLine03PriceList[5], 205,
                                   baseLine03PriceList[5],
                                   1.33f, baseLine03PriceList[5], 8.6f, baseLine03PriceList[5], 800,
                                   baseLine03PriceList[5]));

        // The seventh row also reads ladder index 5, because the six-entry ladder has no index 6.
        // So it costs the same 4000 per slot as row 5. It matches row 5 in every argument except
        // the sixth value, which goes from 800 to 850.
        c02Upg.Add(new UpgradeInfo(300, baseLine03PriceList[5], 400, baseLine03PriceList[5], 205,
                                   baseLine03PriceList[5], 1.33f, baseLine03PriceList[5], 8.6f,
                                   baseLine03PriceList[5], 850,
                                   baseLine03PriceList[5])); // +1
        // Key 203, class D. Its second number is 12000, lower than key 202's 13000, so that slot
        // does not rise with the key. Its fifth integer is 1.
        dataSet.Add(203, new CarChasisInfo(CarChasisInfo.CAR_CLASS.D, "RHINO", 950, 12000, 400,
                                           2,
                                           1, 2, "#18181D, #E8E9E4, #A41E25, #B2B6B9, #005BB4",
                                           c02Upg, 3, 4, 2, 5,
                                           1, "car02", "car02_shop", "Kooper_image", "This is a test car."));

        // c08Upg has six rows. The first value steps by 8 from 316 to 356, and the sixth value
        // steps by 50 from 400 to 650.
        List<UpgradeInfo> c08Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c08Upg.Add(new UpgradeInfo(316, baseLine03PriceList[0], 416, baseLine03PriceList[0], 175,
                                   baseLine03PriceList[0],
                                   1.25f, baseLine03PriceList[0], 8.8f, baseLine03PriceList[0], 400,
                                   baseLine03PriceList[0]));
        // Row 1 reads price 250.
        c08Upg.Add(new UpgradeInfo(324, baseLine03PriceList[1], 424, baseLine03PriceList[1], 178,
                                   baseLine03PriceList[1],
                                   1.3f, baseLine03PriceList[1], 8.6f, baseLine03PriceList[1], 450,
                                   baseLine03PriceList[1]));
        // Row 2 reads price 500.
        c08Upg.Add(new UpgradeInfo(332, baseLine03PriceList[2], 432, baseLine03PriceList[2], 181,
                                   baseLine03PriceList[2],
                                   1.35f, baseLine03PriceList[2], 8.4f, baseLine03PriceList[2], 500,
                                   baseLine03PriceList[2]));
        // Row 3 reads price 1000. The fourth value reaches 1.4f here and stays at 1.4f for the
        // rest of the list.
        c08Upg.Add(new UpgradeInfo(340, baseLine03PriceList[3], 440, baseLine03PriceList[3], 184,
                                   baseLine03PriceList[3],
                                   1.4f, baseLine03PriceList[3], 8.2f, baseLine03PriceList[3], 550,
                                   baseLine03PriceList[3]));
        // Row 4 reads price 2000.
        c08Upg.Add(new UpgradeInfo(348, baseLine03PriceList[4], 448, baseLine03PriceList[4], 187,
                                   baseLine03PriceList[4],
                                   1.4f, baseLine03PriceList[4], 8f, baseLine03PriceList[4], 600,
                                   baseLine03PriceList[4]));
        // Row 5 reads price 4000, the last row.
        c08Upg.Add(new UpgradeInfo(356, baseLine03PriceList[5], 456, baseLine03PriceList[5], 190,
                                   baseLine03PriceList[5],
                                   1.4f, baseLine03PriceList[5], 7.8f, baseLine03PriceList[5], 650,
                                   baseLine03PriceList[5]));
        // Key 204, class D. Its token string holds seven hex tokens, the most of any car here.
        dataSet.Add(204, new CarChasisInfo(CarChasisInfo.CAR_CLASS.D, "PATO", 950, 10000, 300,
                                           2,
                                           1, 2,
                                           "#BC4D2F, #DE1712, #DADEDF, #F0F2F5, #E1CF65, #2A4259, #2E2E2E",
                                           c08Upg, 4, 4, 3, 2, 0, "car08",
                                           "car08_shop", "Kooper_image", "This is a test car."));


        // c22Upg has seven rows. The first value steps by 8 from 303 to 343, and the second stays
        // 100 above it.
        List<UpgradeInfo> c22Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c22Upg.Add(new UpgradeInfo(303, baseLine03PriceList[0], 403, baseLine03PriceList[0], 200,
                                   baseLine03PriceList[0],
                                   1.2f, baseLine03PriceList[0], 8.6f, baseLine03PriceList[0], 500,
                                   baseLine03PriceList[0]));
        // Row 1 reads price 250.
        c22Upg.Add(new UpgradeInfo(311, baseLine03PriceList[1], 411, baseLine03PriceList[1], 203,
                                   baseLine03PriceList[1],
                                   1.25f, baseLine03PriceList[1], 8.4f, baseLine03PriceList[1], 530,
                                   baseLine03PriceList[1]));
        // Row 2 reads price 500.
        c22Upg.Add(new UpgradeInfo(319, baseLine03PriceList[2], 419, baseLine03PriceList[2], 206,
                                   baseLine03PriceList[2],
                                   1.3f, baseLine03PriceList[2], 8.2f, baseLine03PriceList[2], 560,
                                   baseLine03PriceList[2]));
        // Row 3 reads price 1000.
        c22Upg.Add(new UpgradeInfo(327, baseLine03PriceList[3], 427, baseLine03PriceList[3], 209,
                                   baseLine03PriceList[3],
                                   1.35f, baseLine03PriceList[3], 8f, baseLine03PriceList[3], 590,
                                   baseLine03PriceList[3]));
        // Row 4 reads price 2000.
        c22Upg.Add(new UpgradeInfo(335, baseLine03PriceList[4], 435, baseLine03PriceList[4], 212,
                                   baseLine03PriceList[4],
                                   1.4f, baseLine03PriceList[4], 7.8f, baseLine03PriceList[4], 620,
                                   baseLine03PriceList[4]));
        // Row 5 reads price 4000.
        c22Upg.Add(new UpgradeInfo(343, baseLine03PriceList[5], 443, baseLine03PriceList[5], 215,
                                   baseLine03PriceList[5],
                                   1.42f, baseLine03PriceList[5], 7.6f, baseLine03PriceList[5], 650,
                                   baseLine03PriceList[5]));
        // The seventh row reads index 5 again, so it costs 4000 per slot. It equals row 5 except
        // for the third value, which goes from 215 to 218.
        c22Upg.Add(new UpgradeInfo(343, baseLine03PriceList[5], 443, baseLine03PriceList[5], 218,
                                   baseLine03PriceList[5],
                                   1.42f, baseLine03PriceList[5], 7.6f, baseLine03PriceList[5], 650,
                                   baseLine03PriceList[5])); // +1

        // Key 205, class D. Its second number, 20000, is the largest in the class D block. Its
        // five integers are 5, 4, 3, 4, 0.
        dataSet.Add(205, new CarChasisInfo(CarChasisInfo.CAR_CLASS.D, "PREDATOR", 950, 20000, 350,
                                           2, 1, 2, "car22_color1, #CCA77E, #EF4C31, #292A2F", c22Upg,
                                           5, 4, 3, 4, 0, "car22", "car22_shop", "Kooper_image",
                                           "This is a test car."));


        // c24Upg has six rows. The sixth value goes 400, 450, 500, 550, 600, and then jumps to 750
        // in the last row.
        List<UpgradeInfo> c24Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c24Upg.Add(new UpgradeInfo(320, baseLine03PriceList[0], 420, baseLine03PriceList[0], 190,
                                   baseLine03PriceList[0],
                                   1.2f, baseLine03PriceList[0], 8.2f, baseLine03PriceList[0], 400,
                                   baseLine03PriceList[0]));
        // Row 1 reads price 250.
        c24Upg.Add(new UpgradeInfo(328, baseLine03PriceList[1], 428, baseLine03PriceList[1], 195,
                                   baseLine03PriceList[1],
                                   1.25f, baseLine03PriceList[1], 8f, baseLine03PriceList[1], 450,
                                   baseLine03PriceList[1]));
        // Row 2 reads price 500.
        c24Upg.Add(new UpgradeInfo(336, baseLine03PriceList[2], 436, baseLine03PriceList[2], 200,
                                   baseLine03PriceList[2],
                                   1.3f, baseLine03PriceList[2], 7.7f, baseLine03PriceList[2], 500,
                                   baseLine03PriceList[2]));
        // Row 3 reads price 1000.
        c24Upg.Add(new UpgradeInfo(344, baseLine03PriceList[3], 444, baseLine03PriceList[3], 205,
                                   baseLine03PriceList[3],
                                   1.35f, baseLine03PriceList[3], 7.5f, baseLine03PriceList[3], 550,
                                   baseLine03PriceList[3]));
        // Row 4 reads price 2000.
        c24Upg.Add(new UpgradeInfo(352, baseLine03PriceList[4], 452, baseLine03PriceList[4], 210,
                                   baseLine03PriceList[4],
                                   1.4f, baseLine03PriceList[4], 7.3f, baseLine03PriceList[4], 600,
                                   baseLine03PriceList[4]));
        // Row 5 reads price 4000, the last row.
        c24Upg.Add(new UpgradeInfo(360, baseLine03PriceList[5], 460, baseLine03PriceList[5], 215,
                                   baseLine03PriceList[5],
                                   1.45f, baseLine03PriceList[5], 7.1f, baseLine03PriceList[5], 750,
                                   baseLine03PriceList[5]));
        // Key 206 ends the class D block with six cars, keys 201 to 206.
        dataSet.Add(206, new CarChasisInfo(CarChasisInfo.CAR_CLASS.D, "ZEPHI", 950, 15000, 350,
                                           2, 1, 2,
                                           "#FFD203, #8BD1F5, #594D7F, #E2515E, #172836", c24Upg, 4, 4, 3,
                                           2, 0, "car24", "car24_shop", "Kooper_image",
                                           "This is a test car."));

        //CAR CLASS #C#

        List<int> baseLine04PriceList = new List<int>();
        // Class C ladder, based on 300: 0, 300, 600, 1200, 2400, 4800. All five class C cars read
        // from it.
        baseLine04PriceList.Add(0);
        baseLine04PriceList.Add(300);
        baseLine04PriceList.Add(600);
        baseLine04PriceList.Add(1200);
        baseLine04PriceList.Add(2400);
        baseLine04PriceList.Add(4800);
        // c10Upg has six rows. The first value steps by 8 from 303 to 343, and the sixth value
        // steps by 30 from 580 to 710, then rises by 30 to 740 in the last row.
        List<UpgradeInfo> c10Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c10Upg.Add(new UpgradeInfo(303, baseLine04PriceList[0], 403, baseLine04PriceList[0], 190,
                                   baseLine04PriceList[0],
                                   1.2f, baseLine04PriceList[0], 8.8f, baseLine04PriceList[0], 580,
                                   baseLine04PriceList[0]));
        // Row 1 reads price 300.
        c10Upg.Add(new UpgradeInfo(311, baseLine04PriceList[1], 411, baseLine04PriceList[1], 193,
                                   baseLine04PriceList[1],
                                   1.25f, baseLine04PriceList[1], 8.5f, baseLine04PriceList[1], 610,
                                   baseLine04PriceList[1]));
        // Row 2 reads price 600.
        c10Upg.Add(new UpgradeInfo(319, baseLine04PriceList[2], 419, baseLine04PriceList[2], 206,
                                   baseLine04PriceList[2],
                                   1.3f, baseLine04PriceList[2], 8.2f, baseLine04PriceList[2], 640,
                                   baseLine04PriceList[2]));
        // Row 3 reads price 1200.
        c10Upg.Add(new UpgradeInfo(327, baseLine04PriceList[3], 427, baseLine04PriceList[3], 209,
                                   baseLine04PriceList[3],
                                   1.35f, baseLine04PriceList[3], 7.9f, baseLine04PriceList[3], 680,
                                   baseLine04PriceList[3]));
        // Row 4 reads price 2400.
        c10Upg.Add(new UpgradeInfo(335, baseLine04PriceList[4], 435, baseLine04PriceList[4], 212,
                                   baseLine04PriceList[4],
                                   1.4f, baseLine04PriceList[4], 7.6f, baseLine04PriceList[4], 710,
                                   baseLine04PriceList[4]));
        // Row 5 reads price 4800, the last row.
        c10Upg.Add(new UpgradeInfo(343, baseLine04PriceList[5], 443, baseLine04PriceList[5], 215,
                                   baseLine04PriceList[5],
                                   1.45f, baseLine04PriceList[5], 7.8f, baseLine04PriceList[5], 740,
                                   baseLine04PriceList[5]));
        // Key 301, class C. Its fifth integer is 1. Its token string holds four hex tokens.
        dataSet.Add(301, new CarChasisInfo(CarChasisInfo.CAR_CLASS.C, "CELENG", 950, 21000, 400,
                                           2,
                                           1, 2,
                                           "#6F7074, #BE6102, #C10A0E, #5A6B7F",
                                           c10Upg, 3, 3, 2, 4, 1, "car10",
                                           "car10_shop", "Kooper_image", "This is a test car."));

        // c12Upg has six rows. The first value goes 331, 339, 347, 355, then 368 and 371, and the
        // second stays 100 above it.
        List<UpgradeInfo> c12Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. The sixth value rises by 50 per row, from 350 to 600.
        c12Upg.Add(new UpgradeInfo(331, baseLine04PriceList[0], 431, baseLine04PriceList[0], 200,
                                   baseLine04PriceList[0],
                                   1.15f, baseLine04PriceList[0], 8f, baseLine04PriceList[0], 350,
                                   baseLine04PriceList[0]));
        // Row 1 reads price 300.
        c12Upg.Add(new UpgradeInfo(339, baseLine04PriceList[1], 439, baseLine04PriceList[1], 203,
                                   baseLine04PriceList[1],
                                   1.2f, baseLine04PriceList[1], 7.8f, baseLine04PriceList[1], 400,
                                   baseLine04PriceList[1]));
        // Row 2 reads price 600.
        c12Upg.Add(new UpgradeInfo(347, baseLine04PriceList[2], 447, baseLine04PriceList[2], 206,
                                   baseLine04PriceList[2],
                                   1.25f, baseLine04PriceList[2], 7.6f, baseLine04PriceList[2], 450,
                                   baseLine04PriceList[2]));
        // Row 3 reads price 1200.
        c12Upg.Add(new UpgradeInfo(355, baseLine04PriceList[3], 455, baseLine04PriceList[3], 209,
                                   baseLine04PriceList[3],
                                   1.3f, baseLine04PriceList[3], 7.4f, baseLine04PriceList[3], 500,
                                   baseLine04PriceList[3]));
        // Row 4 reads price 2400.
        c12Upg.Add(new UpgradeInfo(368, baseLine04PriceList[4], 468, baseLine04PriceList[4], 212,
                                   baseLine04PriceList[4],
                                   1.4f, baseLine04PriceList[4], 7.2f, baseLine04PriceList[4], 550,
                                   baseLine04PriceList[4]));
        // Row 5 reads price 4800, the last row.
        c12Upg.Add(new UpgradeInfo(371, baseLine04PriceList[5], 471, baseLine04PriceList[5], 215,
                                   baseLine04PriceList[5],
                                   1.4f, baseLine04PriceList[5], 7f, baseLine04PriceList[5], 600,
                                   baseLine04PriceList[5]));
        // Key 302, class C. The name string contains a hyphen ("MI-12"), so code that splits or
        // formats names cannot assume letters only.
        dataSet.Add(302, new CarChasisInfo(CarChasisInfo.CAR_CLASS.C, "MI-12", 950, 23000, 350,
                                           2,
                                           1, 2, "#97A6BB, #FBF5F5, #60677A, #3A61C6, #24272F, #B62228",
                                           c12Upg, 4, 4, 3, 2, 0, "car12",
                                           "car12_shop", "Kooper_image", "This is a test car."));

        // c14Upg has seven rows. The first value steps by 9 here: 310, 319, 328, 337, 346, 355,
        // then 360.
        List<UpgradeInfo> c14Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c14Upg.Add(new UpgradeInfo(310, baseLine04PriceList[0], 410, baseLine04PriceList[0], 200,
                                   baseLine04PriceList[0],
                                   1.15f, baseLine04PriceList[0], 8.8f, baseLine04PriceList[0], 450,
                                   baseLine04PriceList[0]));
        // Row 1 reads price 300.
        c14Upg.Add(new UpgradeInfo(319, baseLine04PriceList[1], 419, baseLine04PriceList[1], 203,
                                   baseLine04PriceList[1],
                                   1.2f, baseLine04PriceList[1], 8.5f, baseLine04PriceList[1], 500,
                                   baseLine04PriceList[1]));
        // Row 2 reads price 600.
        c14Upg.Add(new UpgradeInfo(328, baseLine04PriceList[2], 428, baseLine04PriceList[2], 206,
                                   baseLine04PriceList[2],
                                   1.25f, baseLine04PriceList[2], 8.2f, baseLine04PriceList[2], 550,
                                   baseLine04PriceList[2]));
        // Row 3 reads price 1200. The fourth value is 1.36f.
        c14Upg.Add(new UpgradeInfo(337, baseLine04PriceList[3], 437, baseLine04PriceList[3], 209,
                                   baseLine04PriceList[3],
                                   1.36f, baseLine04PriceList[3], 7.9f, baseLine04PriceList[3], 600,
                                   baseLine04PriceList[3]));
        // Row 4 reads price 2400.
        c14Upg.Add(new UpgradeInfo(346, baseLine04PriceList[4], 446, baseLine04PriceList[4], 212,
                                   baseLine04PriceList[4],
                                   1.4f, baseLine04PriceList[4], 7.6f, baseLine04PriceList[4], 620,
                                   baseLine04PriceList[4]));
        // Row 5 reads price 4800.
        c14Upg.Add(new UpgradeInfo(355, baseLine04PriceList[5], 455, baseLine04PriceList[5], 215,
                                   baseLine04PriceList[5],
                                   1.4f, baseLine04PriceList[5], 7.4f, baseLine04PriceList[5], 650,
                                   baseLine04PriceList[5]));
        // The seventh row repeats price index 5 (4800). Against row 5, its first value rises 355 →
        // 360, its second 455 → 460 and its third 215 → 218; the other values are unchanged.
        c14Upg.Add(new UpgradeInfo(360, baseLine04PriceList[5], 460, baseLine04PriceList[5], 218,
                                   baseLine04PriceList[5],
                                   1.4f, baseLine04PriceList[5], 7.4f, baseLine04PriceList[5], 650,
                                   baseLine04PriceList[5]));
        // Key 303, class C. The five integers are 5, 5, 2, 2, 0.
        dataSet.Add(303, new CarChasisInfo(CarChasisInfo.CAR_CLASS.C, "SERPENT", 950, 25000, 400,
                                           2,
                                           1, 2, "#FFA853, #FF3548, #F3F3F3, #201E1E", c14Upg, 5, 5,
                                           2, 2, 0, "car14", "car14_shop", "Kooper_image",
                                           "This is a test car."));

        // c13Upg has seven rows. The first value steps by 11: 315, 326, 337, 348, 359, 370, then
        // 370 again.
        List<UpgradeInfo> c13Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c13Upg.Add(new UpgradeInfo(315, baseLine04PriceList[0], 415, baseLine04PriceList[0], 205,
                                   baseLine04PriceList[0],
                                   1.12f, baseLine04PriceList[0], 8.6f, baseLine04PriceList[0], 400,
                                   baseLine04PriceList[0]));
        // Row 1 reads price 300. The fourth value rises by 0.02 per row through row 4 (1.12f to
        // 1.2f), then to 1.35f in row 5.
        c13Upg.Add(new UpgradeInfo(326, baseLine04PriceList[1], 426, baseLine04PriceList[1], 208,
                                   baseLine04PriceList[1],
                                   1.14f, baseLine04PriceList[1], 8.3f, baseLine04PriceList[1], 450,
                                   baseLine04PriceList[1]));
        // Row 2 reads price 600.
        c13Upg.Add(new UpgradeInfo(337, baseLine04PriceList[2], 437, baseLine04PriceList[2], 211,
                                   baseLine04PriceList[2],
                                   1.16f, baseLine04PriceList[2], 8f, baseLine04PriceList[2], 500,
                                   baseLine04PriceList[2]));
        // Row 3 reads price 1200.
        c13Upg.Add(new UpgradeInfo(348, baseLine04PriceList[3], 448, baseLine04PriceList[3], 214,
                                   baseLine04PriceList[3],
                                   1.18f, baseLine04PriceList[3], 7.7f, baseLine04PriceList[3], 550,
                                   baseLine04PriceList[3]));
        // Row 4 reads price 2400.
        c13Upg.Add(new UpgradeInfo(359, baseLine04PriceList[4], 459, baseLine04PriceList[4], 217,
                                   baseLine04PriceList[4],
                                   1.2f, baseLine04PriceList[4], 7.4f, baseLine04PriceList[4], 600,
                                   baseLine04PriceList[4]));
        // Row 5 reads price 4800.
        c13Upg.Add(new UpgradeInfo(370, baseLine04PriceList[5], 470, baseLine04PriceList[5], 220,
                                   baseLine04PriceList[5],
                                   1.35f, baseLine04PriceList[5], 7.1f, baseLine04PriceList[5], 650,
                                   baseLine04PriceList[5]));
        // The seventh row reads price index 5 again. It differs from row 5 only in the third
        // value, 220 → 223.
        c13Upg.Add(new UpgradeInfo(370, baseLine04PriceList[5], 470, baseLine04PriceList[5], 223,
                                   baseLine04PriceList[5],
                                   1.35f, baseLine04PriceList[5], 7.1f, baseLine04PriceList[5], 650,
                                   baseLine04PriceList[5]));
        // Key 304, class C. The five integers are 5, 4, 4, 4, 0, the same as key 305's.
        dataSet.Add(304, new CarChasisInfo(CarChasisInfo.CAR_CLASS.C, "BALIQ", 950, 28000, 400,
                                           2,
                                           1, 2,
                                           "#1C1E14, #D8DCE5, #FAFAFC, #F31C2E, #E34627",
                                           c13Upg, 5, 4, 4, 4, 0, "car13",
                                           "car13_shop", "Kooper_image", "This is a test car."));

        // c25Upg has the same first, second, fifth and sixth values as c13Upg row for row. It
        // differs in the third values, 5 higher in rows 0 to 5, and in the fourth values, from
        // 1.15f to 1.25f in steps of 0.02.
        List<UpgradeInfo> c25Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c25Upg.Add(new UpgradeInfo(315, baseLine04PriceList[0], 415, baseLine04PriceList[0], 210,
                                   baseLine04PriceList[0], 1.15f, baseLine04PriceList[0], 8.6f,
                                   baseLine04PriceList[0], 400,
                                   baseLine04PriceList[0]));
        // Row 1 reads price 300.
        c25Upg.Add(new UpgradeInfo(326, baseLine04PriceList[1], 426, baseLine04PriceList[1], 213,
                                   baseLine04PriceList[1], 1.17f, baseLine04PriceList[1], 8.3f,
                                   baseLine04PriceList[1], 450,
                                   baseLine04PriceList[1]));
        // Row 2 reads price 600.
        c25Upg.Add(new UpgradeInfo(337, baseLine04PriceList[2], 437, baseLine04PriceList[2], 216,
                                   baseLine04PriceList[2], 1.19f, baseLine04PriceList[2], 8f,
                                   baseLine04PriceList[2], 500,
                                   baseLine04PriceList[2]));
        // Row 3 reads price 1200.
        c25Upg.Add(new UpgradeInfo(348, baseLine04PriceList[3], 448, baseLine04PriceList[3], 219,
                                   baseLine04PriceList[3], 1.21f, baseLine04PriceList[3], 7.7f,
                                   baseLine04PriceList[3], 550,
                                   baseLine04PriceList[3]));
        // Row 4 reads price 2400.
        c25Upg.Add(new UpgradeInfo(359, baseLine04PriceList[4], 459, baseLine04PriceList[4], 222,
                                   baseLine04PriceList[4], 1.23f, baseLine04PriceList[4], 7.4f,
                                   baseLine04PriceList[4], 600,
                                   baseLine04PriceList[4]));
        // Row 5 reads price 4800.
        c25Upg.Add(new UpgradeInfo(370, baseLine04PriceList[5], 470, baseLine04PriceList[5], 225,
                                   baseLine04PriceList[5], 1.25f, baseLine04PriceList[5], 7.1f,
                                   baseLine04PriceList[5], 650,
                                   baseLine04PriceList[5]));
        // The seventh row reads price index 5 again. It differs from row 5 only in the third
        // value, 225 → 228.
        c25Upg.Add(new UpgradeInfo(370, baseLine04PriceList[5], 470, baseLine04PriceList[5], 228,
                                   baseLine04PriceList[5], 1.25f, baseLine04PriceList[5], 7.1f,
                                   baseLine04PriceList[5], 650,
                                   baseLine04PriceList[5]));
        // Key 305 ends the class C block with five cars. Its token string holds only the five name
        // tokens "car25_color1" to "car25_color5".
        dataSet.Add(305, new CarChasisInfo(CarChasisInfo.CAR_CLASS.C, "TAURUS", 950, 30000, 400,
                                           2,
                                           1, 2,
                                           "car25_color1, car25_color2, car25_color3, car25_color4, car25_color5",
                                           c25Upg, 5, 4, 4, 4, 0, "car25",
                                           "car25_shop", "Kooper_image", "This is a test car."));

        //CAR CLASS #B#
        List<int> baseLine05PriceList = new List<int>();
        // Class B ladder, based on 350: 0, 350, 700, 1400, 2800, 5600.
        baseLine05PriceList.Add(0);
        baseLine05PriceList.Add(350);
        baseLine05PriceList.Add(700);
        baseLine05PriceList.Add(1400);
        baseLine05PriceList.Add(2800);
        baseLine05PriceList.Add(5600);
        // c07Upg has seven rows. The first value steps by 8 from 315 to 355, then repeats 355 in
        // the seventh row.
        List<UpgradeInfo> c07Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c07Upg.Add(new UpgradeInfo(315, baseLine05PriceList[0], 415, baseLine05PriceList[0], 210,
                                   baseLine05PriceList[0],
                                   1.2f, baseLine05PriceList[0], 8.4f, baseLine05PriceList[0], 500,
                                   baseLine05PriceList[0]));
        // Row 1 reads price 350.
        c07Upg.Add(new UpgradeInfo(323, baseLine05PriceList[1], 423, baseLine05PriceList[1], 213,
                                   baseLine05PriceList[1],
                                   1.25f, baseLine05PriceList[1], 8.2f, baseLine05PriceList[1], 530,
                                   baseLine05PriceList[1]));
        // Row 2 reads price 700.
        c07Upg.Add(new UpgradeInfo(331, baseLine05PriceList[2], 431, baseLine05PriceList[2], 216,
                                   baseLine05PriceList[2],
                                   1.3f, baseLine05PriceList[2], 8f, baseLine05PriceList[2], 560,
                                   baseLine05PriceList[2]));
        // Row 3 reads price 1400.
        c07Upg.Add(new UpgradeInfo(339, baseLine05PriceList[3], 439, baseLine05PriceList[3], 219,
                                   baseLine05PriceList[3],
                                   1.35f, baseLine05PriceList[3], 7.8f, baseLine05PriceList[3], 590,
                                   baseLine05PriceList[3]));
        // Row 4 reads price 2800.
        c07Upg.Add(new UpgradeInfo(347, baseLine05PriceList[4], 447, baseLine05PriceList[4], 222,
                                   baseLine05PriceList[4],
                                   1.4f, baseLine05PriceList[4], 7.6f, baseLine05PriceList[4], 620,
                                   baseLine05PriceList[4]));
        // Row 5 reads price 5600.
        c07Upg.Add(new UpgradeInfo(355, baseLine05PriceList[5], 455, baseLine05PriceList[5], 225,
                                   baseLine05PriceList[5],
                                   1.4f, baseLine05PriceList[5], 7.4f, baseLine05PriceList[5], 650,
                                   baseLine05PriceList[5]));
        // The seventh row reads price index 5 again, so it costs 5600 per slot. It matches row 5
        // except for the sixth value, 650 → 680.
        c07Upg.Add(new UpgradeInfo(355, baseLine05PriceList[5], 455, baseLine05PriceList[5], 225,
                                   baseLine05PriceList[5],
                                   1.4f, baseLine05PriceList[5], 7.4f, baseLine05PriceList[5], 680,
                                   baseLine05PriceList[5]));
        // Key 401, class B. Its second number, 30000, equals that of key 305, the last class C
        // car, so that slot can repeat across class blocks.
        dataSet.Add(401, new CarChasisInfo(CarChasisInfo.CAR_CLASS.B, "SPEEDFIRE", 950, 30000, 450,
                                           2,
                                           1, 2,
                                           "car07_color1, car07_color2, car07_color3",
                                           c07Upg, 4, 4, 3, 5, 0, "car07",
                                           "car07_shop", "Kooper_image", "This is a test car."));

        // c09Upg has seven rows. The first value steps by 7 from 305 to 340, and the sixth value
        // steps by 30 from 600 to 780.
        List<UpgradeInfo> c09Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c09Upg.Add(new UpgradeInfo(305, baseLine05PriceList[0], 405, baseLine05PriceList[0], 195,
                                   baseLine05PriceList[0],
                                   1.14f, baseLine05PriceList[0], 8.5f, baseLine05PriceList[0], 600,
                                   baseLine05PriceList[0]));
        // Row 1 reads price 350.
        c09Upg.Add(new UpgradeInfo(312, baseLine05PriceList[1], 412, baseLine05PriceList[1], 198,
                                   baseLine05PriceList[1],
                                   1.16f, baseLine05PriceList[1], 8.3f, baseLine05PriceList[1], 630,
                                   baseLine05PriceList[1]));
        // Row 2 reads price 700.
        c09Upg.Add(new UpgradeInfo(319, baseLine05PriceList[2], 419, baseLine05PriceList[2], 201,
                                   baseLine05PriceList[2],
                                   1.18f, baseLine05PriceList[2], 8.1f, baseLine05PriceList[2], 660,
                                   baseLine05PriceList[2]));
        // Row 3 reads price 1400.
        c09Upg.Add(new UpgradeInfo(326, baseLine05PriceList[3], 426, baseLine05PriceList[3], 204,
                                   baseLine05PriceList[3],
                                   1.2f, baseLine05PriceList[3], 7.9f, baseLine05PriceList[3], 690,
                                   baseLine05PriceList[3]));
        // Row 4 reads price 2800.
        c09Upg.Add(new UpgradeInfo(333, baseLine05PriceList[4], 433, baseLine05PriceList[4], 207,
                                   baseLine05PriceList[4],
                                   1.22f, baseLine05PriceList[4], 7.7f, baseLine05PriceList[4], 720,
                                   baseLine05PriceList[4]));
        // Row 5 reads price 5600.
        c09Upg.Add(new UpgradeInfo(340, baseLine05PriceList[5], 440, baseLine05PriceList[5], 210,
                                   baseLine05PriceList[5],
                                   1.24f, baseLine05PriceList[5], 7.5f, baseLine05PriceList[5], 750,
                                   baseLine05PriceList[5]));
        // The seventh row reads price index 5 again. It differs from row 5 only in the sixth
        // value, 750 → 780.
        c09Upg.Add(new UpgradeInfo(340, baseLine05PriceList[5], 440, baseLine05PriceList[5], 210,
                                   baseLine05PriceList[5],
                                   1.24f, baseLine05PriceList[5], 7.5f, baseLine05PriceList[5], 780,
                                   baseLine05PriceList[5]));
        // Key 402, class B. Its fifth integer is 1. The third number, 600, is the largest value
        // passed in that slot across the table.
        dataSet.Add(402, new CarChasisInfo(CarChasisInfo.CAR_CLASS.B, "ELEFANTA", 950, 32000, 600,
                                           2,
                                           1, 2,
                                           "#1A1E21, #8D8D8D, #575757, #F3F3F3",
                                           c09Upg, 3, 3, 4, 5, 1, "car09",
                                           "car09_shop", "Kooper_image", "This is a test car."));

        // c15Upg has seven rows. The first value steps by 8 from 335 to 375, then 380.
        List<UpgradeInfo> c15Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c15Upg.Add(new UpgradeInfo(335, baseLine05PriceList[0], 435, baseLine05PriceList[0], 210,
                                   baseLine05PriceList[0],
                                   1.2f, baseLine05PriceList[0], 8f, baseLine05PriceList[0], 400,
                                   baseLine05PriceList[0]));
        // Row 1 reads price 350.
        c15Upg.Add(new UpgradeInfo(343, baseLine05PriceList[1], 443, baseLine05PriceList[1], 213,
                                   baseLine05PriceList[1],
                                   1.23f, baseLine05PriceList[1], 7.8f, baseLine05PriceList[1], 450,
                                   baseLine05PriceList[1]));
        // Row 2 reads price 700.
        c15Upg.Add(new UpgradeInfo(351, baseLine05PriceList[2], 451, baseLine05PriceList[2], 216,
                                   baseLine05PriceList[2],
                                   1.26f, baseLine05PriceList[2], 7.6f, baseLine05PriceList[2], 500,
                                   baseLine05PriceList[2]));
        // Row 3 reads price 1400.
        c15Upg.Add(new UpgradeInfo(359, baseLine05PriceList[3], 459, baseLine05PriceList[3], 219,
                                   baseLine05PriceList[3],
                                   1.29f, baseLine05PriceList[3], 7.4f, baseLine05PriceList[3], 550,
                                   baseLine05PriceList[3]));
        // Row 4 reads price 2800.
        c15Upg.Add(new UpgradeInfo(367, baseLine05PriceList[4], 467, baseLine05PriceList[4], 222,
                                   baseLine05PriceList[4],
                                   1.32f, baseLine05PriceList[4], 7.2f, baseLine05PriceList[4], 600,
                                   baseLine05PriceList[4]));
        // Row 5 reads price 5600.
        c15Upg.Add(new UpgradeInfo(375, baseLine05PriceList[5], 475, baseLine05PriceList[5], 225,
                                   baseLine05PriceList[5],
                                   1.35f, baseLine05PriceList[5], 7f, baseLine05PriceList[5], 650,
                                   baseLine05PriceList[5]));
        // The seventh row reads price index 5 again. Against row 5, the first value goes 375 →
        // 380, the second 475 → 480, the third 225 → 228 and the fifth 7f → 6.9f.
        c15Upg.Add(new UpgradeInfo(380, baseLine05PriceList[5], 480, baseLine05PriceList[5], 228,
                                   baseLine05PriceList[5],
                                   1.35f, baseLine05PriceList[5], 6.9f, baseLine05PriceList[5], 650,
                                   baseLine05PriceList[5]));
        // Key 403, class B, with the hyphenated name "MI-15". The five integers are 5, 5, 4, 2, 0.
        dataSet.Add(403, new CarChasisInfo(CarChasisInfo.CAR_CLASS.B, "MI-15", 950, 35000, 450,
                                           2,
                                           1, 2, "#FA6F44, #4B4746, #DF3540, #291E1E, #C0C1C5",
                                           c15Upg, 5, 5, 4, 2, 0, "car15",
                                           "car15_shop", "Kooper_image", "This is a test car."));

        // c16Upg has seven rows. The first value steps by 8 from 350 to 390, then 395.
        List<UpgradeInfo> c16Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c16Upg.Add(new UpgradeInfo(350, baseLine05PriceList[0], 450, baseLine05PriceList[0], 210,
                                   baseLine05PriceList[0],
                                   1.13f, baseLine05PriceList[0], 7.6f, baseLine05PriceList[0], 400,
                                   baseLine05PriceList[0]));
        // Row 1 reads price 350.
        c16Upg.Add(new UpgradeInfo(358, baseLine05PriceList[1], 458, baseLine05PriceList[1], 213,
                                   baseLine05PriceList[1],
                                   1.18f, baseLine05PriceList[1], 7.4f, baseLine05PriceList[1], 450,
                                   baseLine05PriceList[1]));
        // Row 2 reads price 700.
        c16Upg.Add(new UpgradeInfo(366, baseLine05PriceList[2], 466, baseLine05PriceList[2], 216,
                                   baseLine05PriceList[2],
                                   1.23f, baseLine05PriceList[2], 7.2f, baseLine05PriceList[2], 500,
                                   baseLine05PriceList[2]));
        // Row 3 reads price 1400.
        c16Upg.Add(new UpgradeInfo(374, baseLine05PriceList[3], 474, baseLine05PriceList[3], 219,
                                   baseLine05PriceList[3],
                                   1.28f, baseLine05PriceList[3], 7f, baseLine05PriceList[3], 550,
                                   baseLine05PriceList[3]));
        // Row 4 reads price 2800.
        c16Upg.Add(new UpgradeInfo(382, baseLine05PriceList[4], 482, baseLine05PriceList[4], 222,
                                   baseLine05PriceList[4],
                                   1.2f, baseLine05PriceList[4], 6.8f, baseLine05PriceList[4], 600,
                                   baseLine05PriceList[4]));
        // Row 5 reads price 5600.
        c16Upg.Add(new UpgradeInfo(390, baseLine05PriceList[5], 490, baseLine05PriceList[5], 225,
                                   baseLine05PriceList[5],
                                   1.22f, baseLine05PriceList[5], 6.6f, baseLine05PriceList[5], 650,
                                   baseLine05PriceList[5]));
        // The seventh row reads price index 5 again. Against row 5, the first value goes 390 →
        // 395, the second 490 → 495 and the fifth 6.6f → 6.4f.
        c16Upg.Add(new UpgradeInfo(395, baseLine05PriceList[5], 495, baseLine05PriceList[5], 225,
                                   baseLine05PriceList[5],
                                   1.22f, baseLine05PriceList[5], 6.4f, baseLine05PriceList[5], 650,
                                   baseLine05PriceList[5]));
        // Key 404 ends the class B block with four cars, keys 401 to 404.
        dataSet.Add(404, new CarChasisInfo(CarChasisInfo.CAR_CLASS.B, "HORNET", 950, 38000, 500,
                                           2,
                                           1, 2, "#211D1D, #414B4A, #EBEBEB, #969EA1, #A40E17",
                                           c16Upg, 4, 5, 3, 3, 0, "car16",
                                           "car16_shop", "Kooper_image", "This is a test car."));

        //CAR CLASS #A#
        List<int> baseLine06PriceList = new List<int>();
        // Class A ladder, based on 400: 0, 400, 800, 1600, 3200, 6400. Its index 5 is the highest
        // single price any row in the table carries.
        baseLine06PriceList.Add(0);
        baseLine06PriceList.Add(400);
        baseLine06PriceList.Add(800);
        baseLine06PriceList.Add(1600);
        baseLine06PriceList.Add(3200);
        baseLine06PriceList.Add(6400);
        // From the class A block on, the second value sits 40 above the first instead of 100.
        // Trace for c17Upg: 500/540, 512/552, up to 560/600. The first value steps by 12 per row.
        List<UpgradeInfo> c17Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c17Upg.Add(new UpgradeInfo(500, baseLine06PriceList[0], 540, baseLine06PriceList[0], 220,
                                   baseLine06PriceList[0],
                                   1.2f, baseLine06PriceList[0], 7.2f, baseLine06PriceList[0], 400,
                                   baseLine06PriceList[0]));
        // Row 1 reads price 400.
        c17Upg.Add(new UpgradeInfo(512, baseLine06PriceList[1], 552, baseLine06PriceList[1], 223,
                                   baseLine06PriceList[1],
                                   1.23f, baseLine06PriceList[1], 7f, baseLine06PriceList[1], 450,
                                   baseLine06PriceList[1]));
        // Row 2 reads price 800.
        c17Upg.Add(new UpgradeInfo(524, baseLine06PriceList[2], 564, baseLine06PriceList[2], 226,
                                   baseLine06PriceList[2],
                                   1.26f, baseLine06PriceList[2], 6.8f, baseLine06PriceList[2], 500,
                                   baseLine06PriceList[2]));
        // Row 3 reads price 1600.
        c17Upg.Add(new UpgradeInfo(536, baseLine06PriceList[3], 576, baseLine06PriceList[3], 229,
                                   baseLine06PriceList[3],
                                   1.29f, baseLine06PriceList[3], 6.6f, baseLine06PriceList[3], 550,
                                   baseLine06PriceList[3]));
        // Row 4 reads price 3200.
        c17Upg.Add(new UpgradeInfo(548, baseLine06PriceList[4], 588, baseLine06PriceList[4], 232,
                                   baseLine06PriceList[4],
                                   1.32f, baseLine06PriceList[4], 6.4f, baseLine06PriceList[4], 600,
                                   baseLine06PriceList[4]));
        // Row 5 reads price 6400. It closes c17Upg with six rows, the only class A list without a
        // seventh row.
        c17Upg.Add(new UpgradeInfo(560, baseLine06PriceList[5], 600, baseLine06PriceList[5], 235,
                                   baseLine06PriceList[5],
                                   1.5f, baseLine06PriceList[5], 6.2f, baseLine06PriceList[5], 650,
                                   baseLine06PriceList[5]));
        // Key 501, class A. Its token string holds four name tokens and no hex tokens. The five
        // integers are 4, 4, 4, 4, 0.
        dataSet.Add(501, new CarChasisInfo(CarChasisInfo.CAR_CLASS.A, "ALBION", 950, 40000, 450,
                                           2,
                                           1, 2,
                                           "car17_color1, car17_color2, car17_color3, car17_color4",
                                           c17Upg, 4, 4, 4, 4, 0, "car17",
                                           "car17_shop", "Kooper_image", "This is a test car."));

        // c18Upg has seven rows. The first value goes 510, then 512, and from there steps by 12 to
        // 548, then 570 and 575, always with the second value 40 above.
        List<UpgradeInfo> c18Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c18Upg.Add(new UpgradeInfo(510, baseLine06PriceList[0], 550, baseLine06PriceList[0], 230,
                                   baseLine06PriceList[0],
                                   1.2f, baseLine06PriceList[0], 7f, baseLine06PriceList[0], 450,
                                   baseLine06PriceList[0]));
        // Row 1 reads price 400.
        c18Upg.Add(new UpgradeInfo(512, baseLine06PriceList[1], 552, baseLine06PriceList[1], 233,
                                   baseLine06PriceList[1],
                                   1.23f, baseLine06PriceList[1], 6.8f, baseLine06PriceList[1], 500,
                                   baseLine06PriceList[1]));
        // Row 2 reads price 800.
        c18Upg.Add(new UpgradeInfo(524, baseLine06PriceList[2], 564, baseLine06PriceList[2], 236,
                                   baseLine06PriceList[2],
                                   1.26f, baseLine06PriceList[2], 6.6f, baseLine06PriceList[2], 550,
                                   baseLine06PriceList[2]));
        // Row 3 reads price 1600.
        c18Upg.Add(new UpgradeInfo(536, baseLine06PriceList[3], 576, baseLine06PriceList[3], 239,
                                   baseLine06PriceList[3],
                                   1.29f, baseLine06PriceList[3], 6.4f, baseLine06PriceList[3], 650,
                                   baseLine06PriceList[3]));
        // Row 4 reads price 3200.
        c18Upg.Add(new UpgradeInfo(548, baseLine06PriceList[4], 588, baseLine06PriceList[4], 242,
                                   baseLine06PriceList[4],
                                   1.32f, baseLine06PriceList[4], 6.2f, baseLine06PriceList[4], 700,
                                   baseLine06PriceList[4]));
        // Row 5 reads price 6400.
        c18Upg.Add(new UpgradeInfo(570, baseLine06PriceList[5], 610, baseLine06PriceList[5], 245,
                                   baseLine06PriceList[5],
                                   1.35f, baseLine06PriceList[5], 6f, baseLine06PriceList[5], 750,
                                   baseLine06PriceList[5]));
        // The seventh row reads price index 5 again. It changes five values against row 5: 570 →
        // 575, 610 → 615, 245 → 248, 1.35f → 1.38f and 6f → 5.8f.
        c18Upg.Add(new UpgradeInfo(575, baseLine06PriceList[5], 615, baseLine06PriceList[5], 248,
                                   baseLine06PriceList[5],
                                   1.38f, baseLine06PriceList[5], 5.8f, baseLine06PriceList[5], 750,
                                   baseLine06PriceList[5]));
        // Key 502, class A. The name contains a dot ("MK.T1"), so code that treats names as plain
        // words must allow punctuation.
        dataSet.Add(502, new CarChasisInfo(CarChasisInfo.CAR_CLASS.A, "MK.T1", 950, 42000, 500, 2,
                                           1, 2, "#F8C753, #E6E7E9, #83EE58, #3F4052, #D6642B",
                                           c18Upg, 5, 5, 5, 3, 0, "car18",
                                           "car18_shop", "Kooper_image", "This is a test car."));

        // c19Upg has seven rows. The first value steps by 10 from 550 to 600, then repeats 600,
        // with the second 40 above it.
        List<UpgradeInfo> c19Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0.
        c19Upg.Add(new UpgradeInfo(550, baseLine06PriceList[0], 590, baseLine06PriceList[0], 240,
                                   baseLine06PriceList[0],
                                   1.2f, baseLine06PriceList[0], 6.6f, baseLine06PriceList[0], 500,
                                   baseLine06PriceList[0]));
        // Row 1 reads price 400.
        c19Upg.Add(new UpgradeInfo(560, baseLine06PriceList[1], 600, baseLine06PriceList[1], 243,
                                   baseLine06PriceList[1],
                                   1.23f, baseLine06PriceList[1], 6.4f, baseLine06PriceList[1], 550,
                                   baseLine06PriceList[1]));
        // Row 2 reads price 800.
        c19Upg.Add(new UpgradeInfo(570, baseLine06PriceList[2], 610, baseLine06PriceList[2], 246,
                                   baseLine06PriceList[2],
                                   1.26f, baseLine06PriceList[2], 6.2f, baseLine06PriceList[2], 600,
                                   baseLine06PriceList[2]));
        // Row 3 reads price 1600.
        c19Upg.Add(new UpgradeInfo(580, baseLine06PriceList[3], 620, baseLine06PriceList[3], 249,
                                   baseLine06PriceList[3],
                                   1.29f, baseLine06PriceList[3], 6f, baseLine06PriceList[3], 650,
                                   baseLine06PriceList[3]));
        // Row 4 reads price 3200.
        c19Upg.Add(new UpgradeInfo(590, baseLine06PriceList[4], 630, baseLine06PriceList[4], 252,
                                   baseLine06PriceList[4],
                                   1.32f, baseLine06PriceList[4], 5.8f, baseLine06PriceList[4], 700,
                                   baseLine06PriceList[4]));
        // Row 5 reads price 6400. The fourth value jumps from 1.32f to 1.5f here.
        c19Upg.Add(new UpgradeInfo(600, baseLine06PriceList[5], 640, baseLine06PriceList[5], 255,
                                   baseLine06PriceList[5],
                                   1.5f, baseLine06PriceList[5], 5.6f, baseLine06PriceList[5], 750,
                                   baseLine06PriceList[5]));
        // The seventh row reads price index 5 again. It differs from row 5 only in the third
        // value, 255 → 258.
        c19Upg.Add(new UpgradeInfo(600, baseLine06PriceList[5], 640, baseLine06PriceList[5], 258,
                                   baseLine06PriceList[5],
                                   1.5f, baseLine06PriceList[5], 5.6f, baseLine06PriceList[5], 750,
                                   baseLine06PriceList[5]));
        // Key 503, class A. Its token string holds six hex tokens.
        dataSet.Add(503, new CarChasisInfo(CarChasisInfo.CAR_CLASS.A, "ZETA", 950, 45000, 500, 2,
                                           1, 2,
                                           "#163B96, #F3D647, #2F93CF, #CA0D23, #515267, #D4DBED",
                                           c19Upg, 5, 4, 4, 4, 0, "car19", "car19_shop",
                                           "Kooper_image", "This is a test car."));

        // c20Upg has seven rows. The first value goes 550, then 600, then rises by 20 per row to
        // 680, then 685, with the second 40 above it.
        List<UpgradeInfo> c20Upg = new List<UpgradeInfo>();
        // Row 0, priced at 0. The third value of 260 is the highest starting third value in the
        // table.
        c20Upg.Add(new UpgradeInfo(550, baseLine06PriceList[0], 590, baseLine06PriceList[0], 260,
                                   baseLine06PriceList[0],
                                   1.3f, baseLine06PriceList[0], 5.9f, baseLine06PriceList[0], 450,
                                   baseLine06PriceList[0]));
        // Row 1 reads price 400.
        c20Upg.Add(new UpgradeInfo(600, baseLine06PriceList[1], 640, baseLine06PriceList[1], 263,
                                   baseLine06PriceList[1],
                                   1.33f, baseLine06PriceList[1], 5.7f, baseLine06PriceList[1], 500,
                                   baseLine06PriceList[1]));
        // Row 2 reads price 800.
        c20Upg.Add(new UpgradeInfo(620, baseLine06PriceList[2], 660, baseLine06PriceList[2], 266,
                                   baseLine06PriceList[2],
                                   1.36f, baseLine06PriceList[2], 5.5f, baseLine06PriceList[2], 550,
                                   baseLine06PriceList[2]));
        // Row 3 reads price 1600.
        c20Upg.Add(new UpgradeInfo(640, baseLine06PriceList[3], 680, baseLine06PriceList[3], 269,
                                   baseLine06PriceList[3],
                                   1.39f, baseLine06PriceList[3], 5.3f, baseLine06PriceList[3], 650,
                                   baseLine06PriceList[3]));
        // Row 4 reads price 3200.
        c20Upg.Add(new UpgradeInfo(660, baseLine06PriceList[4], 700, baseLine06PriceList[4], 272,
                                   baseLine06PriceList[4],
                                   1.42f, baseLine06PriceList[4], 5.1f, baseLine06PriceList[4], 700,
                                   baseLine06PriceList[4]));
        // Row 5 reads price 6400.
        c20Upg.Add(new UpgradeInfo(680, baseLine06PriceList[5], 720, baseLine06PriceList[5], 275,
                                   baseLine06PriceList[5],
                                   1.45f, baseLine06PriceList[5], 4.9f, baseLine06PriceList[5], 750,
                                   baseLine06PriceList[5]));
        // The seventh row reads price index 5 again. It changes all six values against row 5: 685,
        // 725, 278, 1.48f, 4.8f and 800, in place of 680, 720, 275, 1.45f, 4.9f and 750.
        c20Upg.Add(new UpgradeInfo(685, baseLine06PriceList[5], 725, baseLine06PriceList[5], 278,
                                   baseLine06PriceList[5],
                                   1.48f, baseLine06PriceList[5], 4.8f, baseLine06PriceList[5], 800,
                                   baseLine06PriceList[5]));
        // Key 504 is the last entry, which brings the dictionary to 25 cars. Its five integers are
        // 5, 5, 5, 5, 0, and its second number, 49000, is the largest in that slot across the
        // table.
        dataSet.Add(504, new CarChasisInfo(CarChasisInfo.CAR_CLASS.A, "RAZER", 950, 49000, 500, 2,
                                           1, 2,
                                           "#BB0F27, #006CB4, #D4D5DA, #F8512C, #7F44DA",
                                           c20Upg, 5, 5, 5, 5, 0, "car20", "car20_shop",
                                           "Kooper_image", "This is a test car."));
    }
}
