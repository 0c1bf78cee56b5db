// GameSettings.cs

using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 게임 설정 값
/// 
/// 싱글톤
/// </summary>
public class GameSettings
{
	public enum CONTROL_TYPE
	{
		AUTO = 0,
		MANUAL
	}
	
	public enum CAMERA_VIEW
	{
		THIRD_VIEW = 0,
		FIRST_VIEW
	}

	public enum SPEED_UNIT
	{
		KMPH = 0,		// km/h
		MPH,			// mile/h
	}
	
	public enum VISUAL_QUALITY
	{
		LOW = 0,
		MEDIUM,
		HIGH,
		VERY_HIGH,
	}

	private const string FILENAME = "settings";
	/// <summary>
	/// Format version written by Save. Load rejects files with a higher version and skips fields
	/// that older versions did not have.
	/// </summary>
	private static readonly int VERSION = 6;
	private static readonly string HEADER = "CLS";

	/// <summary>
	/// Set by Load from the file header and reset to VERSION after every Save, so after Init it
	/// holds the file's version or the current one.
	/// </summary>
	public int LOADED_VERSION = 0;				// 로딩해온 버전 정보

	private string FILENAME_WITH_PATH;

	/// <summary>
	/// Static, shared by all callers. Init sets it true on first run, Load sets it false for an
	/// existing file and true again when an old file is upgraded.
	/// </summary>
	private static bool sIsNeededCheckVisualQuality = true;
	
	/// <summary>
	/// The instance is built by this nested class's type initializer, so the constructor and Init,
	/// with their file access, run once.
	/// </summary>
	private class Nested
    {
        internal static readonly GameSettings instance = new GameSettings();
    }
    
    private GameSettings()
    {
		Init();
	}
	
	public bool WatchDemo
	{
		get {return this.mWatchDemo;}
		set {this.mWatchDemo = value;}
	}
	
	public bool ShowEliminationDesc
	{
		get {return this.mShowEliminationDesc;}
		set {this.mShowEliminationDesc = value;}
	}

	// 품질 검사 플래그
	public static bool IsNeededCheckVisualQuality
	{
		get { return GameSettings.sIsNeededCheckVisualQuality; }
		set { GameSettings.sIsNeededCheckVisualQuality = value; }
	}

	[HideInInspector]
	public CustomizeCarSetting customizeCarsetting;								// 차 커스텀 마이징내용
	private bool mIsVisualQualityChanged = false;								// 비주얼 퀄리티가 변경 됐는지?
	public bool IsVisualQualityChanged
	{
		get { return this.mIsVisualQualityChanged; }
		set { this.mIsVisualQualityChanged = value; }
	}

	private bool mWatchDemo = true;												// 첫화면 데모보여주기
	private bool mShowEliminationDesc = true;									// 튜토리얼
	private CONTROL_TYPE mControlType = CONTROL_TYPE.AUTO;						// 조작 방식
	public CONTROL_TYPE ControlType
	{
		get {return this.mControlType; }
		set {this.mControlType = value; }
	}

	private float mSteerSen = 0.5f;												// 핸들 민감도
	public float SteerSensitivity
	{
		get {return this.mSteerSen;}
		// Clamped to 0..1; e.g. 1.3 is stored as 1.0 and -0.2 as 0.0.
		set {this.mSteerSen = Mathf.Clamp01(value);}
	}

	private CAMERA_VIEW mCameraView = CAMERA_VIEW.THIRD_VIEW;					// 시점 (주시점, 1인칭)
	public CAMERA_VIEW CameraView
	{
		get {return this.mCameraView;}
		set {this.mCameraView = value;}
	}

	private SPEED_UNIT mSpeedUnit = SPEED_UNIT.KMPH;							// km/h, m/h		
	public SPEED_UNIT SpeedUnit
	{
		get {return this.mSpeedUnit;}
		set {this.mSpeedUnit = value;}
	}
	
	private VISUAL_QUALITY mVisualQuality = VISUAL_QUALITY.MEDIUM;
	public VISUAL_QUALITY VisualQuality
	{
		get {return this.mVisualQuality;}
		set 
		{
			// The changed flag is raised only by a different value; Load writes mVisualQuality
			// directly, so loading never raises it.
			if(this.mVisualQuality != value)
			{
				this.mVisualQuality = value;
				this.mIsVisualQualityChanged = true;
			}
		}
	}

	private float mMusicVolume = 1.0f;
	public float MusicVolume
	{
		get {return this.mMusicVolume;}
		set {this.mMusicVolume = Mathf.Clamp01(value);}		// 0 ~ 1
	}
	
	private float mSFXVolume = 1.0f;
	public float SFXVolume
	{
		get {return this.mSFXVolume;}
		set {this.mSFXVolume = Mathf.Clamp01(value);}		// 0 ~ 1
	}
	
	private float mEngineVolume = 1.0f;
	public float EngineVolume
	{
		get {return this.mEngineVolume;}
		set {this.mEngineVolume = Mathf.Clamp01(value);}
	}
	
	public static GameSettings Instance
	{
		get
		{
			return Nested.instance;
		}
	}
	
	private void Init()
	{
		// The settings file lives in Unity's persistent data folder under the fixed name, and Save
		// and Load both use this path.
		FILENAME_WITH_PATH = Application.persistentDataPath + "/" + FILENAME;

		// No file means first run: defaults are adjusted for the country and device, then Save
		// creates the file at once.
		if(!File.Exists(FILENAME_WITH_PATH))
		{
			if(NativeFunctions.GetCountryCode() == "US")
			{
				this.mSpeedUnit = SPEED_UNIT.MPH;
			}
			
			IsNeededCheckVisualQuality = true;

			MwQuality mq = MwQualityCheck.GetQuality();
			SetVisualQualityByMwQuality(mq);
			// Low- and Medium-rated devices also start with the title demo turned off.
			if(mq == MwQuality.Low || mq == MwQuality.Medium)
				WatchDemo = false;

			Save();
		}
		else
		{
			Load();
		}
	}

