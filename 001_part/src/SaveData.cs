// SaveData.cs

using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 플레이어 저장 데이터
/// 
/// 싱글톤. One encrypted binary file under Application.persistentDataPath.
/// </summary>
public class SaveData
{
	/// <summary>
	/// MountItem returns these codes, and CheckReadyToBattleRace returns SUCCESS or
	/// DONT_EXIST_WEAPON_PART; only SUCCESS means the change or check went through.
	/// </summary>
	public enum ITEM_ERROR_CODE
	{
		SUCCESS = 0,
		FAIL,
		WRONG_INVENTORY_INDEX,
		WRONG_ITEM_INDEX,
		WRONG_ITEM_TYPE,
		TOO_MANY_WEAPONS,
		TOO_MANY_MINES,
		TOO_MANY_UTIL_PARTS,
		OVERWEIGHT_PARTS,
		ALREADY_MOUNTED_SAME_TYPE_UTIL_PART,
		DONT_EXIST_WEAPON_PART,
	}

	public delegate void CloudResult(bool success, string message);
	/// <summary>
	/// LoadFromCloud passes this instance as localData and the decoded cloud copy as cloudData; the
	/// handler then settles the conflict by calling UseCloudData or UseLocalData.
	/// </summary>
	public delegate void CloudConflict(ref SaveData localData, ref SaveData cloudData);

	public const int POWER_PACKAGE_BOOSTER_PRICE	= 12000;
	private const int POWER_PACKAGE_BOOSTER_HOURS	= 24;
	private const int START_CASH					= 3000;		// 첫 차와 무기 하나를 살 수 있는 금액
	public const int START_CAR_UID					= 101;		// carstore 의 기본 차
	private const int DAILY_BONUS_MAX_DAY			= 5;		// 하루에 10% 씩, 최대 50%
	/// <summary>
	/// IsNeededQueryRate compares RaceCountTotal with this count.
	/// </summary>
	private const int RACE_COUNT_TO_QUERY_RATE		= 10;

	private const string FILENAME = "savedata";
	/// <summary>
	/// Written into every save; Read accepts this or any lower number and passes it on to
	/// SCar.Read, but throws for a higher one.
	/// </summary>
	private static readonly int VERSION = 13;
	/// <summary>
	/// Written first as a length-prefixed string, so Read can reject a file that does not start
	/// with it before touching any field.
	/// </summary>
	private static readonly string HEADER = "SAV";

	/// <summary>
	/// The static field is initialised when Nested is first touched, which happens on the first
	/// Instance access. The private constructor still allows LoadFromCloud to build a second,
	/// separate instance for the cloud copy.
	/// </summary>
	private class Nested
	{
		internal static readonly SaveData instance = new SaveData();
	}

	public static SaveData Instance
	{
		get { return Nested.instance; }
	}

	private SaveData()
	{
		// Only sets defaults; nothing is read from disk until Load is called.
		Init();
	}

	/// <summary>
	/// Load sets this even when the file is missing or reading it failed, so it means "Load ran",
	/// not "a file was read".
	/// </summary>
	public bool IsLoaded { get; private set; }

	public string PlayerID { get; set; }
	public string PlayerName { get; set; }
	public int Cash { get; set; }
	public int CurCarUID { get; set; }
	public int CurSeasonIndex { get; set; }			// 1 부터
	public int UnlockedSeasonIndex { get; set; }		// 이 시즌까지 구입/해제됨
	public bool IsShowAllCar { get; set; }
	public bool IsRandomColor { get; set; }
	public bool IsNewToMetalRacer { get; set; }
	public bool IsSpecialOffered { get; set; }

	public int DailyBonus { get; private set; }			// 연속 접속 일수 (1 ~ DAILY_BONUS_MAX_DAY)
	/// <summary>
	/// Set when CheckDailyBonusPlayDate grants a new day, cleared by reading DailyBonusRateValue.
	/// </summary>
	public bool IsNeededDailyBonus { get; private set; }

	public float PlayTime { get; private set; }			// 초
	public DateTime LastPlayedTime { get; private set; }
	public int KillCount { get; private set; }
	public int RamCount { get; private set; }
	public int RaceCountTotal { get; private set; }

