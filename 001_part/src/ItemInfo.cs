/*
 * Defines how an item is identified (a part type plus an index within that type), an inventory
 * record with three upgrade levels, and a singleton ItemManager that merges the weapon and util
 * data sets into one list of (index, info) pairs. Indices repeat across part types, so every
 * lookup matches both the index and the type. The shop list is a second list of pairs drawn from
 * the merged list. CInvenData.Read calls ItemManager while reading, so the manager and its data
 * sets are built before any inventory record is loaded.
 */
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Row sets of the item info panels: A is the four stat rows, B the three weapon upgrade bars.
/// </summary>
public class ItemInfo
{
	/// <summary>
	/// MAX_TYPE is the row count, 4.
	/// </summary>
	public enum A_INFO_TYPE
	{
		DPS,
		RELOAD,
		AMMO,
		WEIGHT,
		MAX_TYPE
	};

	/// <summary>
	/// MAX_TYPE here is 3, the same as CInvenData.UPGRADE_TYPE_COUNT.
	/// </summary>
	public enum B_INFO_TYPE
	{
		BULLET_SPEED,
		CAPACITY,
		WEIGHT,
		MAX_TYPE
	};
};

public struct SItemData
{
	public enum PART_TYPE
	{
		/// <summary>
		/// NONE lies outside MIN..MAX; MAX is the count of real part types, 2.
		/// </summary>
		NONE = -1,
		MIN = 0,
		WEAPON = MIN,	// 무기 혹은 지뢰
		UTIL,			// 유틸리티
		MAX
	};

	public PART_TYPE type;
	public int index;		// PART_TYPE 별 가장 기본 인덱스는 0
	
	public SItemData(SItemData itemData)
	{
		this.type = itemData.type;
		this.index = itemData.index;
	}

	public SItemData(PART_TYPE pt, int index)
	{
		this.type = pt;
		this.index = index;
	}

	/// <summary>
	/// Exact, case-sensitive match; any other string, e.g. "Weapon", gives NONE.
	/// </summary>
	public static PART_TYPE GetPartEnumByName(string name)
	{
		PART_TYPE pt		= PART_TYPE.NONE;

		if("weapon" == name)		pt = PART_TYPE.WEAPON;
		else if("util" == name)		pt = PART_TYPE.UTIL;

		return pt;
	}

	public static PART_TYPE GetPartEnum(BasePartInfo bp)
	{
		PART_TYPE pt = PART_TYPE.NONE;
		
		// Compares exact runtime types, so a subclass of WeaponPartInfo or UtilInfo gives NONE.
		if(bp.GetType() == typeof(WeaponPartInfo))		pt = PART_TYPE.WEAPON;
		else if(bp.GetType() == typeof(UtilInfo))		pt = PART_TYPE.UTIL;

		return pt;
	}

	public static PART_TYPE GetPartEnum<T>() where T : BasePartInfo
	{
		PART_TYPE pt = PART_TYPE.NONE;

		if(typeof(T) == typeof(WeaponPartInfo))			pt = PART_TYPE.WEAPON;
		else if(typeof(T) == typeof(UtilInfo))			pt = PART_TYPE.UTIL;
		
		return pt;
	}

	/// <summary>
	/// Inverse of GetPartEnum; any other value maps to the base class, which exact type comparisons
	/// below match only for items whose runtime type is BasePartInfo itself.
	/// </summary>
	public static Type GetClassTypeByPartEnum(PART_TYPE pt)
	{
		switch(pt)
		{
		case PART_TYPE.WEAPON:
			return typeof(WeaponPartInfo);
		case PART_TYPE.UTIL:
			return typeof(UtilInfo);
		}

		return typeof(BasePartInfo);
	}

	public static SItemData none
	{
		// Returns a new (NONE, -1) value on each call; CInvenData.Init uses it to mark an empty
		// record.
		get {return new SItemData(PART_TYPE.NONE, -1);}
	}

	public static bool operator ==(SItemData lhs, SItemData rhs)
	{
		// Two items are equal only when both the part type and the index match.
		return lhs.type == rhs.type && lhs.index == rhs.index;
	}
	
	public static bool operator !=(SItemData lhs, SItemData rhs)
	{
		return !(lhs == rhs);
	}
};

public class CInvenData
{
	public const int UPGRADE_TYPE_BULLET_SPEED		= 0;
	public const int UPGRADE_TYPE_AMMO_CAPACITY		= 1;
	public const int UPGRADE_TYPE_WEIGHT			= 2;
	public const int UPGRADE_TYPE_COUNT				= 3;

	public SItemData itemData;									// 아이템 종류와 인덱스
	/// <summary>
	/// Indexed by the UPGRADE_TYPE_* constants above.
	/// </summary>
	public int[] arrUpgradeLevels = new int[UPGRADE_TYPE_COUNT];// 업그레이드 한 정보 - 아이템 인덱스당 여러개의 업그레이드
	