	/// <summary>
	/// MwQuality values not listed leave the current quality unchanged.
	/// </summary>
	private void SetVisualQualityByMwQuality(MwQuality mq)
	{
		switch(mq)
		{
		case MwQuality.Low:
			this.mVisualQuality = VISUAL_QUALITY.LOW;
			break;
		case MwQuality.Medium:
			this.mVisualQuality = VISUAL_QUALITY.MEDIUM;
			break;
		case MwQuality.High:
			this.mVisualQuality = VISUAL_QUALITY.HIGH;
			break;
		case MwQuality.Highest:
			this.mVisualQuality = VISUAL_QUALITY.VERY_HIGH;
			break;
		}
	}

	private void Load()
	{
		bool isVisualQRewrite = false;

		if (File.Exists(FILENAME_WITH_PATH))
		{
			IsNeededCheckVisualQuality = false;

			BinaryReader binaryReader = new BinaryReader(new FileStream(FILENAME_WITH_PATH, FileMode.Open));

			// Fields are read in the exact order Save writes them; volumes and sensitivity are
			// stored as whole hundredths, e.g. 55 becomes 0.55.
			try 
			{
				//헤더정보
				if(binaryReader.ReadString() != HEADER)
				{
					throw new Exception("Invalid header.");
				}

				//버전
				LOADED_VERSION = binaryReader.ReadInt32();
				// A newer file is refused; the exception is caught below, so the header and
				// version have been read but all other settings keep their defaults.
				if(LOADED_VERSION > VERSION)
				{
					throw new Exception("Invalid version number.");
				}

				//스틱 type
				this.ControlType = (CONTROL_TYPE)binaryReader.ReadInt32();

				//스틱 감도
				this.SteerSensitivity = binaryReader.ReadInt32() / 100.0f;

				//시야
				this.CameraView = (CAMERA_VIEW)binaryReader.ReadInt32();

				//km/h, mile/h
				this.SpeedUnit = (SPEED_UNIT)binaryReader.ReadInt32();

				//배경음 볼륨
				this.MusicVolume = binaryReader.ReadInt32() / 100.0f;

				//효과음 볼륨
				this.SFXVolume = binaryReader.ReadInt32() / 100.0f;

				//엔진 볼륨
				this.EngineVolume = binaryReader.ReadInt32() / 100.0f;

				//v2 이상
				if(LOADED_VERSION > 1)
				{
					//그래픽 퀄리티
					this.mVisualQuality = (VISUAL_QUALITY)binaryReader.ReadInt32();
				}
				
				//v3 이상
				if(LOADED_VERSION > 2)
				{
					// Only files from v3 on hold the demo flag; older ones keep the default of
					// true.
					this.WatchDemo = binaryReader.ReadBoolean();
				}

				// v4 이상
				if(LOADED_VERSION > 3)
				{
					// Present from v4 on; older files keep the default of true.
					this.ShowEliminationDesc = binaryReader.ReadBoolean();
				}

				// v6 미만
				if(LOADED_VERSION < 6 && VERSION == 6)
				{
					// Files older than v6 discard the stored quality and re-run the device check,
					// then get rewritten in the current format.
					IsNeededCheckVisualQuality = true;
					
					MwQuality mq = MwQualityCheck.GetQuality();
					SetVisualQualityByMwQuality(mq);
					if(mq == MwQuality.Low || mq == MwQuality.Medium)
						WatchDemo = false;

					isVisualQRewrite = true;
				}
			} 
			catch(Exception e)
			{
				// Read errors are only logged, and any fields set before the failure stay as read.
				Debug.Log(e.Message);
			}
			finally
			{
				binaryReader.Close();
			}
		}

		if(isVisualQRewrite)
		{
			// Runs after the reader is closed, because Save reopens the same path with
			// FileMode.Create.
			Save();
		}
	}
	
	/// <summary>
	/// Always writes the full current layout in Load's read order. Floats are stored as value times
	/// 100, truncated, so 0.555 saves as 55 and reloads as 0.55.
	/// </summary>
	public void Save()
	{
		BinaryWriter binaryWriter = new BinaryWriter(new FileStream(FILENAME_WITH_PATH, FileMode.Create));
		
		//헤더정보
		binaryWriter.Write(HEADER);
		
		//버전
		binaryWriter.Write(VERSION);
		
		//스틱 type
		binaryWriter.Write((int)this.mControlType);
		
		//스틱 감도
		binaryWriter.Write((int)(this.mSteerSen * 100.0f));
		
		//시야
		binaryWriter.Write((int)this.mCameraView);

		//km/h, mile/h
		binaryWriter.Write((int)this.mSpeedUnit);

		//배경음 볼륨
		binaryWriter.Write((int)(this.mMusicVolume * 100.0f));

		//효과음 볼륨
		binaryWriter.Write((int)(this.mSFXVolume * 100.0f));

		//엔진 볼륨
		binaryWriter.Write((int)(this.mEngineVolume * 100.0f));
		
		// v2 이상 그래픽 퀄리티 부분 추가됨
		binaryWriter.Write((int)mVisualQuality);
		// v3 이상 첫 데모
		binaryWriter.Write(WatchDemo);
		// v4 이상 튜토리얼
		binaryWriter.Write(ShowEliminationDesc);
		
		binaryWriter.Close();

		// The file on disk now matches the current version.
		this.LOADED_VERSION = VERSION;
	}
}