	/// <summary>
	/// Cars are written and read back in list order.
	/// </summary>
	private List<SCar> mCars = new List<SCar>();
	/// <summary>
	/// Keyed by inventory index; car weapon, mine and utility slots store these keys, with -1
	/// marking an empty slot.
	/// </summary>
	private Dictionary<int, CInvenData> mInventory = new Dictionary<int, CInvenData>();
	/// <summary>
	/// Key for the next AddItemToInventory. Read raises it to one past the highest stored key, for
	/// example keys 0, 3 and 7 give 8; removing items never lowers it.
	/// </summary>
	private int mNextInventoryIndex;
	private Dictionary<int, TrackClearInfo> mTrackClearInfos = new Dictionary<int, TrackClearInfo>();
	private Dictionary<int, int> mCarPaints = new Dictionary<int, int>();			// carUID, 칠한 paint
	private Dictionary<int, int> mUnlockedPaints = new Dictionary<int, int>();		// carUID, 열린 마지막 paint
	private List<SItemData> mUnlockedItems = new List<SItemData>();
	private Dictionary<int, int> mCarRaceCounts = new Dictionary<int, int>();		// carUID, 레이스 수
	private Dictionary<int, int> mWeaponRaceCounts = new Dictionary<int, int>();	// weapon index, 레이스 수
	private bool mIsDoubleReward;
	/// <summary>
	/// The booster runs while the current time is before this; MinValue means it was never bought.
	/// </summary>
	private DateTime mPowerPackageEndTime;
	/// <summary>
	/// The date (midnight, from DateTime.Today) of the last daily bonus grant.
	/// </summary>
	private DateTime mDailyBonusDate;
	private bool mIsRated;
	/// <summary>
	/// Write does not store this flag, so it lasts only while the app runs.
	/// </summary>
	private bool mIsUnlockedAllPaintsTemporary;

	/// <summary>
	/// Sets every stored field back to its default and empties every collection; Read only adds to
	/// the lists, so it depends on this having run first.
	/// </summary>
	private void Init()
	{
		PlayerID = string.Empty;
		PlayerName = "PLAYER";
		Cash = START_CASH;
		CurCarUID = START_CAR_UID;
		CurSeasonIndex = 1;
		UnlockedSeasonIndex = 1;
		IsShowAllCar = true;
		IsRandomColor = false;
		IsNewToMetalRacer = true;
		IsSpecialOffered = false;
		DailyBonus = 0;
		IsNeededDailyBonus = false;
		PlayTime = 0.0f;
		LastPlayedTime = DateTime.MinValue;
		KillCount = 0;
		RamCount = 0;
		RaceCountTotal = 0;

		mCars.Clear();
		mInventory.Clear();
		mNextInventoryIndex = 0;
		mTrackClearInfos.Clear();
		mCarPaints.Clear();
		mUnlockedPaints.Clear();
		mUnlockedItems.Clear();
		mCarRaceCounts.Clear();
		mWeaponRaceCounts.Clear();
		mIsDoubleReward = false;
		mPowerPackageEndTime = DateTime.MinValue;
		mDailyBonusDate = DateTime.MinValue;
		mIsRated = false;
	}

	// 데이타 초기화
	public void TestingInit()
	{
		Init();
		// Writes the defaults straight to the save file, replacing whatever was there.
		Save();
	}

	#region FILE
	private static string GetPath(string fileName)
	{
		// A null or empty name selects the default file; Load and the cloud methods only ever use
		// the default one.
		return Application.persistentDataPath + "/" + (string.IsNullOrEmpty(fileName) ? FILENAME : fileName);
	}

	/// <summary>
	/// Starts from the defaults; a missing file leaves them, a bad one keeps what was read before the error.
	/// </summary>
	public void Load()
	{
		// Resetting first means a missing file leaves exactly the defaults.
		Init();

		string path = GetPath(string.Empty);
		if(File.Exists(path))
		{
			try
			{
				// The whole file is decrypted by CommonData and parsed from memory; an exception
				// from either step is caught below, so Load does not throw for a bad file.
				BinaryReader br = new BinaryReader(new MemoryStream(CommonData.Instance.Decrypt(File.ReadAllBytes(path))));
				Read(br);
			}
			catch(Exception e)
			{
				Debug.Log(e.Message);
			}
		}

		IsLoaded = true;
	}

	public void Save(string fileName = "")
	{
		// The data is built in memory, encrypted as one buffer and written with a single
		// WriteAllBytes call.
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		Write(bw);
		// Flushed so that every buffered byte is in the stream before ToArray copies it.
		bw.Flush();

		File.WriteAllBytes(GetPath(fileName), CommonData.Instance.Encrypt(ms.ToArray()));
	}

