using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public class SCar
{
	public const int UPGRADE_TYPE_COUNT		= 5;
	public const int WEAPON_SLOT_COUNT		= 5;		// 무기 슬롯 개수
	public const int MINE_SLOT_COUNT		= 5;		// 지뢰 슬롯 개수
	/// <summary>
	/// Read trims saved util lists to this many entries.
	/// </summary>
	public const int UTIL_SLOT_COUNT		= 2;		// 숫자 상관 없지만 0 이어서는 안된다.

	public string name;										// 차 대표 명
	public int carUID;										// 차 chasis 인덱스 
	public int colorID;										// 차 색상
	public int[] arrUpgradeLevels = new int[UPGRADE_TYPE_COUNT];// 업그레이드 레벨
	/// <summary>
	/// Inventory indices, with -1 meaning an empty slot, as set by ClearWeapons and ClearMines.
	/// </summary>
	public int[] arrWeaponIndices = new int[WEAPON_SLOT_COUNT];	// 장착한 무기 인벤 인덱스
	public int[] arrMineIndices = new int[MINE_SLOT_COUNT];		// 장착한 지뢰 인벤 인덱스
	public List<int> listUtilIndices = new List<int>();		// 장착한 유틸 인벤 인덱스

	public SCar()
	{
		Init();
	}

	public void Init()
	{
		name = string.Empty;
				
		ClearAllParts();
	}

	public void ClearUpgrades()
	{
		for(int i = 0; i < UPGRADE_TYPE_COUNT; ++i)
			arrUpgradeLevels[i] = 0;
	}

	public void ClearWeapons()
	{
		for(int i = 0; i < WEAPON_SLOT_COUNT; ++i)
			arrWeaponIndices[i] = -1;
	}

	public void ClearMines()
	{
		for(int i = 0; i < MINE_SLOT_COUNT; ++i)
			arrMineIndices[i] = -1;
	}

	public void ClearUtilities()
	{
		this.listUtilIndices.Clear();
	}

	public void ClearAllParts()
	{
		// Sets -1 so that a car not given a chassis finds no entry in GetCarData.
		this.carUID = -1;

		this.colorID = 0;

		// Null checks allow this to run before the array fields exist; as declared, they are set
		// before the constructor runs.
		if(arrUpgradeLevels != null)	ClearUpgrades();
		if(arrWeaponIndices != null)	ClearWeapons();
		if(arrMineIndices != null)		ClearMines();
		if(listUtilIndices != null)		ClearUtilities();
	}
	
	// 장착된 아이템 중에 있는 아이템이 어떤 아이템에 포함되는지 검색
	public bool IsInUse(int inventoryIndex)
	{
		// 무기
		for(int i = 0; i < WEAPON_SLOT_COUNT; ++i)
		{
			if(this.arrWeaponIndices[i] == inventoryIndex)
				return true;
		}

		// 지뢰
		for(int i = 0; i < MINE_SLOT_COUNT; ++i)
		{
			if(this.arrMineIndices[i] == inventoryIndex)
				return true;
		}

		// 기타
		if(this.listUtilIndices.Contains(inventoryIndex))
			return true;

		return false;
	}

	/// <summary>
	/// Returns null when the chassis index is not in the car catalogue. The remaining bytes of this
	/// car are then left unread, so the caller's stream is left partway through the record.
	/// </summary>
	public static SCar Read(BinaryReader br, int version)
	{
		SCar retCar = new SCar();
		
		retCar.name			= br.ReadString();
		retCar.carUID		= br.ReadInt32();
		retCar.colorID 		= br.ReadInt32();

		CarChasisInfo cci = ItemManager.Instance.GetCarData(retCar.carUID);
		if(cci == null)
		{
			return null;
		}
		
		for(int i = 0; i < UPGRADE_TYPE_COUNT; ++i)
		{
			// Each level is capped to the chassis maximum of the slot it ends in: before v13 that
			// is the next slot, after the shift below.
			retCar.arrUpgradeLevels[i] = Math.Min(br.ReadInt32(), cci.GetMaxUpgradeLevel(version < 13 ? i + 1 : i));
		}

		// v13 미만 버전 보정
		if(version < 13)
		{
			// Files older than v13 had no slot 0. Levels move up one slot, the last one is
			// dropped, and slot 0 starts at 0; for example {3,2,1,0,0} becomes {0,3,2,1,0}.
			for(int i = UPGRADE_TYPE_COUNT- 1; i > 0; --i)
			{
				retCar.arrUpgradeLevels[i] = retCar.arrUpgradeLevels[i - 1];
			}
			retCar.arrUpgradeLevels[0] = 0;
		}

		for(int i = 0; i < WEAPON_SLOT_COUNT; ++i)
		{
			retCar.arrWeaponIndices[i] = br.ReadInt32();
		}

		for(int i = 0; i < MINE_SLOT_COUNT; ++i)
		{
			retCar.arrMineIndices[i] = br.ReadInt32();
		}

		// A count that is zero or less adds no utils.
		int utilSize = br.ReadInt32();
		for(int i = 0; i < utilSize; ++i)
		{
			retCar.listUtilIndices.Add( br.ReadInt32() );
		}
		
		// 기타 최대 스롯 개수 삭제 분에 대한 보정
		if(retCar.listUtilIndices.Count > UTIL_SLOT_COUNT)
		{
			retCar.listUtilIndices.RemoveRange(UTIL_SLOT_COUNT, retCar.listUtilIndices.Count - UTIL_SLOT_COUNT);
		}

		return retCar;
	}

	public void Write(BinaryWriter bw)
	{
		bw.Write(this.name);
		bw.Write(this.carUID);
		bw.Write(this.colorID);
		
		for(int i = 0; i < UPGRADE_TYPE_COUNT; ++i)
		{
			bw.Write(this.arrUpgradeLevels[i]);
		}

		for(int i = 0; i < WEAPON_SLOT_COUNT; ++i)
		{
			bw.Write(this.arrWeaponIndices[i]);
		}
		
		for(int i = 0; i < MINE_SLOT_COUNT; ++i)
		{
			bw.Write(this.arrMineIndices[i]);
		}

		//유틸 저장 개수
		int count = this.listUtilIndices.Count;
		bw.Write(count);
		
		//유틸만 저장
		for(int i = 0; i < count; ++i)
		{
			bw.Write(this.listUtilIndices[i]);
		}
	}
}
