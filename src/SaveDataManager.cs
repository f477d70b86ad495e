/*
 * Keeps the player's persistent progress: the help-seen flag and three unlock flags, total play
 * time, high score, best combo and the two best rank indices. The whole set is stored as one JSON
 * string under a single PlayerPrefs key. Awake loads it, and save writes it back, which happens at
 * least whenever the application is paused. Other scripts read and set the fields through the
 * properties and report each finished run through updateScore.
 */
using UnityEngine;

public class SaveDataManager : MonoBehaviour
{
	/// <summary>
	/// These key strings are the stored format; renaming any of them orphans values already saved
	/// under the old name.
	/// </summary>
	const string PLAYERPREF_KEY_NAME	    = "OreDash";
	const string JSON_MAJOR_VERSION			= "MajorVersion";
	const string JSON_MINOR_VERSION			= "MinorVersion";
	const string JSON_RELEASE_VERSION		= "ReleaseVersion";
	const string JSON_DISPED_HELP			= "DispedHelp";
	const string JSON_GOT_CHICHIMO			= "GotChichimo";
	const string JSON_GOT_UNITY_CHAN		= "CotUnity-Chan";
	const string JSON_GOT_IMAGAWASAN		= "GotImagawasan";
	const string JSON_TOTAL_PLAY_TIME		= "TotalPlayTime";
	const string JSON_HIGH_SCORE			= "ScoreList";
	const string JSON_MAX_COMBO				= "MaxCombo";
	const string JSON_CLASS1				= "Class1";
	const string JSON_CLASS2				= "Class2";

	protected bool	m_bDispedHelp;
	protected bool 	m_bGotChichimo;
	protected bool 	m_bGotUnityChan;
	protected bool 	m_bGotImagawasan;
	/// <summary>
	/// Version numbers read back from the save; they start at the current build's values and are
	/// overwritten by _load when a save exists.
	/// </summary>
	int m_nVerM = Common.VER_MAJOR;
	int m_nVerm;
	int m_nVerr;
	int m_nTotalPlayTime;
	int m_nHighScore;
	int m_nMaxCombo;
	int m_nClass1;
	int m_nClass2;
	AppCCloud appCCloud;
	
