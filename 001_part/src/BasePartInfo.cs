/*
 * Serializable record for a part: its name, image, weight, price and unlock price, plus a preview
 * prefab name and description that only the constructor sets.
 */
using UnityEngine;

[System.Serializable]
public class BasePartInfo {
	
	public string partName;
	public string imageName;
	
	public int weight = 100;
	public int price = 100;
	public int unlockPrice = 100;
	
	public BasePartInfo (string name, int weight, int price, int unlockPrice, string previewPrefabName = "", string imageName = "", string desc = "")
	{
		partName = name;
		PreviewPrefabName = previewPrefabName;
		Description = desc;
		
		this.weight = weight;
		this.price = price;
		this.unlockPrice = unlockPrice;
		
		this.imageName = imageName;
	}
	
	public string PreviewPrefabName { get; private set; }
	public string Description { get; private set; }
}