	/// <summary>
	/// Field order mirrors Write exactly; any change to one must be made to the other.
	/// </summary>
	private void Read(BinaryReader br)
	{
		//헤더정보
		if(br.ReadString() != HEADER)
		{
			throw new Exception("Invalid header.");
		}

		//버전
		int version = br.ReadInt32();
		if(version > VERSION)
		{
			throw new Exception("Invalid version number.");
		}

		PlayerID = br.ReadString();
		PlayerName = br.ReadString();
		Cash = br.ReadInt32();
		CurCarUID = br.ReadInt32();

		int count = br.ReadInt32();
		for(int i = 0; i < count; ++i)
		{
			SCar car = SCar.Read(br, version);
			// A car that SCar.Read returns as null is dropped, but its bytes have still been
			// consumed, so later fields stay aligned.
			if(car != null)
				mCars.Add(car);
		}

		count = br.ReadInt32();
		for(int i = 0; i < count; ++i)
		{
			int index = br.ReadInt32();
			CInvenData data = new CInvenData();
			data.Read(br);
			// A repeated index overwrites the earlier entry instead of throwing.
			mInventory[index] = data;
			mNextInventoryIndex = Math.Max(mNextInventoryIndex, index + 1);
		}

		count = br.ReadInt32();
		for(int i = 0; i < count; ++i)
		{
			TrackClearInfo tci = TrackClearInfo.Read(br);
			// Entries are keyed by their own trackUID; Write stores no separate key.
			mTrackClearInfos[tci.trackUID] = tci;
		}

		ReadDictionary(br, mCarPaints);
		ReadDictionary(br, mUnlockedPaints);

		count = br.ReadInt32();
		for(int i = 0; i < count; ++i)
		{
			SItemData.PART_TYPE pt = (SItemData.PART_TYPE)br.ReadInt32();
			mUnlockedItems.Add(new SItemData(pt, br.ReadInt32()));
		}

		CurSeasonIndex = br.ReadInt32();
		UnlockedSeasonIndex = br.ReadInt32();
		mIsDoubleReward = br.ReadBoolean();
		// Dates are stored as Ticks only; the DateTimeKind is not kept.
		mPowerPackageEndTime = new DateTime(br.ReadInt64());
		DailyBonus = br.ReadInt32();
		mDailyBonusDate = new DateTime(br.ReadInt64());
		IsNeededDailyBonus = br.ReadBoolean();

		PlayTime = br.ReadSingle();
		LastPlayedTime = new DateTime(br.ReadInt64());
		KillCount = br.ReadInt32();
		RamCount = br.ReadInt32();
		RaceCountTotal = br.ReadInt32();
		ReadDictionary(br, mCarRaceCounts);
		ReadDictionary(br, mWeaponRaceCounts);

		IsNewToMetalRacer = br.ReadBoolean();
		IsSpecialOffered = br.ReadBoolean();
		mIsRated = br.ReadBoolean();
		IsShowAllCar = br.ReadBoolean();
		IsRandomColor = br.ReadBoolean();
	}

	/// <summary>
	/// Field order must stay in step with Read.
	/// </summary>
	private void Write(BinaryWriter bw)
	{
		bw.Write(HEADER);
		bw.Write(VERSION);

		bw.Write(PlayerID);
		bw.Write(PlayerName);
		bw.Write(Cash);
		bw.Write(CurCarUID);

		bw.Write(mCars.Count);
		foreach(SCar car in mCars)
			car.Write(bw);

		// Each inventory entry is written as its key followed by the CInvenData body.
		bw.Write(mInventory.Count);
		foreach(KeyValuePair<int, CInvenData> kv in mInventory)
		{
			bw.Write(kv.Key);
			kv.Value.Write(bw);
		}

		bw.Write(mTrackClearInfos.Count);
		// No key is written here; Read rebuilds it from tci.trackUID.
		foreach(TrackClearInfo tci in mTrackClearInfos.Values)
			tci.Write(bw);

		WriteDictionary(bw, mCarPaints);
		WriteDictionary(bw, mUnlockedPaints);

		bw.Write(mUnlockedItems.Count);
		foreach(SItemData item in mUnlockedItems)
		{
			bw.Write((int)item.type);
			bw.Write(item.index);
		}

		bw.Write(CurSeasonIndex);
		bw.Write(UnlockedSeasonIndex);
		bw.Write(mIsDoubleReward);
		bw.Write(mPowerPackageEndTime.Ticks);
		bw.Write(DailyBonus);
		bw.Write(mDailyBonusDate.Ticks);
		bw.Write(IsNeededDailyBonus);

		bw.Write(PlayTime);
		bw.Write(LastPlayedTime.Ticks);
		bw.Write(KillCount);
		bw.Write(RamCount);
		bw.Write(RaceCountTotal);
		WriteDictionary(bw, mCarRaceCounts);
		WriteDictionary(bw, mWeaponRaceCounts);

		bw.Write(IsNewToMetalRacer);
		bw.Write(IsSpecialOffered);
		bw.Write(mIsRated);
		bw.Write(IsShowAllCar);
		bw.Write(IsRandomColor);
	}

	/// <summary>
	/// Format shared with WriteDictionary: a count, then that many key/value Int32 pairs. A
	/// repeated key keeps the last value.
	/// </summary>
	private static void ReadDictionary(BinaryReader br, Dictionary<int, int> dic)
	{
		int count = br.ReadInt32();
		for(int i = 0; i < count; ++i)
		{
			int key = br.ReadInt32();
			dic[key] = br.ReadInt32();
		}
	}

	private static void WriteDictionary(BinaryWriter bw, Dictionary<int, int> dic)
	{
		bw.Write(dic.Count);
		foreach(KeyValuePair<int, int> kv in dic)
		{
			bw.Write(kv.Key);
			bw.Write(kv.Value);
		}
	}
	#endregion

