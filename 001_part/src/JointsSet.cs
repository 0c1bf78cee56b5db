/*
 * Maps the numbers 1 to 7 to fixed joint name strings; GetJointName reads through the Dictionary
 * indexer, which throws KeyNotFoundException for any other number.
 */
using System;
using System.Collections.Generic;

public class JointsSet {
	public	Dictionary<int, string>	dataSet	= new Dictionary<int, string>();

    public  JointsSet()
    {
        dataSet.Add(1, "newJoint01");
        dataSet.Add(2, "newJoint02");
        dataSet.Add(3, "joint03");
        dataSet.Add(4, "joint04");
        dataSet.Add(5, "backjoint05");
        dataSet.Add(6, "backjoint06");
        dataSet.Add(7, "nullJoint");
    }

    public String GetJointName(int num)
    {
        return dataSet[num];
    }
}
