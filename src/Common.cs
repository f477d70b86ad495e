/*
 * Holds the game's shared constants and per-language text tables, loads the localized GUI and help
 * textures, and turns a run's distance and combo into a ranked title. Other scripts reach it
 * through the lazily found static Instance. getClass1 and getClass2 map a raw value to an index
 * from 0 (best) to 19 (worst), SaveDataManager keeps the best indices, and makeTitle joins two
 * indices into a text title with a level from getLevel. Most language choices go through
 * GARNETORCommon.Instance.LOCALIZATION(), with English as the fallback for any language other than
 * Japanese and Chinese.
 */
using UnityEngine;
using System;

/// <summary>
/// ExecuteInEditMode makes Awake run in the editor as well, so the localized textures are loaded
/// there without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class Common : MonoBehaviour {
	public const double BEAT_TIME			= 0.4;		// ８ビート曲で4拍子1024ドラムのテンポにあわせた値
	public const float  S_RANK_TIME			= 0.02f;
	public const float  A_RANK_TIME			= 0.05f;
	public const float  B_RANK_TIME			= 0.1f;
	public const float  GROUND_ROLL_SPEED_RUN = 20f;
	public const float  GROUND_ROLL_SPEED_WALK= 3f;
	public const float  PLAYER_SPEED_DEFAULT  = 10.0f;
	public const float  PLAYER_SPEED_ADD	  = 1.0f;
	public const string TEXT_EXT_OF_SPEED	  = "m/s";
	public const string TEXT_EXT_OF_MILEAGE   = "m";
	public const string TEXT_OVER_JP		  = "突破";
	public const string TEXT_OVER_EN		  = "Clear";
	public const string TEXT_OVER_CH		  = "突破";
	public const float GAMEOVER_FIXED_TIME    = 1.0f;
	public const float TAP_ICON_SPEED         = 300f;

	public const float FEVER_TIME			  = 5.0f;
	public const float FEVER_COEFFICIENT	  = 10.0f;

	public const float DIFECULTY_THRESH_MILE  = 3f;
	
	public const float FEVER_ADD_MILEAGE      = 5;
	
	public const int VER_MAJOR	= 1;
	public const int VER_MINOR	= 0;
	public const int VER_RELEASE= 0;
	
	public const float SCORE_TWEEN_TIME		= 1f;

	public const float TITLE_FADE_TIME	= 1f;

	public const float BASE_STAGE_CENTER = 0;

	public Texture2D guiTex;
	public Texture2D helpTex;
	public const float TEXTURE_GUI_SIZE		= 1024;
	public const float TEXTURE_TITLE_SIZE	= 1024;
	public const float TEXTURE_HELP_SIZE	= 1024;

	public const int  APPC_GAMERS_ID			= 0;
	public const string URL_MARKET_JP		= "https://play.google.com/store/apps/details?id=com.example.oredash&hl=ja";
	public const string URL_MARKET_EN		= "https://play.google.com/store/apps/details?id=com.example.oredash&hl=en";
	public const string URL_THIS_APP		= "http://game.example/ore/#dash";
	
	/// <summary>
	/// Index constants for background music and, below, sound effects, numbered from 0 upward
	/// without gaps; a new entry takes the next free number, since reusing one would make two names
	/// share an index.
	/// </summary>
	public const int BGM_MENU				= 0;
	public const int BGM_GAME				= 1;
	public const int BGM_FEVER				= 2;
	
	public const int SE_TITLE_CHEE			= 0;
	public const int SE_PUSH_BUTTON			= 1;
	public const int SE_START				= 2;
	public const int SE_COMBO				= 3;
	public const int SE_MISS				= 4;
	public const int SE_GAMEOVER			= 5;
	public const int SE_HIT					= 6;
	public const int SE_FEVER				= 7;
	public const int SE_MISS_ORE			= 8;
	public const int SE_MISSCHICHIMO   		= 9;
	public const int SE_MISS_UNITY   		= 10;
	public const int SE_MISS_IMAGAWASAN   	= 11;
	public const int SE_START_ORE			= 12;
	public const int SE_START_CHICHIMO   	= 13;
	public const int SE_START_UNITY   		= 14;
	public const int SE_START_IMAGAWASAN   	= 15;
	public const int SE_RUN_ORE				= 16;
	public const int SE_RUN_CHICHIMO   		= 17;
	public const int SE_RUN_UNITY   		= 18;
	public const int SE_RUN_IMAGAWASAN   	= 19;
	public const int SE_CHEER   			= 20;
	public const int SE_GET					= 21;

	public const string AD_NEND_API_KEY		= "YOUR_NEND_API_KEY";
	public const string AD_NEND_SPOT_ID		= "YOUR_NEND_SPOT_ID";
	public const string AD_APPBANK_API_KEY	= "YOUR_APPBANK_API_KEY";
	public const string AD_APPBANK_SPOT_ID	= "YOUR_APPBANK_SPOT_ID";
	public const string AD_ADMOB_INTERSTITIAL_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public const string AD_ADMOB_BANNER_HEADER_UNIT_ID = "YOUR_ADMOB_BANNER_HEADER_UNIT_ID";
	public const string AD_ADMOB_BANNER_FOOTER_UNIT_ID = "YOUR_ADMOB_BANNER_FOOTER_UNIT_ID";
	
	public const string ANALYTICS_FLURRY	= "YOUR_FLURRY_API_KEY";
	
	public const string APPC_MEDIA_KEY		= "YOUR_APPC_MEDIA_KEY";

	/// <summary>
	/// Distance thresholds in descending order, one per rank: index 0 is the best rank and index 19
	/// the worst. The twenty entries must stay aligned with the twenty-entry title and level arrays
	/// below, because the index found here is used directly as their key.
	/// </summary>
	private int[] CLASS1_THRESHOULD 	= {7000, 6000, 5000, 4000, 3400, 3100, 2800, 2600, 2400, 2200, 2000, 1800, 1600, 1400, 1200, 1000, 800, 600, 400, 200};
	/// <summary>
	/// Combo thresholds with the same descending layout and length as the distance table.
	/// </summary>
	private int[] CLASS2_THRESHOULD		= {70, 60, 50, 40, 35, 30, 28, 26, 24, 22, 20, 18, 16, 14, 12, 10, 8, 6, 4, 2};
	/// <summary>
	/// Title word tables: CLASS1 arrays give the first word from the distance rank and CLASS2
	/// arrays give the second word from the combo rank, in Japanese, English and Chinese. Each
	/// array has twenty entries ordered from best to worst.
	/// </summary>
	private string[] TEXT_TITLE_CLASS1_JP	= { "唯一無二の", "絶対的な", "国宝級の", "名人級の", "全国一の", "県内一の", "市内一の", "町内一の", "生まれたての", "三日分の",
												"パッと見", "薄味の", "臭い", "胸毛の生えた", "小虫がたかる", "粉っぽい", "お湯に溶ける", "カサカサした", "生煮えの", "腐った"};
	private string[] TEXT_TITLE_CLASS2_JP	= { "神", "仙人", "王", "師範", "重要人物", "スター", "アイドル", "選手", "人気者", "原石",
												"女子高生", "まさる君", "羊飼い", "おっさん", "白帯", "犬ドッグ", "みかん", "爪垢", "ナメクジ", "肉塊"};
	/// <summary>
	/// Level names, twenty per language, indexed by the averaged rank from getLevel.
	/// </summary>
	private string[] TEXT_LEVEL_JP			= { "名人", "師範", "九段", "八段", "七段", "六段", "五段", "四段", "三段", "二段", "初段", "一級", "二級", "三級", "四級", "五級", "六級", "七級", "八級", "級外"};
		
	private string[] TEXT_TITLE_CLASS1_EN	= { "One and only ", "Absolute ", "Of national treasure ", "Of the master-class ", "Of the world ", "Prefecture one of ", "City one of ", "Of town one ", "Newborn ", "Three days ",
												"Salty ", "Light taste ", "Smell ", "Clammy ", "Insects ", "Powdery ", "Soluble ", "Rustling ", "Tiny ", "Rotten "};
	private string[] TEXT_TITLE_CLASS2_EN	= { "God", "Hermit", "King", "Master", "Instructor", "Star", "Athlete", "Idle", "Player", "Gemstone",
												"H S G", "John", "Shepherd", "Uncle", "White belt", "Dog", "Orange", "Scrapings", "Slug", "Knuckle"};
	private string[] TEXT_LEVEL_EN			= { "Adept", "Expert", "9th dan", "8th dan", "7th dan", "6th dan", "5th dan", "4th dan", "3rd dan", "2nd dan", "1st dan", "1st kyu", "2nd kyu", "3rd kyu", "4th kyu", "5th kyu", "6th kyu", "7th kyu", "8th kyu", "9th kyu"};

	private string[] TEXT_TITLE_CLASS1_CH	= { "仅有的一个", "绝对"	    , "国宝相提并论"		, "的宗师级"	   , "对国内一"		, "助理教练帕"	   , "城市之一"	  , "镇之一"	 , "新生儿"		, "三天",
												"一瞥"	, "布兰德的"	, "闻"	, "胸毛我长大了"	, "这是攒够小虫子"	, "粉状"				, "易溶于热水"	  , "据萧萧"	 , "夹生的"		, "烂的"};
	private string[] TEXT_TITLE_CLASS2_CH	= { "上帝", "隐士", "王", "教师", "重要人物", "明星", "空闲", "播放机", "受欢迎的人", "宝石",
												"高中女生", "张先生", "牧羊人", "叔叔", "白色腰带", "狗", "迈肯", "指甲刮出", "金属块", "肉片"};
	private string[] TEXT_LEVEL_CH			= { "专家", "教师", "九段", "八段", "七段", "六段", "五段", "四段", "三段", "二段", "初段", "一級", "二級", "三級", "四級", "五級", "六級", "七級", "八級", "級外"};
	protected static Common instance;
    /// <summary>
    /// Finds the scene's Common on first access and caches it. If none exists it logs an error and
    /// returns null, so callers depend on a Common being present in the scene.
    /// </summary>
    public static Common Instance{
        get{
            if( instance == null ){
                instance = (Common)FindObjectOfType(typeof(Common));
                if(instance == null){
                    Debug.LogError("Common Instance Error");
                }
            }
            return instance;
        }
    }
	void Awake()
	{
		// Picks the texture pair by language, with English as the fallback. A missing resource
		// only logs a message and leaves the field null.
		if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Japanese){
			guiTex = Resources.Load("ord_gui_ja") as Texture2D;
			helpTex = Resources.Load("ord_help_ja") as Texture2D;
		}else if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Chinese ){
			guiTex = Resources.Load("ord_gui_zh") as Texture2D;
			helpTex = Resources.Load("ord_help_zh") as Texture2D;
		}else{
			guiTex = Resources.Load("ord_gui_en") as Texture2D;
			helpTex = Resources.Load("ord_help_en") as Texture2D;
		}
		if( guiTex == null ){
			Debug.Log("guiTexture is null");
		}
		if( helpTex == null ){
			Debug.Log("helpTexture is null");
		}
	}
	
	/* public function */
	public string URL_MARKET(){
		// Only Japanese gets the Japanese store page; every other language, Chinese included, gets
		// the English one.
		if( GARNETORCommon.Instance.LOCALIZATION_JAPANESE() )
			return URL_MARKET_JP;
		else
			return URL_MARKET_EN;
	}
	/// <summary>
	/// Returns share text per language; the embedded newlines split it into four lines.
	/// </summary>
	public string SNS_MESSAGE()
	{
		if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Japanese ){
			return "君の動体視力を\n確かめろ！\nフリックアクション\n『俺DASH』";
		}else if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Chinese ){
			return "让我们来衡量\n你的动态视觉。\n弗里克行动\n[我跑]";
		}
		return "Let's measure\nyour dynamic vision. \nFlick Action Game\n[ Ore DASH ]";
	}
	public int getClass1(int mile) {
		Debug.Log("mile=" + mile);
		// Starts at the worst index, so a value below every threshold (under 200) yields 19. The
		// loop stops at the first threshold, which is also the highest, that the value reaches:
		// for mile 2500 it passes 7000 down to 2600, stops at 2400 and returns 8, and 7000 or more
		// returns 0.
		int class1 = CLASS1_THRESHOULD.Length - 1;
		for(int i=0; i< CLASS1_THRESHOULD.Length; ++i) {
			if( mile >= CLASS1_THRESHOULD[i] ) {
				class1 = i;
				break;
			}
		}
		return class1;
	}
	/// <summary>
	/// The same rule applies to combo: 25 returns 8, and anything below 2 returns 19.
	/// </summary>
	public int getClass2(int combo) {
		Debug.Log("combo=" + combo);
		int class2 = CLASS2_THRESHOULD.Length - 1;
		for(int i=0; i< CLASS2_THRESHOULD.Length; ++i) {
			if( combo >= CLASS2_THRESHOULD[i] ) {
				class2 = i;
				break;
			}
		}
		return class2;
	}
	public string makeTitle(int class1, int class2)
	{
		Debug.Log("makeTitle " + class1 + " " + class2);
		// Both indices are clamped to 0..19 against the Japanese table lengths, which the English
		// and Chinese tables match. Out-of-range input such as -1 or 25 therefore picks the first
		// or last word instead of throwing.
		int key1 = class1;
		if ( key1 < 0 ) key1 = 0;
		if( key1>= TEXT_TITLE_CLASS1_JP.Length ) key1 = TEXT_TITLE_CLASS1_JP.Length - 1;
		int key2 = class2 ;
		if ( key2 < 0 ) key2 = 0;
		if( key2>= TEXT_TITLE_CLASS2_JP.Length ) key2 = TEXT_TITLE_CLASS2_JP.Length - 1;
		if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Japanese ){
			return TEXT_TITLE_CLASS1_JP[key1] + TEXT_TITLE_CLASS2_JP[key2] + "(" + getLevel(key1, key2)+ ")";
		}else if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Chinese ){
			return TEXT_TITLE_CLASS1_CH[key1] + TEXT_TITLE_CLASS2_CH[key2] + "(" + getLevel(key1, key2)+ ")";
		}
		// The English title has no level suffix; only Japanese and Chinese append getLevel in
		// parentheses.
		return TEXT_TITLE_CLASS1_EN[key1] + TEXT_TITLE_CLASS2_EN[key2];
	}
	public string getLevel(int class1, int class2)
	{
		Debug.Log("getLevel " + class1 + " " + class2);
		// Averages the two ranks and rounds down: (class1 + class2 + 2) / 2 - 1 with integer
		// division. For 3 and 6 that is 11 / 2 - 1 = 4; for 0 and 0 it gives 0, and for 19 and 19
		// it gives 19. There is no clamp here, so callers must pass indices in 0..19, as makeTitle
		// does.
		int key = (class1+class2+2)/2 - 1;
		if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Japanese )
			return TEXT_LEVEL_JP[key];
		else if( GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Chinese )
			return TEXT_LEVEL_CH[key];
		return TEXT_LEVEL_EN[key];
	}
}