	public CInvenData()
	{
		Init();
	}
	
	public void Init()
	{
		this.itemData = SItemData.none;
		
		for(int i = 0; i < UPGRADE_TYPE_COUNT; ++i)
		{
			this.arrUpgradeLevels[i] = 0;
		}
	}

	/// <summary>
	/// Reads type, index and three levels, the same order Write uses.
	/// </summary>
	public void Read(BinaryReader br)
	{
		this.itemData.type	= (SItemData.PART_TYPE)br.ReadInt32();
		this.itemData.index	= br.ReadInt32();

		for(int i = 0; i < UPGRADE_TYPE_COUNT; ++i)
		{
			this.arrUpgradeLevels[i] = br.ReadInt32();

            // 무기인 경우 값을 최대 업그레이드 레벨 이하로 보정
            if(this.itemData.type == SItemData.PART_TYPE.WEAPON)
            {
                // For forward weapons each stored level is capped at that slot's maximum; e.g. a
                // stored 7 with a maximum of 5 loads as 5. Unknown items and other directions keep
                // the stored value.
                BasePartInfo bpi = ItemManager.Instance.GetItemByIndex(this.itemData.type, itemData.index);
                if(bpi != null)
                {
                    WeaponPartInfo wpi = bpi as WeaponPartInfo;
                    if(wpi != null && wpi.directionType == WeaponPartInfo.DirectionType.Foward)
                    {
                        this.arrUpgradeLevels[i] = Math.Min(this.arrUpgradeLevels[i], wpi.GetMaxUpgradeLevel(i));
                    }
                }
            }
		}
	}

	public void Write(BinaryWriter bw)
	{
		bw.Write((int)this.itemData.type);
		bw.Write(this.itemData.index);
		
		for(int i = 0; i < UPGRADE_TYPE_COUNT; ++i)
		{
			bw.Write(this.arrUpgradeLevels[i]);
		}
	}
};

/// <summary>
/// 아이템 매니저
/// </summary>
public sealed class ItemManager
{
	private class Nested
    {
        internal static readonly ItemManager instance = new ItemManager();
    }

	public CarChasisPartSet carSet			= new CarChasisPartSet();	// 차
	public WeaponPartSet weaponSet			= new WeaponPartSet();		// 무기 혹은 지뢰
	public UtilSet utilSet					= new UtilSet();			// 유틸

	// 아이템을 종류별 구분없이 사용하면 인덱스 값이 겹칠 수 있기 때문에 pair 사용
	private System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> > mPartInfoList	= new System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> >();
	private System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> > mShopList		= new System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> >();
	
    private ItemManager()
    {
		Init();
	}

	/// <summary>
	/// Weapons are added before utils, and lookups return the first match in that order. Cars are
	/// not added, so the part lookups never return a car.
	/// </summary>
	private void Init()
	{
		foreach(System.Collections.Generic.KeyValuePair<int, WeaponPartInfo> item in weaponSet.dataSet)
		{
			mPartInfoList.Add( new System.Collections.Generic.KeyValuePair<int, BasePartInfo>(item.Key, item.Value) ); 
		}

		foreach(System.Collections.Generic.KeyValuePair<int, UtilInfo> item in utilSet.dataSet)
		{
			mPartInfoList.Add( new System.Collections.Generic.KeyValuePair<int, BasePartInfo>(item.Key, item.Value) ); 
		}

		InitDefaultShopList();
	}

	/// <summary>
	/// Restores the shop to every weapon and util part, dropping anything added or removed since.
	/// </summary>
	public void InitDefaultShopList()
	{
		this.mShopList.Clear();
		AddAllItemsToShopList();
	}