	#region CLOUD
	public static bool IsCloudAvailable()
	{
		return CommonData.Instance.IsCloudAvailable;
	}

	/// <summary>
	/// Holds the decoded cloud copy from LoadFromCloud until UseCloudData writes it out;
	/// UseCloudData needs LoadFromCloud to have set it first, or this is null.
	/// </summary>
	private SaveData mCloudData;

	/// <summary>
	/// Loads the local save and the signed-in player's cloud copy; a cloud copy that differs from the local one is a conflict for the player to settle.
	/// </summary>
	public void LoadFromCloud(CloudResult onComplete, CloudConflict onConflict)
	{
		// The local file is read first, so the conflict handler sees the local state in this
		// instance.
		Load();
		// Null both when the cloud is unavailable and when the load returns nothing; both are
		// reported as "failed".
		byte[] data = IsCloudAvailable() ? Prime31.PlayGameServices.loadCloudData() : null;
		if(data == null)
		{
			onComplete(false, "failed");
			return;
		}

		mCloudData = new SaveData();
		// Unlike Load, this Read runs without a try/catch, so a bad header or version in the cloud
		// data propagates to the caller.
		mCloudData.Read(new BinaryReader(new MemoryStream(CommonData.Instance.Decrypt(data))));
		string path = GetPath(string.Empty);
		// Both sides are the encrypted bytes, compared as Base64 strings; identical bytes are
		// reported as "same" and skip the conflict. Without a local file, any cloud data goes to
		// the conflict handler.
		if(File.Exists(path) && Convert.ToBase64String(data) == Convert.ToBase64String(File.ReadAllBytes(path)))
		{
			onComplete(true, "same");
			return;
		}

		SaveData localData = this;
		onConflict(ref localData, ref mCloudData);
	}

	/// <summary>
	/// The local file is saved first and its exact encrypted bytes are uploaded, so a later
	/// LoadFromCloud can find the two copies byte-identical.
	/// </summary>
	public void SaveToCloud(CloudResult onComplete = null)
	{
		Save();
		// The && stops the upload from being attempted when the cloud is unavailable.
		bool ok = IsCloudAvailable() && Prime31.PlayGameServices.saveCloudData(File.ReadAllBytes(GetPath(string.Empty)));
		if(onComplete != null)
			onComplete(ok, ok ? "saved" : "failed");
	}

	public void UseCloudData()
	{
		// The cloud copy replaces the default file, and this instance is then reloaded from that
		// file rather than copied from mCloudData.
		mCloudData.Save();
		Load();
	}

	public void UseLocalData()
	{
		// Keeping the local data means writing it and uploading it over the cloud copy.
		SaveToCloud();
	}
	#endregion

	#region CARS
	public SCar CurrentCar
	{
		// Null when the current UID is not among the owned cars.
		get { return GetCarByUID(CurCarUID); }
	}

	public int CarCount
	{
		get { return mCars.Count; }
	}

	/// <summary>
	/// Linear search; returns the first car with that UID.
	/// </summary>
	public SCar GetCarByUID(int carUID)
	{
		foreach(SCar car in mCars)
		{
			if(car.carUID == carUID)
				return car;
		}

		return null;
	}

	public void AddNewCar(int carUID)
	{
		CarChasisInfo cci = ItemManager.Instance.GetCarData(carUID);
		// Unknown UIDs and cars already owned are ignored without any error.
		if(cci == null || GetCarByUID(carUID) != null)
			return;

		SCar car = new SCar();
		car.name = cci.partName;
		car.carUID = carUID;
		mCars.Add(car);
	}

	public int GetFullyUpgradedCarCount()
	{
		int count = 0;
		foreach(SCar car in mCars)
		{
			CarChasisInfo cci = ItemManager.Instance.GetCarData(car.carUID);
			bool isFull = true;
			for(int i = 0; i < SCar.UPGRADE_TYPE_COUNT; ++i)
			{
				// A car counts only if every upgrade type has reached its chassis maximum.
				if(car.arrUpgradeLevels[i] < cci.GetMaxUpgradeLevel(i))
					isFull = false;
			}

			if(isFull)
				count++;
		}

		return count;
	}

	// 카팩: 해당 클래스의 차 전부 (ALL 은 전체 차)
	private static List<KeyValuePair<int, CarChasisInfo>> GetCarPack(CarChasisInfo.CAR_CLASS carClass)
	{
		// ALL is sent to GetCarList as NONE.
		return ItemManager.Instance.GetCarList(carClass == CarChasisInfo.CAR_CLASS.ALL ? CarChasisInfo.CAR_CLASS.NONE : carClass);
	}

	public bool IsOwnedCarPack(CarChasisInfo.CAR_CLASS carClass)
	{
		// True only when every car in the pack is owned; an empty pack counts as owned.
		foreach(KeyValuePair<int, CarChasisInfo> kv in GetCarPack(carClass))
		{
			if(GetCarByUID(kv.Key) == null)
				return false;
		}

		return true;
	}

