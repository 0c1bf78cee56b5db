/*
 * Builds a fixed lookup table of bot entries keyed by int, filled entirely in the constructor and
 * exposed through the public dataSet dictionary. Keys come in blocks, and in each block the key's
 * last digit matches the entry's first argument, except the rows marked Boss. Those rows sit at
 * last digit 6 and pass 100 instead. Four small int lists built in the constructor are each handed
 * to many entries, and every entry passes null as its last argument. Nothing here reads the table
 * after building it; other code looks entries up by key.
 */
using System.Collections.Generic;

public class BotSet
{
	/// <summary>
	/// Filled once in the constructor. A key not added below, such as 109 or 209, is simply absent.
	/// The field is public and not readonly, so other code can replace or change it.
	/// </summary>
	public Dictionary<int, BotInfo> dataSet = new Dictionary<int, BotInfo>();
	
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key, so a new row needs a key not used
	/// in the blocks below. Every key added here is distinct.
	/// </summary>
	public BotSet()
	{
		// p0 holds 1100 twice. The same List object goes to each entry that names p0, rather than
		// a fresh list per entry.
		List<int> p0 = new List<int>();
		p0.Add(1100);
		p0.Add(1100);
		
		// p1 holds 1400 twice and, like p0, is one list object shared by every entry that names
		// it.
		List<int> p1 = new List<int>();
		p1.Add(1400);
		p1.Add(1400);
		
		// In keys 0 to 9, the second argument is 1 for keys 0 and 1 and 0 for the rest, and only
		// keys 0 and 1 take p0.
		dataSet.Add(0, new BotInfo(0, 1, 101, 0, 0, 0, 0, 3, p0, null));
		dataSet.Add(1, new BotInfo(1, 1, 102, 0, 0, 0, 0, 0, p0, null));

		dataSet.Add(2, new BotInfo(2, 0, 103, 0, 0, 0, 0, 3, p1, null));
		dataSet.Add(3, new BotInfo(3, 0, 101, 0, 0, 0, 0, 4, p1, null));
		dataSet.Add(4, new BotInfo(4, 0, 101, 0, 0, 0, 0, 2, p1, null));
		dataSet.Add(5, new BotInfo(5, 0, 102, 0, 0, 0, 0, 3, p1, null));
		dataSet.Add(6, new BotInfo(6, 0, 103, 0, 0, 0, 0, 2, p1, null));
		dataSet.Add(7, new BotInfo(7, 0, 101, 0, 0, 0, 0, 5, p1, null));
		dataSet.Add(8, new BotInfo(8, 0, 101, 0, 0, 0, 0, 1, p1, null));
		dataSet.Add(9, new BotInfo(9, 0, 102, 0, 0, 0, 0, 3, p1, null));
		
		
		// Keys 100 to 108 stop before 109. All of them pass 101 as the third argument and p1 as
		// the list, and they vary mainly in the eighth argument.
		dataSet.Add(100, new BotInfo(0, 1, 101, 0, 0, 0, 0, 1, p1, null));
		dataSet.Add(101, new BotInfo(1, 1, 101, 0, 0, 0, 0, 5, p1, null));
		dataSet.Add(102, new BotInfo(2, 0, 101, 0, 0, 0, 0, 3, p1, null));
		dataSet.Add(103, new BotInfo(3, 0, 101, 0, 0, 0, 0, 4, p1, null));
		dataSet.Add(104, new BotInfo(4, 0, 101, 0, 0, 0, 0, 5, p1, null));
		dataSet.Add(105, new BotInfo(5, 0, 101, 0, 0, 0, 0, 2, p1, null));
		dataSet.Add(106, new BotInfo(6, 0, 101, 0, 0, 0, 0, 3, p1, null));
		dataSet.Add(107, new BotInfo(7, 0, 101, 0, 0, 0, 0, 1, p1, null));
		dataSet.Add(108, new BotInfo(8, 0, 101, 0, 0, 0, 0, 3, p1, null));
		

		// Keys 110 to 119 repeat keys 0 to 9 with three changes: 110 takes p1 instead of p0, 111
		// and 112 pass 1 as the fifth argument, and 117 to 119 take p0 instead of p1.
		dataSet.Add(110, new BotInfo(0, 1, 101, 0, 0, 0, 0, 3, p1, null));
		dataSet.Add(111, new BotInfo(1, 1, 102, 0, 1, 0, 0, 0, p0, null));
		dataSet.Add(112, new BotInfo(2, 0, 103, 0, 1, 0, 0, 3, p1, null));
		dataSet.Add(113, new BotInfo(3, 0, 101, 0, 0, 0, 0, 4, p1, null));
		dataSet.Add(114, new BotInfo(4, 0, 101, 0, 0, 0, 0, 2, p1, null));
		dataSet.Add(115, new BotInfo(5, 0, 102, 0, 0, 0, 0, 3, p1, null));
		dataSet.Add(116, new BotInfo(6, 0, 103, 0, 0, 0, 0, 2, p1, null));
		dataSet.Add(117, new BotInfo(7, 0, 101, 0, 0, 0, 0, 5, p0, null));
		dataSet.Add(118, new BotInfo(8, 0, 101, 0, 0, 0, 0, 1, p0, null));
		dataSet.Add(119, new BotInfo(9, 0, 102, 0, 0, 0, 0, 3, p0, null));
		
		// Keys 120 to 129 pass 1 as the second argument, except 121. It passes 2 there and 1 in
		// each of the fourth to seventh arguments.
		dataSet.Add(120, new BotInfo(0, 1, 101, 0, 1, 0, 0, 3, p1, null));
		dataSet.Add(121, new BotInfo(1, 2, 102, 1, 1, 1, 1, 0, p0, null));
		dataSet.Add(122, new BotInfo(2, 1, 103, 0, 1, 1, 0, 3, p1, null));
		dataSet.Add(123, new BotInfo(3, 1, 101, 0, 1, 0, 0, 4, p1, null));
		dataSet.Add(124, new BotInfo(4, 1, 101, 0, 1, 0, 0, 2, p1, null));
		dataSet.Add(125, new BotInfo(5, 1, 102, 0, 1, 0, 0, 3, p1, null));
		dataSet.Add(126, new BotInfo(6, 1, 103, 0, 1, 0, 0, 2, p1, null));
		dataSet.Add(127, new BotInfo(7, 1, 101, 0, 0, 0, 0, 5, p0, null));
		dataSet.Add(128, new BotInfo(8, 1, 101, 0, 0, 0, 0, 1, p0, null));
		dataSet.Add(129, new BotInfo(9, 1, 102, 0, 0, 0, 0, 3, p0, null));
		
		// p2 is the only three-element list: 300, 300, 600. In blocks 200 to 618 and in the 1400
		// block, the row with first argument 1 takes it, as do the 1000 block and key 3000.
		List<int> p2 = new List<int>();
		p2.Add(300);
		p2.Add(300);
		p2.Add(600);
		
		// From keys 200 to 208 on, the sixth argument is 2 in every row through 618 and in the
		// 1400 block.
		dataSet.Add(200, new BotInfo(0, 1, 201, 1, 0, 2, 0, 1, p0, null));
		dataSet.Add(201, new BotInfo(1, 1, 202, 1, 2, 2, 0, 3, p2, null));
		dataSet.Add(202, new BotInfo(2, 1, 205, 1, 0, 2, 0, 3, p0, null));
		dataSet.Add(203, new BotInfo(3, 1, 204, 1, 0, 2, 0, 4, p0, null));
		dataSet.Add(204, new BotInfo(4, 1, 101, 1, 0, 2, 0, 5, p0, null));
		dataSet.Add(205, new BotInfo(5, 1, 102, 1, 0, 2, 0, 6, p0, null));
		// This is the only Boss row with 1 as its second and fifth arguments.
		dataSet.Add(206, new BotInfo(100, 1, 202, 2, 1, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(207, new BotInfo(7, 1, 103, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(208, new BotInfo(8, 1, 102, 1, 0, 2, 0, 3, p0, null));
		
		// p3 holds 1 twice. From key 215 on, the row with first argument 5 in each block takes it
		// instead of p0.
		List<int> p3 = new List<int>();
		p3.Add(1);
		p3.Add(1);
		
		// Keys 210 to 218 follow the layout of 200 to 208 with 2 as the second argument, raising
		// the fourth and fifth arguments in the first six rows.
		dataSet.Add(210, new BotInfo(0, 2, 201, 1, 1, 2, 0, 1, p0, null));
		dataSet.Add(211, new BotInfo(1, 2, 202, 2, 3, 2, 0, 3, p2, null));
		dataSet.Add(212, new BotInfo(2, 2, 205, 1, 1, 2, 0, 3, p0, null));
		dataSet.Add(213, new BotInfo(3, 2, 204, 1, 1, 2, 0, 4, p0, null));
		dataSet.Add(214, new BotInfo(4, 2, 101, 1, 1, 2, 0, 5, p0, null));
		dataSet.Add(215, new BotInfo(5, 2, 102, 1, 1, 2, 0, 6, p3, null));
		// From here on, every Boss row passes the same arguments: 100, 2, 202, 2, 2, 2, 1, 1, p0,
		// null.
		dataSet.Add(216, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(217, new BotInfo(7, 2, 103, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(218, new BotInfo(8, 2, 102, 1, 0, 2, 0, 3, p0, null));

		// In every non-Boss row of 220 to 228, the fourth and fifth arguments are one more than in
		// the matching row of 210 to 218. For example, 211 passes 2 and 3, and 221 passes 3 and 4.
		dataSet.Add(220, new BotInfo(0, 2, 201, 2, 2, 2, 0, 1, p0, null));
		dataSet.Add(221, new BotInfo(1, 2, 202, 3, 4, 2, 0, 3, p2, null));
		dataSet.Add(222, new BotInfo(2, 2, 205, 2, 2, 2, 0, 3, p0, null));
		dataSet.Add(223, new BotInfo(3, 2, 204, 2, 2, 2, 0, 4, p0, null));
		dataSet.Add(224, new BotInfo(4, 2, 101, 2, 2, 2, 0, 5, p0, null));
		dataSet.Add(225, new BotInfo(5, 2, 102, 2, 2, 2, 0, 6, p3, null));
		dataSet.Add(226, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(227, new BotInfo(7, 2, 103, 2, 1, 2, 0, 2, p0, null));
		dataSet.Add(228, new BotInfo(8, 2, 102, 2, 1, 2, 0, 3, p0, null));
		
		// Keys 300 to 308 mostly match 210 to 218 but change some third arguments: 304 and 308
		// pass 201, and 307 passes 204.
		dataSet.Add(300, new BotInfo(0, 2, 201, 1, 1, 2, 0, 1, p0, null));
		dataSet.Add(301, new BotInfo(1, 2, 202, 2, 3, 2, 0, 3, p2, null));
		dataSet.Add(302, new BotInfo(2, 2, 205, 1, 1, 2, 0, 3, p0, null));
		dataSet.Add(303, new BotInfo(3, 2, 204, 1, 1, 2, 0, 4, p0, null));
		dataSet.Add(304, new BotInfo(4, 2, 201, 1, 1, 2, 0, 5, p0, null));
		dataSet.Add(305, new BotInfo(5, 2, 102, 1, 1, 2, 0, 6, p3, null));
		dataSet.Add(306, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(307, new BotInfo(7, 2, 204, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(308, new BotInfo(8, 2, 201, 1, 0, 2, 0, 3, p0, null));
		
		// Keys 310 to 318 take the same one-step rise in the fourth and fifth arguments over 300
		// to 308. 311 and 315 also change their third and eighth arguments.
		dataSet.Add(310, new BotInfo(0, 2, 201, 2, 2, 2, 0, 1, p0, null));
		dataSet.Add(311, new BotInfo(1, 2, 302, 3, 4, 2, 0, 4, p2, null));
		dataSet.Add(312, new BotInfo(2, 2, 205, 2, 2, 2, 0, 3, p0, null));
		dataSet.Add(313, new BotInfo(3, 2, 204, 2, 2, 2, 0, 4, p0, null));
		dataSet.Add(314, new BotInfo(4, 2, 201, 2, 2, 2, 0, 5, p0, null));
		dataSet.Add(315, new BotInfo(5, 2, 105, 2, 2, 2, 0, 1, p3, null));
		dataSet.Add(316, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(317, new BotInfo(7, 2, 204, 2, 1, 2, 0, 2, p0, null));
		dataSet.Add(318, new BotInfo(8, 2, 201, 2, 1, 2, 0, 3, p0, null));
		
		// Keys 400 to 408 differ from 300 to 308 only in three rows. 400 passes 301. 401 passes
		// 302 with eighth argument 4. 405 passes 105 with fourth and fifth arguments 2 and eighth
		// argument 1.
		dataSet.Add(400, new BotInfo(0, 2, 301, 1, 1, 2, 0, 1, p0, null));
		dataSet.Add(401, new BotInfo(1, 2, 302, 2, 3, 2, 0, 4, p2, null));
		dataSet.Add(402, new BotInfo(2, 2, 205, 1, 1, 2, 0, 3, p0, null));
		dataSet.Add(403, new BotInfo(3, 2, 204, 1, 1, 2, 0, 4, p0, null));
		dataSet.Add(404, new BotInfo(4, 2, 201, 1, 1, 2, 0, 5, p0, null));
		dataSet.Add(405, new BotInfo(5, 2, 105, 2, 2, 2, 0, 1, p3, null));
		dataSet.Add(406, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(407, new BotInfo(7, 2, 204, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(408, new BotInfo(8, 2, 201, 1, 0, 2, 0, 3, p0, null));
		
		dataSet.Add(410, new BotInfo(0, 2, 301, 2, 2, 2, 0, 1, p0, null));
		dataSet.Add(411, new BotInfo(1, 2, 302, 3, 4, 2, 0, 4, p2, null));
		dataSet.Add(412, new BotInfo(2, 2, 205, 2, 2, 2, 0, 3, p0, null));
		dataSet.Add(413, new BotInfo(3, 2, 204, 2, 2, 2, 0, 4, p0, null));
		dataSet.Add(414, new BotInfo(4, 2, 201, 2, 2, 2, 0, 5, p0, null));
		// 415 and 505 are the only rows that pass 2 as the seventh argument.
		dataSet.Add(415, new BotInfo(5, 2, 105, 3, 3, 2, 2, 1, p3, null));
		dataSet.Add(416, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(417, new BotInfo(7, 2, 204, 2, 1, 2, 0, 2, p0, null));
		dataSet.Add(418, new BotInfo(8, 2, 201, 2, 1, 2, 0, 3, p0, null));

		dataSet.Add(500, new BotInfo(0, 2, 301, 1, 1, 2, 0, 1, p0, null));
		dataSet.Add(501, new BotInfo(1, 2, 304, 2, 3, 2, 0, 1, p2, null));
		dataSet.Add(502, new BotInfo(2, 2, 202, 1, 1, 2, 0, 3, p0, null));
		dataSet.Add(503, new BotInfo(3, 2, 204, 1, 1, 2, 0, 4, p0, null));
		dataSet.Add(504, new BotInfo(4, 2, 302, 1, 1, 2, 0, 5, p0, null));
		dataSet.Add(505, new BotInfo(5, 2, 105, 3, 3, 2, 2, 1, p3, null));
		dataSet.Add(506, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(507, new BotInfo(7, 2, 204, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(508, new BotInfo(8, 2, 201, 1, 0, 2, 0, 3, p0, null));
		
		// Row 515 passes 302 with fourth and fifth arguments 2, lower than 505, so this block does
		// not simply step up from 500 to 508.
		dataSet.Add(510, new BotInfo(0, 2, 301, 2, 2, 2, 0, 1, p0, null));
		dataSet.Add(511, new BotInfo(1, 2, 304, 3, 4, 2, 0, 1, p2, null));
		dataSet.Add(512, new BotInfo(2, 2, 205, 2, 2, 2, 0, 3, p0, null));
		dataSet.Add(513, new BotInfo(3, 2, 204, 2, 2, 2, 0, 4, p0, null));
		dataSet.Add(514, new BotInfo(4, 2, 201, 2, 2, 2, 0, 5, p0, null));
		dataSet.Add(515, new BotInfo(5, 2, 302, 2, 2, 2, 0, 1, p3, null));
		dataSet.Add(516, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(517, new BotInfo(7, 2, 204, 2, 1, 2, 0, 2, p0, null));
		dataSet.Add(518, new BotInfo(8, 2, 201, 2, 1, 2, 0, 3, p0, null));
		
		dataSet.Add(600, new BotInfo(0, 2, 301, 1, 1, 2, 0, 1, p0, null));
		dataSet.Add(601, new BotInfo(1, 2, 403, 2, 3, 2, 0, 2, p2, null));
		dataSet.Add(602, new BotInfo(2, 2, 305, 1, 1, 2, 0, 3, p0, null));
		dataSet.Add(603, new BotInfo(3, 2, 304, 1, 1, 2, 0, 4, p0, null));
		dataSet.Add(604, new BotInfo(4, 2, 201, 1, 1, 2, 0, 5, p0, null));
		dataSet.Add(605, new BotInfo(5, 2, 302, 2, 2, 2, 0, 1, p3, null));
		dataSet.Add(606, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(607, new BotInfo(7, 2, 204, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(608, new BotInfo(8, 2, 201, 1, 0, 2, 0, 3, p0, null));
		
		// 615 keeps the fourth and fifth arguments of 605. It is the one non-Boss row here not
		// raised over 600 to 608.
		dataSet.Add(610, new BotInfo(0, 2, 301, 2, 2, 2, 0, 1, p0, null));
		dataSet.Add(611, new BotInfo(1, 2, 403, 3, 4, 2, 0, 2, p2, null));
		dataSet.Add(612, new BotInfo(2, 2, 305, 2, 2, 2, 0, 3, p0, null));
		dataSet.Add(613, new BotInfo(3, 2, 304, 2, 2, 2, 0, 4, p0, null));
		dataSet.Add(614, new BotInfo(4, 2, 201, 2, 2, 2, 0, 5, p0, null));
		dataSet.Add(615, new BotInfo(5, 2, 302, 2, 2, 2, 0, 1, p3, null));
		dataSet.Add(616, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(617, new BotInfo(7, 2, 204, 2, 1, 2, 0, 2, p0, null));
		dataSet.Add(618, new BotInfo(8, 2, 201, 2, 1, 2, 0, 3, p0, null));

		// Keys 1000 to 1007 differ only in the first argument, 0 to 7. Each passes p2 and zeros in
		// the fourth to seventh arguments.
		dataSet.Add(1000, new BotInfo(0, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1001, new BotInfo(1, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1002, new BotInfo(2, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1003, new BotInfo(3, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1004, new BotInfo(4, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1005, new BotInfo(5, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1006, new BotInfo(6, 2, 101, 0, 0, 0, 0, 3, p2, null));
		dataSet.Add(1007, new BotInfo(7, 2, 101, 0, 0, 0, 0, 3, p2, null));
		
		// Keys 2000 to 2002 pass null instead of a list. They differ only in the first argument
		// and in the fifth, which runs 2, 3, 4.
		dataSet.Add(2000, new BotInfo(0, 2, 504, 0, 2, 0, 0, 3, null, null));
		dataSet.Add(2001, new BotInfo(1, 2, 504, 0, 3, 0, 0, 3, null, null));
		dataSet.Add(2002, new BotInfo(2, 2, 504, 0, 4, 0, 0, 3, null, null));
		
		// Key 3000 matches 2000 except that it passes p2 instead of null and 0 as the fifth
		// argument.
		dataSet.Add(3000, new BotInfo(0, 2, 504, 0, 0, 0, 0, 3, p2, null));
		
		// Keys 4000 to 4009 pass 4 as the fourth and fifth arguments. Their third argument runs
		// 201 to 206 over the first six rows.
		dataSet.Add(4000, new BotInfo(0, 2, 201, 4, 4, 0, 0, 4, p0, null));
		dataSet.Add(4001, new BotInfo(1, 2, 202, 4, 4, 0, 0, 0, p0, null));
		dataSet.Add(4002, new BotInfo(2, 2, 203, 4, 4, 0, 0, 3, p1, null));
		dataSet.Add(4003, new BotInfo(3, 2, 204, 4, 4, 0, 0, 4, p1, null));
		dataSet.Add(4004, new BotInfo(4, 2, 205, 4, 4, 0, 0, 0, p1, null));
		dataSet.Add(4005, new BotInfo(5, 2, 206, 4, 4, 0, 0, 0, p1, null));
		dataSet.Add(4006, new BotInfo(6, 2, 201, 4, 4, 0, 0, 1, p1, null));
		dataSet.Add(4007, new BotInfo(7, 2, 201, 4, 4, 0, 0, 5, p1, null));
		dataSet.Add(4008, new BotInfo(8, 2, 201, 4, 4, 0, 0, 1, p1, null));
		dataSet.Add(4009, new BotInfo(9, 2, 202, 4, 4, 0, 0, 3, p1, null));
		

		// Keys 1400 to 1408 copy 400 to 408 argument for argument, except 1405, whose eighth
		// argument is 0 where 405 has 1. Adding them last has no effect on lookup by key.
		dataSet.Add(1400, new BotInfo(0, 2, 301, 1, 1, 2, 0, 1, p0, null));
		dataSet.Add(1401, new BotInfo(1, 2, 302, 2, 3, 2, 0, 4, p2, null));
		dataSet.Add(1402, new BotInfo(2, 2, 205, 1, 1, 2, 0, 3, p0, null));
		dataSet.Add(1403, new BotInfo(3, 2, 204, 1, 1, 2, 0, 4, p0, null));
		dataSet.Add(1404, new BotInfo(4, 2, 201, 1, 1, 2, 0, 5, p0, null));
		dataSet.Add(1405, new BotInfo(5, 2, 105, 2, 2, 2, 0, 0, p3, null));
		dataSet.Add(1406, new BotInfo(100, 2, 202, 2, 2, 2, 1, 1, p0, null));	//Boss
		dataSet.Add(1407, new BotInfo(7, 2, 204, 1, 0, 2, 0, 2, p0, null));
		dataSet.Add(1408, new BotInfo(8, 2, 201, 1, 0, 2, 0, 3, p0, null));
	}
}
