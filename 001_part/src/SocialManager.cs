/*
 * Keeps one persistent component that signs the player in to Google Play Games Services, reports
 * achievements and scores, and opens the service screens. Instance creates the component on first
 * use. Its constructor subscribes to the authentication events and starts sign-in. The success
 * handler loads achievement metadata and the player's name and id, fires a one-shot callback and
 * marks cloud use as available in CommonData. Report and show calls check IsAuthenticated first
 * and translate game-side ids through a table filled at construction.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// This singleton class manages the game social system
/// </summary>
[AddComponentMenu("")]


public class SocialManager : MonoBehaviour {
	
	/// <summary>
	/// The callback type for authenticateSuccess. The success handler calls it once and then clears
	/// it, so callers must register again for a later sign-in.
	/// </summary>
	public delegate void AuthenticateSuccess();
	
    /// <summary>
    /// Set in OnApplicationQuit. After that, Instance no longer creates an object and returns the
    /// existing one or null.
    /// </summary>
    private static bool isShuttingDown = false;
    protected static SocialManager instance = null;
    protected static object checkLock = new object();
    
	///_______________________________________________________
	// PUBLIC
	///_______________________________________________________
	
	public AuthenticateSuccess	authenticateSuccess;
	
	/// <summary>
	/// Stays false until the success event arrives, and every report and show method checks it
	/// first.
	/// </summary>
	public bool IsAuthenticated { get; private set; }
	
	public string UserName { get; private set; }
	
	public string UserID { get; private set; }
	
	///_______________________________________________________
	// PRIVATE
	///_______________________________________________________
	
	private Dictionary<string, string>	mDicGPGSIDs = new Dictionary<string, string>();
	
	/// <summary>
	/// Filled on successful sign-in; ReportProgress reads it only after IsAuthenticated is true.
	/// </summary>
	private List<GPGAchievementMetadata>	mListGPGSAchievements;
	
	///_______________________________________________________
	// METHODS
	///_______________________________________________________
	
	
    /// <summary>
    /// Singleton constructor. Constructor is private to prevent instance creation.
    /// </summary>
    private SocialManager()
    {
		// Runs while the component is constructed, so sign-in starts as soon as Instance first
		// creates it.
		Init();
		
		InitGPGSIDs();
    }
	
	void Start()
	{
		// Placeholders until the success handler writes the real player name and id.
		UserName = "PLAYER";
		UserID = "uSERiD";
	}
	
    /// <summary>
    /// Instance property.
    /// </summary>
    /// <value>The instance.</value>
    public static SocialManager Instance
	{
        get
		{
			if(instance == null && !isShuttingDown) 
			{
				lock(checkLock) 
				{
					if(instance == null)
					{
						// Creates an object named __SocialManager with the component attached and
						// keeps it across scene loads.
						var instanceObj = new GameObject("__" + typeof(SocialManager).Name, typeof(SocialManager));
						instance = instanceObj.GetComponent<SocialManager>();
						
                        DontDestroyOnLoad(instanceObj);
					}										
				}
			}
			return instance;
        }
    }	
	
	///_______________________________________________________
	// PRIVATE METHODS
	///_______________________________________________________
	
    /// <summary>
    /// Force internal initialize.
    /// </summary>
  	
	private void Init()
	{
		IsAuthenticated = false;
		
		// These are static events; OnDestroy unsubscribes so that a destroyed component is not
		// called afterwards.
		GPGManager.authenticationSucceededEvent += GPGSAuthenticationSucceeded;
		GPGManager.authenticationFailedEvent += GPGSAuthenticationFailed;
		
		// Initiate authenticate at start
		PlayGameServices.authenticate();
	}
    
    private void OnDestroy()
    {
		GPGManager.authenticationSucceededEvent -= GPGSAuthenticationSucceeded;
		GPGManager.authenticationFailedEvent -= GPGSAuthenticationFailed;
		
		// Sign OUt
		PlayGameServices.signOut();
	}
	
    private void OnApplicationQuit()
    {
		isShuttingDown = true;
    }
	
	private void ProcessAuthentication(bool success)
	{
		IsAuthenticated = success;
	}
	
	private void GPGSAuthenticationSucceeded(string msg)
	{
		IsAuthenticated = true;
		
		// Check achievement information
		mListGPGSAchievements = PlayGameServices.getAllAchievementMetadata();
		
		GPGPlayerInfo pInfo = PlayGameServices.getLocalPlayerInfo();
		
		UserName = pInfo.name;
		
		UserID = pInfo.playerId;
		
		// Check if authenticate is needed anymore			
		if(authenticateSuccess != null)
		{
			authenticateSuccess();
			
			authenticateSuccess = null;
		}
		
		// Cloud availability follows the sign-in result, and the failure handler sets it back to
		// false.
		CommonData.Instance.IsCloudAvailable = true;
	}
	private void GPGSAuthenticationFailed(string msg)
	{
		IsAuthenticated = false;
		CommonData.Instance.IsCloudAvailable = false;
	}
	
	/// <summary>
	/// Returns true only when signed in, when achievementID is a key of the id table and when the
	/// matching metadata entry is not yet UNLOCKED; in that case it unlocks the achievement. Every
	/// other case returns false without contacting the service.
	/// </summary>
	public bool ReportProgress(string achievementID, double progress)
	{
		if(!IsAuthenticated)
		{
			return false;
		}
		
		bool bSuccess = false;
		
		if(mDicGPGSIDs.ContainsKey(achievementID))
		{
			var gpgsID = mDicGPGSIDs[achievementID];
			
			// Linear search of the metadata loaded at sign-in; an achievement missing from the
			// list is treated like an unknown one.
			foreach(var item in mListGPGSAchievements)
			{
				// Check ID
				if(item.achievementId == gpgsID)
				{
					// Check state
					if(item.state != state.UNLOCKED)
					{
						PlayGameServices.unlockAchievement(gpgsID, true);
						
						return true;
					}
				}
			}
		}

		return bSuccess;
	}
	
	/// <summary>
	/// Report Score
	/// </summary>
	public bool ReportScore(long score, string leaderboardID)
	{
		if(!IsAuthenticated)
		{
			return false;
		}
		
		bool bSuccess = false;
		
		// leaderboardID is looked up in the same table as the achievement ids; an id without an
		// entry returns false and submits nothing.
		if(mDicGPGSIDs.ContainsKey(leaderboardID))
		{
			var gpgsID = mDicGPGSIDs[leaderboardID];
			
			PlayGameServices.submitScore(gpgsID, score, string.Empty);
			
			return true;
		}
		
		return bSuccess;
	}
	
	/// <summary>
	/// Show Leaderboard
	/// </summary>
	public void ShowLeaderboardUI()
	{
		if(!IsAuthenticated)
		{
			// An unauthenticated call shows a localized notice whose OK callback does nothing, in
			// place of the service screen.
			string message = "MSG_GAME_SERVICES_ARE_DISABLED";
			
			UIMessageBox.Show(
				Localization.Get("MSG_NOTICE_TITLE"),
				Localization.Get(message),
				Localization.Get("MSG_OK"),
				(bool response) => 
			{
				return;
			});
			
			return;
		}
		
		PlayGameServices.showLeaderboards();
	}
	
	/// <summary>
	/// Show Achievements
	/// </summary>
	public void ShowAchievementsUI()
	{
		if(!IsAuthenticated)
		{
			string message = "MSG_GAME_SERVICES_ARE_DISABLED";
			
			UIMessageBox.Show(
				Localization.Get("MSG_NOTICE_TITLE"),
				Localization.Get(message),
				Localization.Get("MSG_OK"),
				(bool response) => 
			{
				return;
			});
			return;
		}		
		
		PlayGameServices.showAchievements();
	}	
	
	
	/// <summary>
	/// Maps the game's own keys, such as MR_RAM_50, to the service ids in GPGSIds; reports with
	/// other keys are ignored.
	/// </summary>
	private void InitGPGSIDs()
	{
		mDicGPGSIDs["MR_NOVICE"] = GPGSIds.achievement_mr_novice;
		mDicGPGSIDs["MR_AMATEUR"] = GPGSIds.achievement_mr_amateur;
		mDicGPGSIDs["MR_EXPERT"] = GPGSIds.achievement_mr_expert;
		mDicGPGSIDs["MR_MASTER"] = GPGSIds.achievement_mr_master;
		mDicGPGSIDs["MR_GRANDMASTER"] = GPGSIds.achievement_mr_grandmaster;
		mDicGPGSIDs["MR_MONEY"] = GPGSIds.achievement_mr_money;
		mDicGPGSIDs["MR_NICE_GUY"] = GPGSIds.achievement_mr_nice_guy;
		mDicGPGSIDs["MR_HUNTER"] = GPGSIds.achievement_mr_hunter;
		mDicGPGSIDs["MR_DESTROYER"] = GPGSIds.achievement_mr_destroyer;
		mDicGPGSIDs["MR_SHIVA"] = GPGSIds.achievement_mr_shiva;
		mDicGPGSIDs["MR_BEAT_S1"] = GPGSIds.achievement_mr_beat_s1;
		mDicGPGSIDs["MR_BEAT_S2"] = GPGSIds.achievement_mr_beat_s2;
		mDicGPGSIDs["MR_BEAT_S3"] = GPGSIds.achievement_mr_beat_s3;
		mDicGPGSIDs["MR_BEAT_S4"] = GPGSIds.achievement_mr_beat_s4;
		mDicGPGSIDs["MR_BEAT_S5"] = GPGSIds.achievement_mr_beat_s5;
		mDicGPGSIDs["MR_BEAT_S6"] = GPGSIds.achievement_mr_beat_s6;
		mDicGPGSIDs["MR_COMP_ALL_SEASONS"] = GPGSIds.achievement_mr_comp_all_seasons;
		mDicGPGSIDs["MR_BUY_A_NEW_CAR"] = GPGSIds.achievement_mr_buy_a_new_car;
		mDicGPGSIDs["MR_HAVE_5_CARS"] = GPGSIds.achievement_mr_have_5_cars;
		mDicGPGSIDs["MR_HAVE_10_CARS"] = GPGSIds.achievement_mr_have_10_cars;
		mDicGPGSIDs["MR_HAVE_15_CARS"] = GPGSIds.achievement_mr_have_15_cars;
		mDicGPGSIDs["MR_HAVE_ALL_CARS"] = GPGSIds.achievement_mr_have_all_cars;
		mDicGPGSIDs["MR_OWN_ALL_E_CARS"] = GPGSIds.achievement_mr_own_all_e_cars;
		mDicGPGSIDs["MR_OWN_ALL_D_CARS"] = GPGSIds.achievement_mr_own_all_d_cars;
		mDicGPGSIDs["MR_OWN_ALL_C_CARS"] = GPGSIds.achievement_mr_own_all_c_cars;
		mDicGPGSIDs["MR_OWN_ALL_B_CARS"] = GPGSIds.achievement_mr_own_all_b_cars;
		mDicGPGSIDs["MR_OWN_ALL_A_CARS"] = GPGSIds.achievement_mr_own_all_a_cars;
		mDicGPGSIDs["MR_FULLY_UP_1"] = GPGSIds.achievement_mr_fully_up_1;
		mDicGPGSIDs["MR_FULLY_UP_5"] = GPGSIds.achievement_mr_fully_up_5;
		mDicGPGSIDs["MR_FULLY_UP_10"] = GPGSIds.achievement_mr_fully_up_10;
		mDicGPGSIDs["MR_FULLY_UP_15"] = GPGSIds.achievement_mr_fully_up_15;
		mDicGPGSIDs["MR_FULLY_UP_ALL"] = GPGSIds.achievement_mr_fully_up_all;
		mDicGPGSIDs["MR_RAM_50"] = GPGSIds.achievement_mr_ram_50;
		mDicGPGSIDs["MR_RAM_100"] = GPGSIds.achievement_mr_ram_100;
		mDicGPGSIDs["MR_RAM_500"] = GPGSIds.achievement_mr_ram_500;
		mDicGPGSIDs["MR_RAM_1000"] = GPGSIds.achievement_mr_ram_1000;
	}	
}