	// 구입한 카팩의 차를 모두 준다
	public void SetOwnedCarPack(CarChasisInfo.CAR_CLASS carClass)
	{
		// AddNewCar skips cars already owned, so calling this again for the same pack is harmless.
		foreach(KeyValuePair<int, CarChasisInfo> kv in GetCarPack(carClass))
			AddNewCar(kv.Key);
	}

	/// <summary>
	/// The dearest car not owned yet that the cash can pay for, in class then price order; -1 when none.
	/// </summary>
	public int GetRecommendedCarUIDByCash()
	{
		int carUID = -1;
		foreach(KeyValuePair<int, CarChasisInfo> kv in ItemManager.Instance.GetCarList())
		{
			// Each later match overwrites carUID, so the result is the last qualifying car in list
			// order. For example, with 5000 cash and unowned cars priced 2000, 4000 and 6000, the
			// 4000 car is returned.
			if(kv.Value.price <= Cash && GetCarByUID(kv.Key) == null)
				carUID = kv.Key;
		}

		return carUID;
	}
	#endregion

	#region INVENTORY
	// 새 인벤 인덱스를 돌려준다
	public int AddItemToInventory(SItemData.PART_TYPE pt, int index)
	{
		CInvenData data = new CInvenData();
		data.itemData = new SItemData(pt, index);
		mInventory.Add(mNextInventoryIndex, data);

		// Post-increment returns the key just used: with next at 8, the item is stored under 8, 8
		// is returned and next becomes 9.
		return mNextInventoryIndex++;
	}

	public bool EraseItemFromInventory(int inventoryIndex)
	{
		// Only the inventory entry is removed; a car slot that held this index still contains it.
		return mInventory.Remove(inventoryIndex);
	}

	public Dictionary<int, CInvenData> GetInventory<T>() where T : BasePartInfo
	{
		// A new dictionary filtered by part type, holding the same CInvenData objects as the
		// inventory.
		Dictionary<int, CInvenData> ret = new Dictionary<int, CInvenData>();
		foreach(KeyValuePair<int, CInvenData> kv in mInventory)
		{
			if(kv.Value.itemData.type == SItemData.GetPartEnum<T>())
				ret.Add(kv.Key, kv.Value);
		}

		return ret;
	}

	// The stored object itself, so upgrades made on it are saved.
	public bool GetInventoryItemDataByIndex(int inventoryIndex, out CInvenData invenData)
	{
		return mInventory.TryGetValue(inventoryIndex, out invenData);
	}

	public bool GetItemDataByInventoryIndex(int inventoryIndex, out SItemData itemData)
	{
		CInvenData data;
		// On a miss the out value is SItemData.none and the result is false.
		itemData = SItemData.none;
		if(!mInventory.TryGetValue(inventoryIndex, out data))
			return false;

		itemData = data.itemData;
		return true;
	}

	private BasePartInfo GetPartInfo(int inventoryIndex)
	{
		CInvenData data;
		if(!mInventory.TryGetValue(inventoryIndex, out data))
			return null;

		// Null for an unknown inventory index; otherwise ItemManager looks up the part by type and
		// item index.
		return ItemManager.Instance.GetItemByIndex(data.itemData.type, data.itemData.index);
	}

	public bool IsInUse(int inventoryIndex)
	{
		return GetCarDataByInventoryIndexInUse(inventoryIndex) != null;
	}

	public SCar GetCarDataByInventoryIndexInUse(int inventoryIndex)
	{
		// Returns the first car with the index in any of its slots.
		foreach(SCar car in mCars)
		{
			if(car.IsInUse(inventoryIndex))
				return car;
		}

		return null;
	}

	// 리워드 아이템은 해제 전까지 잠겨 있다
	public bool IsLockedItem(SItemData item)
	{
		// NONE items and already unlocked items are never locked; any other item is locked only if
		// some track gives it as its reward.
		if(item.type == SItemData.PART_TYPE.NONE || mUnlockedItems.Contains(item))
			return false;

		foreach(TrackInfo ti in CommonData.Instance.GetAllTrackList())
		{
			if(ti.rewardItem == item)
				return true;
		}

		return false;
	}

	public bool UnlockItem(SItemData item)
	{
		// Once an item is unlocked, IsLockedItem returns false for it, so the same item is never
		// added twice.
		if(!IsLockedItem(item))
			return false;

		mUnlockedItems.Add(item);
		return true;
	}
	#endregion

