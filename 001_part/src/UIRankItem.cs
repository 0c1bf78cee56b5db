/*
 * Animates one leaderboard row. Awake finds its labels and frames and makes them transparent.
 * Start remembers the laid-out position and pushes the row right by a tenth of the screen width,
 * and Show slides it back and fades it in. Setters fill rank, name and time, and SetPlayer
 * highlights the local player's row.
 */
using UnityEngine;

public class UIRankItem : MonoBehaviour {
	
	
    ///_______________________________________________________
    /// Attributes
    ///_______________________________________________________
	
	private UILabel		lblRank;
	
	private UILabel		lblName;
	
	private UILabel		lblTime;
	
	private UIWidget	rootLabels;
	
	private UIWidget	rootFrame;
	
	private UISprite	sprFrame;
	
	private UISprite	sprRankFrame;
	
	private Vector3		origPos;
	
	private Color		playerColor = new Color(1f, 215.0f/255.0f, 0.0f, 1.0f); // 255, 215, 0
	
	// Use this for initialization
	void Awake () {
		
		rootLabels = MwUtil.FindChildRecursive(transform, "RootLabels").GetComponent<UIWidget>();
		sprRankFrame = MwUtil.FindChildRecursive(rootLabels.transform, "FrameRank").GetComponent<UISprite>();
		NGUITools.SetActive(sprRankFrame.gameObject, false);
		rootLabels.alpha = 0;
		
		lblRank = MwUtil.FindChildRecursive(transform, "LabelRank").GetComponent<UILabel>();
		lblName = MwUtil.FindChildRecursive(transform, "LabelName").GetComponent<UILabel>();
		lblTime = MwUtil.FindChildRecursive(transform, "LabelTime").GetComponent<UILabel>();
		
		rootFrame = MwUtil.FindChildRecursive(transform, "RootFrame").GetComponent<UIWidget>();
		rootFrame.alpha = 0;
	}
	
	void Start()
	{
		// Show tweens back to origPos, so it must run after Start; until then origPos is still
		// Vector3.zero.
		Vector3 pos = origPos = transform.localPosition;
		pos.x += (UITools.ScreenWidth / 10);
		transform.localPosition = pos;
	}
	
	void Update () {
	
	}
	
	public void SetPlayer()
	{
		NGUITools.SetActive(sprRankFrame.gameObject, true);
		lblName.color = playerColor;
		lblTime.color = playerColor;
	}
	
	public void SetRank(int rank)
	{
		lblRank.text = rank.ToString();
	}
	
	public void SetName(string name)
	{
		lblName.text = name;
	}
	
	public void SetTime(string time)
	{
		lblTime.text = time;
	}
	
	public void Show(float delay = 0.0f)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", origPos, "islocal", true, "time", 0.4f, "delay", delay, "easetype", iTween.EaseType.easeOutQuint));
		// The frame fades in over 0.2 s along with the slide, and the labels follow 0.2 s later;
		// with delay 0.5 the labels fade from 0.7 s to 0.9 s.
		UITools.TweenAlpha(rootFrame, 0, 1.0f, 0.2f, iTween.EaseType.linear, delay);
		UITools.TweenAlpha(rootLabels, 0, 1.0f, 0.2f, iTween.EaseType.linear, delay + 0.2f);
	}
}