	protected static SaveDataManager instance;
    public static SaveDataManager Instance{
        get{
            if( instance == null ){
                instance = (SaveDataManager)FindObjectOfType(typeof(SaveDataManager));
                if(instance == null){
                    Debug.LogError("SaveDataManager Instance Error");
                }
            }
            return instance;
        }
    }
    void Awake()
    {
    	m_nVerM = Common.VER_MAJOR;
    	m_nVerm = Common.VER_MINOR;
    	m_nVerr = Common.VER_RELEASE;
    	_load();
    }

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Only a pause triggers a save, not a resume.
		if (pauseStatus) {
			save();
		}else{
		}
	}
	
	public int highScore{
		get{return m_nHighScore;}
	}
	public bool dispedHelp{
		get{return m_bDispedHelp;}
		set{
			m_bDispedHelp = value;
		}
	}
	public bool gotAChichimo{
		get{return m_bGotChichimo;}
		set{
			m_bGotChichimo = value;
		}
	}
	public bool gotAUnityChan{
		get{return m_bGotUnityChan;}
		set{
			m_bGotUnityChan = value;
		}
	}
	public bool gotAImagawasan{
		get{return m_bGotImagawasan;}
		set{
			m_bGotImagawasan = value;
		}
	}
	public int totalTime{
		get{return m_nTotalPlayTime;}
		set{
			m_nTotalPlayTime = value;
		}
	}
	
	public bool updateScore(int score, int combo, int class1, int class2)
	{
		bool isScoreUpdate = false;
		// A new high score is also sent to the leaderboard through MNZADManager, and only this
		// branch makes the method return true.
		if( score > m_nHighScore ){
			m_nHighScore = score;
			MNZADManager.Instance.setLeaderBoard(m_nHighScore);
			isScoreUpdate = true;
		}
		if( combo > m_nMaxCombo ){
			m_nMaxCombo = combo;
		}
		// Rank indices run from 0 best to 19 worst, so keeping the smaller value keeps the better
		// rank: a stored 8 and a new 5 leave 5.
		if( class1 < m_nClass1 ) {
			m_nClass1 = class1;
		}
		if( class2 < m_nClass2 ) {
			m_nClass2 = class2;
		}
		return isScoreUpdate;
	}
	
	public string title()
	{
		return Common.Instance.makeTitle(m_nClass1, m_nClass2);
	}
	public int class1()
	{
		return m_nClass1;
	}
	public int class2()
	{
		return m_nClass2;
	}
	
	public void save()
	{
		_toPlayerPref(PLAYERPREF_KEY_NAME, _toJson());
	}

	void _load()
	{
		if( PlayerPrefs.HasKey(PLAYERPREF_KEY_NAME) ){
			_fromJson(_fromPlayerPref(PLAYERPREF_KEY_NAME));
		}else{
			// With no save yet, both ranks start at the worst index, because 0 is below every
			// threshold and each call returns 19. This path needs a Common in the scene during
			// this Awake.
			m_nClass1 = Common.Instance.getClass1(0);
			m_nClass2 = Common.Instance.getClass2(0);
		}
	}
	
	string _fromPlayerPref(string key)
	{
		string json = null;
		if ( PlayerPrefs.HasKey(key) ){
			json = PlayerPrefs.GetString(key);
		}
		return json;
	}
	
	void _toPlayerPref(string key, string data)
	{
		PlayerPrefs.SetString(key, data);
	}
	
	string _toJson()
	{
		JSONObject jSaveDataJson = new JSONObject( JSONObject.Type.OBJECT );
		jSaveDataJson.AddField(JSON_MAJOR_VERSION, 		Common.VER_MAJOR);
		jSaveDataJson.AddField(JSON_MINOR_VERSION, 		Common.VER_MINOR);
		jSaveDataJson.AddField(JSON_RELEASE_VERSION, 	Common.VER_RELEASE);
		jSaveDataJson.AddField(JSON_DISPED_HELP, 		m_bDispedHelp);
		jSaveDataJson.AddField(JSON_GOT_CHICHIMO, 		m_bGotChichimo);
		jSaveDataJson.AddField(JSON_GOT_UNITY_CHAN, 	m_bGotUnityChan);
		jSaveDataJson.AddField(JSON_GOT_IMAGAWASAN,		m_bGotImagawasan);
		// Total play time is written as the stored total plus the current GARNETORTimer seconds,
		// truncated to whole seconds. The in-memory total is left unchanged.
		jSaveDataJson.AddField(JSON_TOTAL_PLAY_TIME, 	m_nTotalPlayTime + (int)GARNETORTimer.Instance.sec);
		jSaveDataJson.AddField(JSON_HIGH_SCORE,			m_nHighScore);
		jSaveDataJson.AddField(JSON_MAX_COMBO,			m_nMaxCombo);
		jSaveDataJson.AddField(JSON_CLASS1,				m_nClass1);
		jSaveDataJson.AddField(JSON_CLASS2,				m_nClass2);
		
		string jString = jSaveDataJson.ToString();
		return jString;
	}
	
	void _fromJson(string json)
	{
		// Each field is read back by the same key constants used in _toJson; numbers come back
		// through .n and are cast to int.
		JSONObject jSaveDataJson = new JSONObject( json, -2, false, false );
		m_nVerM					= (int)jSaveDataJson.GetField( JSON_MAJOR_VERSION ).n;
		m_nVerm					= (int)jSaveDataJson.GetField( JSON_MINOR_VERSION ).n;
		m_nVerr					= (int)jSaveDataJson.GetField( JSON_RELEASE_VERSION ).n;
		m_bDispedHelp			= jSaveDataJson.GetField( JSON_DISPED_HELP ).b;
		m_bGotChichimo			= jSaveDataJson.GetField( JSON_GOT_CHICHIMO ).b;
		m_bGotUnityChan			= jSaveDataJson.GetField( JSON_GOT_UNITY_CHAN ).b;
		m_bGotImagawasan		= jSaveDataJson.GetField( JSON_GOT_IMAGAWASAN ).b;
		m_nTotalPlayTime		= (int)jSaveDataJson.GetField( JSON_TOTAL_PLAY_TIME ).n;
		m_nHighScore			= (int)jSaveDataJson.GetField( JSON_HIGH_SCORE ).n;
		m_nMaxCombo				= (int)jSaveDataJson.GetField( JSON_MAX_COMBO ).n;
		m_nClass1				= (int)jSaveDataJson.GetField( JSON_CLASS1 ).n;
		m_nClass2				= (int)jSaveDataJson.GetField( JSON_CLASS2 ).n;
	}
}