	#region MOUNT
	/// <summary>
	/// Forward weapons and mines take a free slot of the chassis' forward/backward counts, utilities one of
	/// maxUtilCount; a utility of the same type is replaced only when replaceSameType is set. The parts'
	/// weight must stay within the support weight, which each suspension raises by its percentage.
	/// A part fitted to another car moves to this one.
	/// </summary>
	public ITEM_ERROR_CODE MountItem(int inventoryIndex, int carUID, bool replaceSameType = false)
	{
		CInvenData data;
		if(!mInventory.TryGetValue(inventoryIndex, out data))
			return ITEM_ERROR_CODE.WRONG_INVENTORY_INDEX;

		SCar car = GetCarByUID(carUID);
		CarChasisInfo cci = ItemManager.Instance.GetCarData(carUID);
		if(car == null || cci == null)
			return ITEM_ERROR_CODE.FAIL;

		BasePartInfo part = GetPartInfo(inventoryIndex);
		if(part == null)
			return ITEM_ERROR_CODE.WRONG_ITEM_INDEX;

		// 장착 후 차에 달릴 파츠들
		List<int> parts = new List<int>(car.arrWeaponIndices);
		parts.AddRange(car.arrMineIndices);
		parts.AddRange(car.listUtilIndices);
		parts.Remove(inventoryIndex);

		WeaponPartInfo wpi = part as WeaponPartInfo;
		UtilInfo ui = part as UtilInfo;
		int[] slots = null;
		int slot = -1;
		int replaced = -1;
		if(wpi != null)
		{
			// A weapon facing backward is a mine and goes in the mine slots.
			bool isMine = (wpi.directionType == WeaponPartInfo.DirectionType.Backward);
			slots = isMine ? car.arrMineIndices : car.arrWeaponIndices;
			// The search for a free (-1) slot only covers the first forwardWeaponCount or
			// backwardWeaponCount entries. For example, with a count of 2 and slots {5, -1, -1},
			// slot 1 is chosen.
			slot = Array.IndexOf(slots, -1, 0, isMine ? cci.backwardWeaponCount : cci.forwardWeaponCount);
			if(slot < 0)
				return isMine ? ITEM_ERROR_CODE.TOO_MANY_MINES : ITEM_ERROR_CODE.TOO_MANY_WEAPONS;
		}
		else if(ui != null)
		{
			// If several utilities share the type, the last one found is the one replaced.
			foreach(int index in car.listUtilIndices)
			{
				UtilInfo other = GetPartInfo(index) as UtilInfo;
				if(other != null && other.type == ui.type)
					replaced = index;
			}

			if(replaced >= 0 && !replaceSameType)
				return ITEM_ERROR_CODE.ALREADY_MOUNTED_SAME_TYPE_UTIL_PART;

			// A replaced utility frees its place: with maxUtilCount 3, three mounted and one of
			// them replaced, 3 - 1 = 2 is below 3, so the mount passes.
			if(car.listUtilIndices.Count - (replaced >= 0 ? 1 : 0) >= cci.maxUtilCount)
				return ITEM_ERROR_CODE.TOO_MANY_UTIL_PARTS;

			// With nothing replaced this removes one -1 entry, which the weight loop would skip
			// anyway.
			parts.Remove(replaced);
		}
		else
		{
			return ITEM_ERROR_CODE.WRONG_ITEM_TYPE;
		}

		parts.Add(inventoryIndex);
		float weight = 0.0f;
		float supportWeight = cci.supportWeight;
		foreach(int index in parts)
		{
			BasePartInfo bpi = GetPartInfo(index);
			if(bpi == null)
				continue;

			weight += bpi.weight;
			UtilInfo suspension = bpi as UtilInfo;
			if(suspension != null && suspension.type == UtilInfo.Type.SUSPENSION)
				supportWeight += supportWeight * (suspension.value / 100.0f);
		}

		// A weight exactly equal to the support weight is allowed.
		if(weight > supportWeight)
			return ITEM_ERROR_CODE.OVERWEIGHT_PARTS;

		// The part is detached from every car, this one included, before it is placed, so it ends
		// up in only one slot.
		foreach(SCar other in mCars)
			RemovePart(other, inventoryIndex);

		if(slots != null)
		{
			slots[slot] = inventoryIndex;
		}
		else
		{
			// Removing -1 when nothing was replaced changes nothing, because a utility list holds
			// only inventory indices.
			car.listUtilIndices.Remove(replaced);
			car.listUtilIndices.Add(inventoryIndex);
		}

		return ITEM_ERROR_CODE.SUCCESS;
	}

	/// <summary>
	/// Returns the slot the part left, or -1 when it is not mounted or is a suspension, which stays on.
	/// </summary>
	public int UnmountItem(int inventoryIndex)
	{
		// Returns -1 when no car holds the part.
		SCar car = GetCarDataByInventoryIndexInUse(inventoryIndex);
		if(car == null)
			return -1;

		UtilInfo ui = GetPartInfo(inventoryIndex) as UtilInfo;
		if(ui != null && ui.type == UtilInfo.Type.SUSPENSION)
			return -1;

		return RemovePart(car, inventoryIndex);
	}

