using UnityEngine;

/// <summary>
/// One track of the track table: display name, scene, minimap and preview image names, and the
/// minimap bounds in metres.
/// </summary>
[System.Serializable]
public class TrackRawData
{
	public string name;
	public string sceneName;
	public string minimapImageName;
	public string previewImageName;
	public Vector2 bounds;

	public TrackRawData(string name, string sceneName, string minimapImageName, string previewImageName, int boundsX, int boundsY)
	{
		this.name = name;
		this.sceneName = sceneName;
		this.minimapImageName = minimapImageName;
		this.previewImageName = previewImageName;
		this.bounds = new Vector2(boundsX, boundsY);
	}
}
