/*
 * Keeps a UISprite's name in step with a SaveData booster flag. It picks "bg_booster2" when the
 * selected booster is active and "bg_booster" otherwise, checking at Start and again whenever the
 * regulator's Update returns true.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Booster Image Helper")]
public class BoosterImageHelper : MonoBehaviour {

	public enum BOOSTER_TYPE {
		DOUBLE_REWARD,
		POWER_PACKAGE
	}

	public BOOSTER_TYPE boosterType;

	UISprite spr;
	CRegulator regulator = new CRegulator(1f);

	void Start() {
		spr = GetComponent<UISprite>();

		Refresh();
	}

	void Update() {
		if (regulator.Update(Time.deltaTime)) {
			Refresh ();
		}
	}

	void Refresh() {
		if (boosterType == BOOSTER_TYPE.DOUBLE_REWARD) {
			spr.spriteName = SaveData.Instance.IsDoubleReward() == false ? "bg_booster" : "bg_booster2";
		} else if (boosterType == BOOSTER_TYPE.POWER_PACKAGE) {
			spr.spriteName = SaveData.Instance.IsPowerPackageBooster() == false ? "bg_booster" : "bg_booster2";
		}
	}
}