	private static int RemovePart(SCar car, int inventoryIndex)
	{
		// Weapons are searched first, then mines, then utilities; the result is the position
		// within whichever one held the part.
		int slot = Array.IndexOf(car.arrWeaponIndices, inventoryIndex);
		if(slot >= 0)
		{
			car.arrWeaponIndices[slot] = -1;
			return slot;
		}

		slot = Array.IndexOf(car.arrMineIndices, inventoryIndex);
		if(slot >= 0)
		{
			car.arrMineIndices[slot] = -1;
			return slot;
		}

		slot = car.listUtilIndices.IndexOf(inventoryIndex);
		if(slot >= 0)
			car.listUtilIndices.RemoveAt(slot);

		return slot;
	}

	// 무기나 지뢰가 하나라도 있어야 배틀 레이스 가능
	public ITEM_ERROR_CODE CheckReadyToBattleRace(SCar car)
	{
		for(int i = 0; i < SCar.WEAPON_SLOT_COUNT; ++i)
		{
			// A slot counts only if its index is still an inventory key, so an empty (-1) slot or
			// an erased item does not count.
			if(mInventory.ContainsKey(car.arrWeaponIndices[i]) || mInventory.ContainsKey(car.arrMineIndices[i]))
				return ITEM_ERROR_CODE.SUCCESS;
		}

		return ITEM_ERROR_CODE.DONT_EXIST_WEAPON_PART;
	}
	#endregion

	#region PAINT
	public int GetCarPaintInfo(int carUID)
	{
		int paint;
		// A car never painted gets 0.
		mCarPaints.TryGetValue(carUID, out paint);
		return paint;
	}

	public void SetCarPaintInfo(int carUID, int paintIndex)
	{
		mCarPaints[carUID] = paintIndex;
	}

	// Paint 0 is always open; later ones open in order.
	public bool IsLockedPaint(int carUID, int paintIndex)
	{
		int unlocked;
		mUnlockedPaints.TryGetValue(carUID, out unlocked);
		// While the temporary toggle is on, every paint is open.
		return !mIsUnlockedAllPaintsTemporary && paintIndex > unlocked;
	}

	/// <summary>
	/// Opens the car's next locked paint and returns its paintList entry, or an empty string when all are open.
	/// </summary>
	public string UnlockPaintConvenience(int carUID)
	{
		CarChasisInfo cci = ItemManager.Instance.GetCarData(carUID);
		int next;
		// A car with no entry starts at 0, so the first call opens paint 1. With 2 open and a
		// paintList of 4, this call opens 3; the next one finds 4 >= 4 and returns empty.
		mUnlockedPaints.TryGetValue(carUID, out next);
		next++;
		if(cci == null || next >= cci.paintList.Count)
			return string.Empty;

		mUnlockedPaints[carUID] = next;
		return cci.paintList[next];
	}

	public bool IsUnlockedAllPaintsTemporary()
	{
		return mIsUnlockedAllPaintsTemporary;
	}

	public void UnlockAllPaintsTemporaryToggle()
	{
		mIsUnlockedAllPaintsTemporary = !mIsUnlockedAllPaintsTemporary;
	}
	#endregion

	#region TRACK
	public TrackClearInfo GetTrackClearInfo(int trackUID)
	{
		TrackClearInfo tci;
		mTrackClearInfos.TryGetValue(trackUID, out tci);
		return tci;
	}

	/// <summary>
	/// Records a finished race with the current car and returns the stars it gained (TrackClearInfo.SetInfo).
	/// </summary>
	public int SetTrackClearInfo(int trackUID, int rank, bool achievement1, bool achievement2, float lapTime)
	{
		TrackClearInfo tci = GetTrackClearInfo(trackUID);
		if(tci == null)
		{
			tci = new TrackClearInfo();
			tci.trackUID = trackUID;
			// A track raced for the first time gets a new entry before the counts are updated.
			mTrackClearInfos.Add(trackUID, tci);
		}

		RaceCountTotal++;
		SCar car = CurrentCar;
		if(car != null)
		{
			AddCount(mCarRaceCounts, car.carUID);
			// Only forward weapons are counted, and by item index rather than inventory index, so
			// two copies of the same weapon add 2 for one race.
			foreach(int index in car.arrWeaponIndices)
			{
				SItemData itemData;
				if(GetItemDataByInventoryIndex(index, out itemData))
					AddCount(mWeaponRaceCounts, itemData.index);
			}
		}

		return tci.SetInfo(rank, achievement1, achievement2, lapTime);
	}

	public bool IsClearedAchievement(int trackUID, int achievementNumber)
	{
		TrackClearInfo tci = GetTrackClearInfo(trackUID);
		if(tci == null)
			return false;

		// Any number other than 1 reads achievement2.
		return (achievementNumber == 1) ? tci.achievement1 : tci.achievement2;
	}

