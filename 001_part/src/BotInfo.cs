/*
 * Serializable record of a bot's player profile, grade, chassis, texture, upgrade levels, weapon
 * numbers and utility numbers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BotInfo {
	public PlayerInfo playerInfo;
	public int grade;
	public int carChasisNum;
	public int diffuseTextureNum;
	public List<int> weaponNumSet;
	public List<int> utilNumSet;

	public int spdUpgradeLevel;
	public int accUpgradeLevel;
	public int gripUpgradeLevel;
	public int apUpgradeLevel;

	/// <summary>
	/// playerInfo is taken from a new PlayerSet at index playerNum, which must be in range. Both
	/// lists are stored as given, not copied, and utilNumSet may stay null.
	/// </summary>
	public BotInfo(int playerNum, int grade, int carChasisNum, int spdUpgradeLevel, int accUpgradeLevel, int gripUpgradeLevel, int apUpgradeLevel, int diffuseTextureNum, List<int> weaponNumSet, List<int> utilNumSet = null) {
		PlayerSet ps = new PlayerSet();
		this.playerInfo = ps.playerSet[playerNum];
		this.grade = grade;
		this.spdUpgradeLevel = spdUpgradeLevel;
		this.accUpgradeLevel = accUpgradeLevel;
		this.gripUpgradeLevel = gripUpgradeLevel;
		this.apUpgradeLevel=apUpgradeLevel;
		this.carChasisNum = carChasisNum;
		this.diffuseTextureNum = diffuseTextureNum;
		this.weaponNumSet = weaponNumSet;
		this.utilNumSet = utilNumSet;
	}
}
