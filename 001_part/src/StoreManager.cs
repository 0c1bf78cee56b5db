using UnityEngine;
using Unibill;

/// <summary>
/// Owns the billing service for the whole game: it initialises Unibill once, starts purchases and
/// restores, and credits what is bought to the save. Product ids are matched by the part after
/// their last '.', as the store screens do.
/// </summary>
public class StoreManager : MonoBehaviour
{
	private static StoreManager instance = null;

	public static StoreManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("StoreManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<StoreManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// True once the billing service reports it is ready; the store screens stay closed before.
	/// </summary>
	public bool Initialised { get; private set; }

	// Cash packs, by number of units.
	private static readonly string[] CASH_IDS = { "mcunit1v2", "mcunit2v2", "mcunit5v2", "mcunit10v2", "mcunit20v2" };
	private static readonly int[] CASH_VALUES = { 10000, 21000, 55000, 120000, 260000 };

	// Car packs and bundles. A bundle is its class's car pack plus one cash pack: A with 20 units,
	// B 10, C 5, D 2 and E 1, as the special offer prices them.
	private static readonly string[] CLASS_IDS = { "classa", "classb", "classc", "classd", "classe" };
	private static readonly CarChasisInfo.CAR_CLASS[] CLASSES = { CarChasisInfo.CAR_CLASS.A, CarChasisInfo.CAR_CLASS.B, CarChasisInfo.CAR_CLASS.C, CarChasisInfo.CAR_CLASS.D, CarChasisInfo.CAR_CLASS.E };
	private static readonly string[] BUNDLE_CASH_IDS = { "mcunit20v2", "mcunit10v2", "mcunit5v2", "mcunit2v2", "mcunit1v2" };

	/// <summary>
	/// Fulfilment is subscribed here, when preparescreen first asks for the instance, so it runs
	/// before any screen's own purchase handler and the save is credited when they refresh.
	/// </summary>
	void Awake()
	{
		Initialised = false;
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.onPurchaseCompleteEvent += OnPurchased;
		Unibiller.Initialise();
	}

	void OnDestroy()
	{
		Unibiller.onBillerReady -= OnBillerReady;
		Unibiller.onPurchaseCompleteEvent -= OnPurchased;
	}

	void OnBillerReady(UnibillState state)
	{
		Initialised = (state != UnibillState.CRITICAL_ERROR);
	}

	public void BeginPurchase(string id)
	{
		Unibiller.initiatePurchase(id);
	}

	public void RestorePurchases()
	{
		Unibiller.restoreTransactions();
	}

	/// <summary>
	/// MC given by a cash pack; 0 for any other product.
	/// </summary>
	public static int GetCashByID(string id)
	{
		int index = System.Array.IndexOf(CASH_IDS, id.Substring(id.LastIndexOf(".") + 1));
		return (index < 0) ? 0 : CASH_VALUES[index];
	}

	/// <summary>
	/// Also runs for each car pack a restore brings back; a pack already owned is not paid again,
	/// so a restored bundle does not give its cash twice.
	/// </summary>
	void OnPurchased(PurchaseEvent e)
	{
		string id = e.PurchasedItem.Id;
		string name = id.Substring(id.LastIndexOf(".") + 1);

		SaveData.Instance.Cash += GetCashByID(id);

		for (int i = 0; i < CLASS_IDS.Length; ++i)
		{
			bool isPack = (name == CLASS_IDS[i]);
			bool isBundle = (name == CLASS_IDS[i] + "bundle");
			if ((isPack || isBundle) && !SaveData.Instance.IsOwnedCarPack(CLASSES[i]))
			{
				if (isBundle)
				{
					SaveData.Instance.Cash += GetCashByID(BUNDLE_CASH_IDS[i]);
				}
				SaveData.Instance.SetOwnedCarPack(CLASSES[i]);
			}
		}
		if (name == "classall")
		{
			SaveData.Instance.SetOwnedCarPack(CarChasisInfo.CAR_CLASS.ALL);
		}
		if (name == "doublereward")
		{
			SaveData.Instance.StartDoubleRewardFor1Time();
		}

		SaveData.Instance.Save(string.Empty);
	}
}