	public int StarScore
	{
		get
		{
			int score = 0;
			// The sum over every track that has a recorded result.
			foreach(TrackClearInfo tci in mTrackClearInfos.Values)
				score += tci.GetStarScore();

			return score;
		}
	}

	public int GetStarScoreBySeason(int season)
	{
		int score = 0;
		foreach(TrackInfo ti in CommonData.Instance.GetTrackListBySeason(season))
		{
			TrackClearInfo tci = GetTrackClearInfo(ti.UID);
			if(tci != null)
				score += tci.GetStarScore();
		}

		return score;
	}

	// Key: 지난번에 보여준 별 수, Value: 현재 별 수
	public KeyValuePair<int, int> GetStarScoreByTrack(int trackUID)
	{
		TrackClearInfo tci = GetTrackClearInfo(trackUID);
		if(tci == null)
			return new KeyValuePair<int, int>(0, 0);

		int last = tci.GetLastStarScore();
		return new KeyValuePair<int, int>(last, tci.GetStarScore());
	}
	#endregion

	#region BOOSTER
	public bool IsDoubleReward()
	{
		return mIsDoubleReward;
	}

	public void StartDoubleRewardFor1Time()
	{
		mIsDoubleReward = true;
	}

	public void EndDoubleRewardFor1Time()
	{
		mIsDoubleReward = false;
	}

	public bool IsPowerPackageBooster()
	{
		// Compared against local time, as are the remaining time and the extension below.
		return DateTime.Now < mPowerPackageEndTime;
	}

	public TimeSpan PowerPackageBoosterRemainTime
	{
		// Negative once the booster has run out.
		get { return mPowerPackageEndTime - DateTime.Now; }
	}

	// A purchase while one runs extends it.
	public void StartPowerPackageBooster()
	{
		// With 5 hours left, the new end is 29 hours from now; after it has run out, 24 hours from
		// now.
		mPowerPackageEndTime = (IsPowerPackageBooster() ? mPowerPackageEndTime : DateTime.Now).AddHours(POWER_PACKAGE_BOOSTER_HOURS);
	}
	#endregion

	#region DAILY BONUS
	/// <summary>
	/// True once a day: the streak goes up after a play yesterday (up to DAILY_BONUS_MAX_DAY), else restarts at 1,
	/// and the next race reward gets the bonus.
	/// </summary>
	public bool CheckDailyBonusPlayDate()
	{
		DateTime today = DateTime.Today;
		// Nothing happens if the bonus was already granted today.
		if(mDailyBonusDate >= today)
			return false;

		// Streak 3 with a play yesterday becomes 4, streak 5 stays 5, and a longer gap or no
		// earlier grant (MinValue) restarts at 1.
		DailyBonus = (mDailyBonusDate == today.AddDays(-1)) ? Math.Min(DailyBonus + 1, DAILY_BONUS_MAX_DAY) : 1;
		mDailyBonusDate = today;
		IsNeededDailyBonus = true;
		// Saved at once so that the day's grant survives a restart.
		Save();

		return true;
	}

	// Reading the rate uses up the day's bonus.
	public float DailyBonusRateValue
	{
		get
		{
			// Reading this clears the pending flag, so each read uses up the day's bonus.
			IsNeededDailyBonus = false;
			// A streak of 3 gives 0.3f.
			return DailyBonus * 0.1f;
		}
	}
	#endregion

	#region PROFILE
	public void IncreasePlayTime(float deltaTime)
	{
		PlayTime += deltaTime;
		// Every call also stamps the current time as the last play.
		LastPlayedTime = DateTime.Now;
	}

	public void IncreaseKillCount()
	{
		KillCount++;
	}

	public void IncreaseRamCount()
	{
		RamCount++;
	}

	// Key 0 means none recorded.
	public KeyValuePair<int, int> GetFavoriteCarUID()
	{
		// Key is the car UID, value its race count.
		return GetMostCounted(mCarRaceCounts);
	}

	public KeyValuePair<int, int> GetFavoriteWeaponID()
	{
		return GetMostCounted(mWeaponRaceCounts);
	}

	private static void AddCount(Dictionary<int, int> dic, int key)
	{
		int count;
		dic.TryGetValue(key, out count);
		// A missing key counts from 0.
		dic[key] = count + 1;
	}

	private static KeyValuePair<int, int> GetMostCounted(Dictionary<int, int> dic)
	{
		KeyValuePair<int, int> best = new KeyValuePair<int, int>(0, 0);
		foreach(KeyValuePair<int, int> kv in dic)
		{
			// Strict > means that on a tie the entry enumerated first stays, and an empty
			// dictionary keeps (0, 0).
			if(kv.Value > best.Value)
				best = kv;
		}

		return best;
	}

	public bool IsNeededQueryRate()
	{
		// Once SetRated has been called, this stays false.
		return !mIsRated && RaceCountTotal >= RACE_COUNT_TO_QUERY_RATE;
	}

	public void SetRated()
	{
		mIsRated = true;
	}
	#endregion
}