	private void AddAllItemsToShopList()
	{
		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mPartInfoList)
		{
			mShopList.Add(new System.Collections.Generic.KeyValuePair<int, BasePartInfo>(kp.Key, kp.Value));
		}
	}

	/// <summary>
	/// Returns false when the item does not exist or is already listed, so the shop holds no
	/// duplicates.
	/// </summary>
	public bool AddItemToShopList<T>(int index) where T : BasePartInfo
	{
		BasePartInfo bpi = this.GetItemByIndex<T>(index);
		if(bpi == null) return false;

		if(IsItemInShopList<T>(index)) return false;

		mShopList.Add(new System.Collections.Generic.KeyValuePair<int, BasePartInfo>(index, bpi));

		return true;
	}

	public bool AddItemToShopList(SItemData.PART_TYPE pt, int index)
	{
		BasePartInfo bpi = GetItemByIndex(pt, index);
		if(bpi == null) return false;

		if(IsItemInShopList(pt, index)) return false;

		mShopList.Add(new System.Collections.Generic.KeyValuePair<int, BasePartInfo>(index, bpi));

		return true;
	}

	// 인덱스와 타입으로 검색
	public BasePartInfo GetItemByIndex<T>(int index) where T : BasePartInfo
	{
		// The cast accepts T and its subclasses, while the PART_TYPE overload below needs an exact
		// type match.
		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mPartInfoList)
		{
			if((kp.Key == index) && (kp.Value as T) != null)
				return kp.Value;
		}

		return null;
	}

	public BasePartInfo GetItemByIndex(SItemData.PART_TYPE pt, int index)
	{
		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mPartInfoList)
		{
			if((kp.Key == index) && (kp.Value.GetType() == SItemData.GetClassTypeByPartEnum(pt)))
				return kp.Value;
		}
		
		return null;
	}

	// 이름으로 검색
	public int GetItemByName<T>(string name, out BasePartInfo partInfo) where T : BasePartInfo
	{
		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mPartInfoList)
		{
			if(((kp.Value as T) != null) && (kp.Value.partName == name))
			{
				partInfo = kp.Value;
				return kp.Key;
			}
		}
		
		partInfo = null;
		return -1;
	}

	public System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> > GetShopListAll()
	{
		System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> > list = new System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> >();
		
		// Weapons come first, then utils, each group in shop list order.
		list.AddRange(ItemManager.Instance.GetShopList<WeaponPartInfo>());
		list.AddRange(ItemManager.Instance.GetShopList<UtilInfo>());
		
		return list;
	}

	public System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> > GetShopList<T>() where T : BasePartInfo
	{
		System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> > retList = new System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, BasePartInfo> >();

		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mShopList)
		{
			if((kp.Value as T) != null)
			{
				retList.Add(kp);
			}
		}

		return retList;
	}

	public bool IsItemInShopList<T>(int index) where T : BasePartInfo
	{
		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mShopList)
		{
			if((kp.Key == index) && ((kp.Value as T) != null))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Uses the same exact type match as GetItemByIndex(PART_TYPE, int).
	/// </summary>
	public bool IsItemInShopList(SItemData.PART_TYPE pt, int index)
	{
		foreach(System.Collections.Generic.KeyValuePair<int, BasePartInfo> kp in mShopList)
		{
			if((kp.Key == index) && (kp.Value.GetType() == SItemData.GetClassTypeByPartEnum(pt)))
			{
				return true;
			}
		}

		return false;
	}
	
	public CarChasisInfo GetCarData(int index)
	{
		CarChasisInfo cci;

		// Unknown index gives null rather than throwing.
		if(carSet.dataSet.TryGetValue(index, out cci))
		{
			return cci;
		}

		return null;
	}

	public System.Collections.Generic.Dictionary<int, CarChasisInfo> GetCarSet()
	{
		// Returns the manager's own dictionary, so changes made by the caller change carSet.
		return carSet.dataSet;
	}

	// 차 클래스, 가격 오름차순으로 정렬
	private static int CompareByPriceFunc(System.Collections.Generic.KeyValuePair<int, CarChasisInfo> lhs, System.Collections.Generic.KeyValuePair<int, CarChasisInfo> rhs)
	{
		// Orders by class first, then by price; e.g. two cars of one class priced 300 and 200 come
		// out 200 first.
		if(lhs.Value.carClass == rhs.Value.carClass)
		{
			if(lhs.Value.price < rhs.Value.price)
				return -1;
			else if(lhs.Value.price > rhs.Value.price)
				return 1;

			return 0;
		}

		if(lhs.Value.carClass < rhs.Value.carClass)
			return -1;
		else if(lhs.Value.carClass > rhs.Value.carClass)
			return 1;

		return 0;
	}
	
	public System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, CarChasisInfo> > GetCarList(CarChasisInfo.CAR_CLASS carClass = CarChasisInfo.CAR_CLASS.NONE)
	{
		System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, CarChasisInfo> > retList = new System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, CarChasisInfo> >();
		
		foreach(System.Collections.Generic.KeyValuePair<int, CarChasisInfo> kp in carSet.dataSet)
		{
			// The default NONE returns every car, sorted by class and then by price.
			if((kp.Value.carClass == carClass) || (carClass == CarChasisInfo.CAR_CLASS.NONE))
			{
				retList.Add(kp);
			}
		}

		retList.Sort(CompareByPriceFunc);

		return retList;
	}

	public static bool ContainsCarClassFromList(ref System.Collections.Generic.List< System.Collections.Generic.KeyValuePair<int, CarChasisInfo> > carList, CarChasisInfo.CAR_CLASS carClass)
	{
		foreach(System.Collections.Generic.KeyValuePair<int, CarChasisInfo> kp in carList)
		{
			// True once any car in the list has the given class; an empty list gives false.
			if(kp.Value.carClass == carClass)
				return true;
		}
		
		return false;
	}

	// 차 개수
	public int CarCount
	{
		get {return this.carSet.dataSet.Count;}
	}

	// INSTANCE
	public static ItemManager Instance
	{
		get
		{
			return Nested.instance;
		}
	}
}
