/*
 * Runs one play session of a flick game as a state machine driven from Update: a countdown
 * (START), the play loop (GAME), a one-frame CAPTURE step and a closing FINISH sequence.
 * changeState runs the matching _prepare method before storing the new state, and Update then
 * calls the matching _update method every frame. During GAME, six pooled tap icons slide in from
 * the screen edges toward the centre. The player flicks in an icon's direction and is graded by
 * how far the icon is from the centre. Grades fill a fever meter, and a full meter switches to a
 * timed mode where swipes and taps earn bonus mileage. Speed, mileage, combo and fever data live
 * in m_Player and m_Game and are reset at each start; at finish the score is saved and control
 * passes to the result screen.
 */
using UnityEngine;
using System;

public class ORDGameController : GARNETORBaseController
{
	protected const float TAP_SCALE_LARGE = 1.5f;
	protected const float TAP_SCALE_SMALL = 0.98f;
	/// <summary>
	/// Passed as the fourth argument to the countdown images' fade-and-scale start call in
	/// _updateCountDownAnimation.
	/// </summary>
	protected const float COUNTDOWN_SCALE = 3.0f;

	//=================================================
	
	public enum STATE {
		IDLE,
		START,
		GAME,
		CAPTURE,
		FINISH
	};

	/// <summary>
	/// Grading compares these values as integers against GARNETORTap.Instance.TapType, so the
	/// numbering must match that type's order. _resetTapIcon only draws 0 to 3, so live icons are
	/// always one of the four straight directions.
	/// </summary>
	public enum TAP_ICON {
		UP		= 0,
		RIGHT	= 1,
		DOWN	= 2,
		LEFT	= 3,
		UP_RIGHT= 4,
		DOWN_RIGHT	= 5,
		DOWN_LEFT	= 6,
		UP_LEFT		= 7,
		TAP			= 8
	}

	/// <summary>
	/// Only READY and MOVING are assigned in this class. A READY icon waits for its launch delay; a
	/// MOVING icon travels and can be graded.
	/// </summary>
	public enum TAP_ICON_STATE {
		READY	= 0,
		MOVING	= 1,
		HIT		= 2,
		DEAD	= 3
	}

	/// <summary>
	/// Indexes m_Cast and is added to SE_RUN_ORE and SE_MISS_ORE, so each cast uses the sound id at
	/// its own offset.
	/// </summary>
	public enum KIND_OF_CAST {
		ORE = 0,
		CHICHIMO,
		UNITY_CHAN,
		IMAGAWASAN,
		NUM
	}

	/// <summary>
	/// Indexes m_nFeverMaterList, so the order must match that array's four entries.
	/// </summary>
	public enum RANK {
		S_RANK = 0,
		A_RANK,
		B_RANK,
		C_RANK
	}

	/// <summary>
	/// Per-character camera presets: fov and camRotX for normal play, feverFov and feverCamRotX
	/// during fever, and menuFov and menuCamRotX for setMenuCamera. lookAt is shared by play and
	/// fever.
	/// </summary>
	private struct StructCast {
		public GameObject obj;
		public ORDCastStateMachine scriptStateMachine;
		
		public float fov;
		public Vector3 lookAt;
		public float camRotX;
		
		public float feverFov;
		public float feverCamRotX;

		public float menuFov;
		public float menuCamRotX;
	}
	
	/// <summary>
	/// Sized by NUM so every cast value has exactly one slot.
	/// </summary>
	private StructCast[] m_Cast = new StructCast[(int)KIND_OF_CAST.NUM];
	public ParticleSystem CharcterFeverEffect;
	public ParticleSystem FeverEffect;
	
	/// <summary>
	/// nowIconNo is the icon the player must hit next, and nowDispIconNo is the icon launched most
	/// recently; both wrap around the icon array. nBeatStartTime is the time of the last launch,
	/// tapCount counts graded hits and sets launch delays, and feverSwipeDistance collects drag
	/// pixels during fever.
	/// </summary>
	private struct StructGame {
		public double nBeatStartTime;
		public StructTapIcon[] icon;
		public int nowIconNo;
		public int nowDispIconNo;
		public int tapCount;
		public float feverSwipeDistance;
	}

	/// <summary>
	/// nCountDown counts from 3 to 0 and also selects which countdown image is shown.
	/// </summary>
	private struct StructStart {
		public int nCountDown;
		public float nCountDownStartTime;
	}

	/// <summary>
	/// nStartTime has two roles. While the icon is READY it holds the delay in seconds after the
	/// previous launch; once MOVING it holds the Time.time of launch, which drives the fade-in.
	/// </summary>
	private struct StructTapIcon {
		public TAP_ICON_STATE nState;
		public TAP_ICON type;
		public int id;
		public StructFaderButton TapIcon;
		public double nStartTime;
		public GameObject hitEffect;
		public MNZUIParticles scriptHitEffect;
	}

	/// <summary>
	/// nFeverStartTime doubles as the fever flag: it is above zero only while fever runs and is set
	/// back to zero when fever ends. nFeverMater is the meter fill, and reaching 1 starts fever.
	/// </summary>
	private struct StructPlayer
	{
		public float nSpeed;
		public int nDispSpeed;
		public int nLastDispSpeed;
		public double nMileage;
		public double nLastOverMileage;
		public float nDamege;
		public float nFeverMater;
		public float nFeverStartTime;
		public int nFeverCount;
		public int nCombo;
		public int nMaxCombo;
		public float nAverageShift;
		public float nMaxShift;
		public int nTapCount;
	}

	//================================================================
	private StructFaderButton[] m_ImageLabelGameCountDown = new StructFaderButton[4];
	StructFaderButton m_TextGameOver;
	StructFaderButton m_TextGameCombo;

	/// <summary>
	/// Five floating bonus labels, reused in turn through m_nAddMileageNo.
	/// </summary>
	StructFaderButton[] m_TextGameAddMileage = new StructFaderButton[5];
	StructFaderButton m_ImageLabelGameSRank;
	StructFaderButton m_ImageLabelGameARank;
	StructFaderButton m_ImageLabelGameBRank;
	StructFaderButton m_ImageLabelGameCRank;
	StructFaderButton m_ImageLabelGameCombo;
	StructFaderButton m_ImageLabelGameTapIconFlick;
	StructFaderButton m_ImageLabelGameTapIconTap;
	StructFaderButton m_ImageLabelGameFever;
	int m_nAddMileageNo;
	StructFaderButton m_ImageLabelGameTapSkip;
	StructFaderButton m_ImageLabelGameThankyou;
	
	StructFaderButton m_ButtonGamePause;
	StructFaderButton m_TextGameScore;
	StructFaderButton m_PanelGameMeter;
	StructFaderButton m_ImageLabelGameMeter;
	StructFaderButton m_ImageLabelGameSpeed;
	StructFaderButton m_TextGameSpeed;

	public GameObject ImageGameTapIconHitEffect;
	StructFaderButton m_ImageLabelGameIntensiveLine;
	StructFaderButton m_ImageLabelGameTarget;

	/// <summary>
	/// Tracks whether FeverEffect is playing, so Play and Stop are only called when swiping starts
	/// or stops.
	/// </summary>
	bool m_bPlayFeverEffect;
	/// <summary>
	/// Meter change per grade, indexed by RANK: S adds 0.1, A 0.05 and B 0.01, while C subtracts
	/// 0.05 before it is scaled by the fever count. About ten S grades fill an empty meter.
	/// </summary>
	float[] m_nFeverMaterList = {0.1f, 0.05f, 0.01f, -0.05f};
	
	/// <summary>
	/// Current background scroll speed; m_LastRollingSpeed keeps its value at finish and serves as
	/// the slow-down rate.
	/// </summary>
	float m_RollingSpeed;
	float m_LastRollingSpeed;
	
	STATE m_State;
	STATE m_LastState;
	STATE m_NextState;

	Vector3 m_OriginalRankPos;
	Vector3 m_OriginalComboPos;
	float m_nFinishStartTime;
	bool m_bDispFinish;
	float m_nSkipDispTime;
	/// <summary>
	/// Set when updateScore reports true and cleared once the cheer has played on leaving the
	/// finish screen.
	/// </summary>
	bool m_bPlayCheer;

	/// <summary>
	/// Index into m_Cast of the active character.
	/// </summary>
	int m_nNowCast;

	StructStart m_Start;
	StructGame m_Game;
	StructPlayer m_Player;
	
	protected static ORDGameController instance;

	//===========================================
	public static ORDGameController Instance {
		get {
			if (instance == null) { 
				instance = (ORDGameController)FindObjectOfType(typeof(ORDGameController));
				
				if (instance == null) {
					Debug.LogError ("ORDGameController Instance Error");
				}
			}
				
			return instance;
		}
	}

	/// <summary>
	/// Builds the cast presets and leaves only cast 0 active. It binds every UI element by path
	/// under this object, clones one hit effect per tap icon, and sets the state to START with the
	/// count at 3.
	/// </summary>
	void Awake() {
		//ORESTAN FIXED
		m_Cast[(int)KIND_OF_CAST.ORE].obj = GameObject.Find("Character/stickman");
		m_Cast[(int)KIND_OF_CAST.ORE].scriptStateMachine = m_Cast[(int)KIND_OF_CAST.ORE].obj.GetComponent<ORDCastStateMachine>();
		m_Cast[(int)KIND_OF_CAST.ORE].fov = 80.0f;
		m_Cast[(int)KIND_OF_CAST.ORE].lookAt = new Vector3(0.0f, 5.0f, 0.0f);
		m_Cast[(int)KIND_OF_CAST.ORE].camRotX = 0.0f;
		m_Cast[(int)KIND_OF_CAST.ORE].feverFov = 50.0f;
		m_Cast[(int)KIND_OF_CAST.ORE].feverCamRotX = 355.0f;
		m_Cast[(int)KIND_OF_CAST.ORE].menuFov = 80.0f;
		m_Cast[(int)KIND_OF_CAST.ORE].menuCamRotX = 350.0f;
		//CHICHIMO FIXED
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].obj = GameObject.Find("Character/chichimo");
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].scriptStateMachine = m_Cast[(int)KIND_OF_CAST.CHICHIMO].obj.GetComponent<ORDCastStateMachine>();
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].fov = 50.0f;
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].lookAt = new Vector3(0.0f, 5.0f, 0.0f);
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].camRotX = 358.0f;
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].feverFov = 30.0f;
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].feverCamRotX = 5.0f;
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].menuFov = 35.0f;
		m_Cast[(int)KIND_OF_CAST.CHICHIMO].menuCamRotX = 5.0f;
		//UNITY-CHAN FIXED
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].obj = GameObject.Find("Character/UnityChan");
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].scriptStateMachine = m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].obj.GetComponent<ORDCastStateMachine>();
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].fov = 70.0f;
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].lookAt = new Vector3(0.0f, 10.0f, 0.0f);
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].camRotX = 350.0f;
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].feverFov = 50.0f;
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].feverCamRotX = 345.0f;
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].menuFov = 60.0f;
		m_Cast[(int)KIND_OF_CAST.UNITY_CHAN].menuCamRotX = 350.0f;
		//IMAGAWA-SAN
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].obj = GameObject.Find("Character/Imagawasan");
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].scriptStateMachine = m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].obj.GetComponent<ORDCastStateMachine>();
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].fov = 90.0f;
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].lookAt = new Vector3(0.0f, 5.0f, 0.0f);
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].camRotX = 345.0f;
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].feverFov = 50.0f;
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].feverCamRotX = 355.0f;
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].menuFov = 70.0f;
		m_Cast[(int)KIND_OF_CAST.IMAGAWASAN].menuCamRotX = 355.0f;
		
		m_nNowCast = 0;
		// Hides every cast except index 0, matching m_nNowCast.
		for (int i = 0; i < (int)KIND_OF_CAST.NUM; i++) {
			if (m_nNowCast != i) {
				m_Cast[i].obj.SetActive(false);
			}
		}
		
		// Six icon slots; this length drives the ring wrap in _updateGame and _prepareGame.
		m_Game.icon = new StructTapIcon[6];
		
		initImageLabel(this.gameObject, ref m_ImageLabelGameCountDown[3], "GameStart/ImageLabelGame3");
		initImageLabel(this.gameObject, ref m_ImageLabelGameCountDown[2], "GameStart/ImageLabelGame2");
		initImageLabel(this.gameObject, ref m_ImageLabelGameCountDown[1], "GameStart/ImageLabelGame1");
		initImageLabel(this.gameObject, ref m_ImageLabelGameCountDown[0], "GameStart/ImageLabelGameGO");
		initText(this.gameObject, ref m_TextGameOver, "TextGameOver");
		initText(this.gameObject, ref m_TextGameCombo, "Game/TextGameCombo");

		for (int i = 0; i < m_TextGameAddMileage.Length; i++) {
			initText(this.gameObject, ref m_TextGameAddMileage[i], "Game/TextGameAddMileage " + i);
		}

		initImageLabel(this.gameObject, ref m_ImageLabelGameSRank, "Game/ImageLabelGameSRank");
		initImageLabel(this.gameObject, ref m_ImageLabelGameARank, "Game/ImageLabelGameARank");
		initImageLabel(this.gameObject, ref m_ImageLabelGameBRank, "Game/ImageLabelGameBRank");
		initImageLabel(this.gameObject, ref m_ImageLabelGameCRank, "Game/ImageLabelGameCRank");
		initImageLabel(this.gameObject, ref m_ImageLabelGameCombo, "Game/ImageLabelGameCombo");
		initImageLabel(this.gameObject, ref m_ImageLabelGameTapIconFlick, "Game/ImageLabelGameTapIconFlick");
		initImageLabel(this.gameObject, ref m_ImageLabelGameTapIconTap, "Game/ImageLabelGameTapIconTap");
		initImageLabel(this.gameObject, ref m_ImageLabelGameFever, "Game/ImageLabelGameFever");
		initImageLabel(this.gameObject, ref m_ImageLabelGameTarget, "Game/ImageLabelGameTarget");

		// Each icon gets its own hit effect clone, so effects from hits in quick succession can
		// play at the same time.
		for (int i = 0; i < m_Game.icon.Length; i++) {
			initImageLabel(this.gameObject, ref m_Game.icon[i].TapIcon, "Game/ImageLabelGameTapIcon" + i);
			m_Game.icon[i].hitEffect = Instantiate(ImageGameTapIconHitEffect) as GameObject;
			m_Game.icon[i].hitEffect.transform.parent = this.gameObject.transform;
			m_Game.icon[i].scriptHitEffect = m_Game.icon[i].hitEffect.GetComponent<MNZUIParticles>();
			m_Game.icon[i].hitEffect.SetActive(false);
		}
		// The template is only the source for the clones and is hidden once all six exist.
		ImageGameTapIconHitEffect.SetActive(false);
		
		initImageLabel(this.gameObject, ref m_ImageLabelGameTapSkip, "GameFinish/ImageLabelGameTapSkip");
		initImageLabel(this.gameObject, ref m_ImageLabelGameThankyou, "GameFinish/ImageLabelGameThankyou");

		initButton(this.gameObject, ref m_ButtonGamePause, "ButtonGamePause");
		initText(this.gameObject, ref m_TextGameScore, "TextGameScore");
		initImageLabel(this.gameObject, ref m_PanelGameMeter, "PanelGameMeter");
		initImageLabel(this.gameObject, ref m_ImageLabelGameMeter, "ImageLabelGameMeter");
		initImageLabel(this.gameObject, ref m_ImageLabelGameSpeed, "ImageLabelGameSpeed");
		initText(this.gameObject, ref m_TextGameSpeed, "TextGameSpeed");
		initImageLabel(this.gameObject, ref m_ImageLabelGameIntensiveLine, "GameCommon/ImageLabelGameIntensiveLine");
		m_ImageLabelGameIntensiveLine.obj.SetActive(false);
		
		m_OriginalRankPos = m_ImageLabelGameSRank.rectTransform.position;

		m_OriginalComboPos = m_TextGameCombo.rectTransform.position;
		
		m_Start.nCountDown = 3;
		
		_resetPlayer();
		
		m_State = STATE.START;

		// Keeps Update from deactivating the object, which it does when m_bShowing is false and no
		// button fade is running.
		m_bShowing = true;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While the time scale is zero, as during pause, no game logic runs.
		if (Time.timeScale == 0.0f) {
			return;
		}

		float alpha = _changeButtonsAlphaAndScale();

		if (!m_bShowing) {
			// The object is switched off only after both the fade-in and fade-out of the buttons
			// have ended, so a hide animation can finish first.
			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				this.gameObject.SetActive(false);
			}
			return;
		}
		
		// A pause press uses up the frame, so no game logic runs in the frame the pause screen
		// opens.
		if (_checkTapButtons()) {
			return;
		}

		switch (m_State) {
		case STATE.START:
			_updateStart();
			break;
		case STATE.GAME:
			_updateGame();
			break;
		// changeState has no CAPTURE branch, so the game UI stays as it is in the frame the
		// screenshot was requested. The finish setup runs one Update later.
		case STATE.CAPTURE:
			changeState(STATE.FINISH);
			break;
		case STATE.FINISH:
			_updateGameFinish();
			break;
		}
	}

	public void init() {
		base.init();
	}

	/// <summary>
	/// Restarts from the countdown, which also resets the player record through _prepareGameStart.
	/// </summary>
	public void show() {	
		base.show();

		changeState(STATE.START);
	}

	public void hide() {
		// _prepareGameFinish does not touch the two fever particle systems, so they are stopped
		// here before the base hide.
		FeverEffect.Stop();
		CharcterFeverEffect.Stop();
		base.hide();
	}

	public void retry() {
		// Goes back to the countdown; _prepareGameStart clears all play data.
		changeState(STATE.START);
	}

	/// <summary>
	/// Leaves exactly one cast active. It does not reapply camera presets, and the value must be
	/// below NUM because it is used as an index.
	/// </summary>
	public void changeCharacter(KIND_OF_CAST cast) {
		m_nNowCast = (int)cast;
		for (int i = 0; i < (int)KIND_OF_CAST.NUM; i++) {
			if (m_nNowCast == i) {
				m_Cast[i].obj.SetActive(true);
			} else {
				m_Cast[i].obj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Runs the setup for the target state before storing it, so during setup m_State still holds
	/// the previous state. CAPTURE has no setup.
	/// </summary>
	public void changeState(STATE state) {
		m_NextState = state;
		m_LastState = m_State;
		
		switch (m_NextState) {
		case STATE.IDLE:	
			// Re-enables camera jitter and sets the cast walking, which also sets the walk scroll
			// speed.
			GARNETORJitterMotion.Instance.enable = true;
			GARNETORJitterMotion.Instance.reset();
			changeCastState(ORDCastStateMachine.STATE.WALK);
			break;
		case STATE.START:
			_prepareGameStart();
			break;
		case STATE.GAME:
			_prepareGame();
			break;
		case STATE.FINISH:
			_prepareGameFinish();
			break;
		}
		
		m_State = m_NextState;
	}
	
	/// <summary>
	/// Each change resets the animation speed to 1. Only WALK and RUN set the scroll speed; other
	/// states such as DEAD leave it as it was, and _updateGameFinish then runs it down.
	/// </summary>
	public void changeCastState(ORDCastStateMachine.STATE state) {
		m_Cast[m_nNowCast].scriptStateMachine.changeState(state);
		m_Cast[m_nNowCast].scriptStateMachine.setSpeed(1.0f);

		if (state == ORDCastStateMachine.STATE.WALK) {
			m_RollingSpeed = Common.GROUND_ROLL_SPEED_WALK;
			ORDRotateBG.Instance.setSpeed(m_RollingSpeed);
		} else if (state == ORDCastStateMachine.STATE.RUN) {
			m_RollingSpeed = Common.GROUND_ROLL_SPEED_RUN;
			ORDRotateBG.Instance.setSpeed(m_RollingSpeed);
		}
	}

	/// <summary>
	/// Applies the menu preset for the current cast; lookAt is left unchanged.
	/// </summary>
	public void setMenuCamera() {
		
		GARNETORCameraManager.Instance.setFov(m_Cast[m_nNowCast].menuFov);
		GARNETORJitterMotion.Instance.rotateX(m_Cast[m_nNowCast].menuCamRotX);
	}
	
	/// <summary>
	/// The displayed speed is the truncated speed, and the last-shown value is matched to it, so
	/// the speed text is not rewritten until the speed changes.
	/// </summary>
	private void _resetPlayer() {
		m_Player.nSpeed = Common.PLAYER_SPEED_DEFAULT;
		m_Player.nDispSpeed = (int)m_Player.nSpeed;
		m_Player.nLastDispSpeed = m_Player.nDispSpeed;
		m_Player.nMileage = 0.0;
		m_Player.nLastOverMileage = 0.0;
		m_Player.nDamege = 0.0f;
		m_Player.nFeverMater = 0.0f;
		m_Player.nFeverStartTime = 0.0f;
		m_Player.nFeverCount = 0;
		m_Player.nCombo = 0;
		m_Player.nMaxCombo = 0;
		m_Player.nAverageShift = 0.0f;
		m_Player.nMaxShift = 0.0f;
		m_Player.nTapCount = 0;
	}

	/// <summary>
	/// Handles the pause button only during START and GAME. The pushed flag is cleared here so one
	/// press opens the pause screen once.
	/// </summary>
	private bool _checkTapButtons() {
		bool pushAnyButton = false;

		// ポーズボタンを押した場合
		if (m_State == STATE.START
			|| m_State == STATE.GAME) {
			if (m_ButtonGamePause.scriptButton.pushed) {
				m_ButtonGamePause.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				PauseController.Instance.show();

				pushAnyButton = true;
			}
		}

		return pushAnyButton;
	}
	
	/// <summary>
	/// Resets the HUD to its play layout and clears the player record and the countdown. It also
	/// sets the running animation, game music, flick-only input and the cast's play camera, and
	/// increments the play count through MNZADManager.
	/// </summary>
	private void _prepareGameStart() {
		for (int i = 0; i < 4; i++) {
			m_ImageLabelGameCountDown[i].obj.SetActive(false);
			m_ImageLabelGameCountDown[i].obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			GARNETORFadeAndScaleUIImage scriptFade = m_ImageLabelGameCountDown[i].obj.GetComponent<GARNETORFadeAndScaleUIImage>();
			// Clearing Finished lets _updateCountDownAnimation start each countdown image again on
			// this run.
			scriptFade.Finished = false;
		}
		
		m_TextGameOver.obj.SetActive(false);
		m_TextGameCombo.obj.SetActive(false);
		
		for (int i = 0; i < m_TextGameAddMileage.Length; i++) {
			m_TextGameAddMileage[i].obj.SetActive(false);
		}

		m_ImageLabelGameSRank.obj.SetActive(false);
		m_ImageLabelGameARank.obj.SetActive(false);
		m_ImageLabelGameBRank.obj.SetActive(false);
		m_ImageLabelGameCRank.obj.SetActive(false);
		
		m_ImageLabelGameCombo.obj.SetActive(false);
		m_ImageLabelGameFever.obj.SetActive(false);
		m_ImageLabelGameIntensiveLine.obj.SetActive(false);
		CharcterFeverEffect.Stop();
		FeverEffect.Stop();

		for (int i = 0; i < m_Game.icon.Length; i++) {
			m_Game.icon[i].TapIcon.obj.SetActive(false);
		}

		m_ImageLabelGameTapSkip.obj.SetActive(false);
		m_ImageLabelGameThankyou.obj.SetActive(false);
		
		m_ButtonGamePause.obj.SetActive(true);
		m_TextGameScore.obj.SetActive(true);
		m_PanelGameMeter.obj.SetActive(true);
		m_ImageLabelGameMeter.obj.SetActive(true);
		m_ImageLabelGameSpeed.obj.SetActive(true);
		m_ImageLabelGameTarget.obj.SetActive(true);
		m_TextGameSpeed.obj.SetActive(true);
		
		_resetPlayer();
		
		m_TextGameSpeed.text.text = m_Player.nDispSpeed + Common.TEXT_EXT_OF_SPEED;
		m_TextGameScore.text.text = 0 + Common.TEXT_EXT_OF_MILEAGE;
		
		m_Start.nCountDown = 3;
		// The first 0.4 s step of the countdown is timed from this moment.
		m_Start.nCountDownStartTime = Time.time;
		
		// The meter's width scale is the damage value, which is 0 here, so the bar starts empty.
		m_PanelGameMeter.rectTransform.localScale = new Vector3(m_Player.nDamege, 1.0f, 1.0f);

		changeCastState(ORDCastStateMachine.STATE.RUN);
		m_Cast[m_nNowCast].scriptStateMachine.setSpeed(1.0f);
		ORDRotateBG.Instance.setSpeed(Common.GROUND_ROLL_SPEED_RUN);

		GARNETORSoundManager.Instance.PlayBGM(Common.BGM_GAME);
		GARNETORTap.Instance.TapMode = GARNETORTap.MODE.FLICK;

		GARNETORCameraManager.Instance.setFov(m_Cast[m_nNowCast].fov);
		GARNETORCameraManager.Instance.rotX(m_Cast[m_nNowCast].camRotX);
		GARNETORCameraManager.Instance.lookAt(m_Cast[m_nNowCast].lookAt);
		GARNETORJitterMotion.Instance.enable = true;
		GARNETORJitterMotion.Instance.rotateX(m_Cast[m_nNowCast].camRotX);
		GARNETORJitterMotion.Instance.reset();
		
		MNZADManager.Instance.incPlayCount();

		// Resetting tapCount makes _resetTapIcon begin again with the slowest launch delays.
		m_Game.tapCount = 0;
	}

	/// <summary>
	/// Steps the count down once every 0.4 s. Starting from 3, GAME begins after three steps, about
	/// 1.2 s. The play camera preset is reapplied every frame of the countdown.
	/// </summary>
	private void _updateStart() {
		float BEAT_INTERVAL = 0.4f;
		
		if (m_Start.nCountDown <= 3) {
			if (Time.time - m_Start.nCountDownStartTime > BEAT_INTERVAL) {
				m_Start.nCountDown -= 1;
				m_Start.nCountDownStartTime = Time.time;
			}
			
			// In the frame the count reaches 0, GAME is entered first, and
			// _updateCountDownAnimation below still starts the GO image at index 0.
			if (m_Start.nCountDown <= 0) {
				changeState(STATE.GAME);
			}
		}

		_updateCountDownAnimation();

		GARNETORCameraManager.Instance.setFov(m_Cast[m_nNowCast].fov);
		GARNETORJitterMotion.Instance.rotateX(m_Cast[m_nNowCast].camRotX);
	}
	
	private void _fixedUpdateStart() {
	}
	
	/// <summary>
	/// Starts the fade-and-scale of the image whose index equals the current count. It is skipped
	/// if the image is already active or its Finished flag is set, so an image is not restarted
	/// every frame.
	/// </summary>
	private void _updateCountDownAnimation() {
		for (int i = 0; i < 4; i++) {
			if (m_Start.nCountDown == i) {
				if (!m_ImageLabelGameCountDown[i].obj.activeSelf) {
					GARNETORFadeAndScaleUIImage scriptFade = m_ImageLabelGameCountDown[i].obj.GetComponent<GARNETORFadeAndScaleUIImage>();

					if (!scriptFade.Finished) {
						scriptFade.start(0.4f, 1.0f, 0.0f, COUNTDOWN_SCALE, 1.0f, true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts a fresh icon cycle: all six icons are re-rolled and parked off screen as READY, the
	/// launch ring is set so slot 0 goes first, and tap input is cleared. It is called on entering
	/// GAME and at both the start and end of fever, so icons on screen are dropped each time.
	/// </summary>
	private void _prepareGame() {
		m_Game.nBeatStartTime = Time.time;
		m_Game.nowIconNo = 0;
		// Marking the last slot as the latest launch makes the next launch wrap to slot 0, which
		// matches nowIconNo.
		m_Game.nowDispIconNo = m_Game.icon.Length - 1;
		m_Game.feverSwipeDistance = 0.0f;

		for (int i = 0; i < m_Game.icon.Length; i++) {
			_resetTapIcon(i);
		}
		// Adds one second of lead-in to the first icon. With tapCount under 3 its delay becomes
		// 1.0 + 1 = 2.0 s; at fever end it is the current random delay plus 1.
		m_Game.icon[0].nStartTime = m_Game.icon[0].nStartTime + 1;			
		
		// Sets the meter back to white after the fever tint.
		changeImageColor(m_PanelGameMeter, 1.0f, 1.0f, 1.0f, 1.0f);

		GARNETORTap.Instance.reset();
	}
	
	/// <summary>
	/// Runs one frame of play. In fever, icons are frozen and swipes and ended touches earn bonus
	/// mileage until FEVER_TIME passes. Otherwise icons are launched, moved and checked for escape,
	/// and a full meter starts fever. A finished touch is then graded, and speed, animation rate,
	/// scroll, mileage and the hundred-mileage banner are updated from the combo.
	/// </summary>
	private void _updateGame() {
		
		if (m_Player.nFeverStartTime > 0.0f) {
			GARNETORCameraManager.Instance.setFov(m_Cast[m_nNowCast].feverFov);
			GARNETORCameraManager.Instance.lookAt(m_Cast[m_nNowCast].lookAt);
			GARNETORCameraManager.Instance.rotX(m_Cast[m_nNowCast].feverCamRotX);

			if (Time.time - m_Player.nFeverStartTime > Common.FEVER_TIME) {

				// Fever ends: the meter is cleared, the icon cycle restarts, and normal music,
				// flick-only input, the HUD and the play camera are restored.
				m_Player.nFeverStartTime = 0.0f;
				m_Player.nFeverMater = 0.0f;
				
				_prepareGame();

				GARNETORSoundManager.Instance.StopBGM();
				GARNETORSoundManager.Instance.PlayBGM(Common.BGM_GAME);
				GARNETORTap.Instance.TapMode = GARNETORTap.MODE.FLICK;
				m_ImageLabelGameFever.obj.SetActive(false);
				m_ImageLabelGameTarget.obj.SetActive(true);

				CharcterFeverEffect.Stop();
				FeverEffect.Stop();

				m_bPlayFeverEffect = false;

				m_ImageLabelGameIntensiveLine.obj.SetActive(false);

				GARNETORCameraManager.Instance.setFov(m_Cast[m_nNowCast].fov);
		GARNETORCameraManager.Instance.lookAt(m_Cast[m_nNowCast].lookAt);

			} else {
				// now is the share of fever time left; for a FEVER_TIME of 10 s, 2.5 s in gives
				// 0.75. The bar shrinks with it and its colour goes from red at the start toward
				// yellow at the end.
				float now = 1.0f - (Time.time - m_Player.nFeverStartTime) / Common.FEVER_TIME;
				m_PanelGameMeter.rectTransform.localScale = new Vector3(now, 1.0f, 1.0f);
				changeImageColor(m_PanelGameMeter, 1.0f, 1.0f - now, 0.0f, 1.0f);

				// Each frame turns the line image by a random multiple of 90 degrees on top of its
				// current rotation, so it jumps between four orientations.
				int no = UnityEngine.Random.Range(0, 4);
				m_ImageLabelGameIntensiveLine.obj.transform.Rotate(new Vector3(0.0f, 0.0f, 90.0f * no));

				// Each channel is on or off at random, so the fever label flickers through eight
				// colours, black among them.
				float r = 1.0f;
				float g = 1.0f;
				float b = 1.0f;
				if (UnityEngine.Random.value >= 0.5f) {
					r = 0.0f;
				}
				if (UnityEngine.Random.value >= 0.5f) {
					g = 0.0f;
				}
				if (UnityEngine.Random.value >= 0.5f) {
					b = 0.0f;
				}

				changeImageColor(m_ImageLabelGameFever, r, g, b, 1.0f);

				// Dragging adds this frame's pointer travel. The particle effect starts when
				// dragging begins and stops when it ends.
				if (GARNETORTap.Instance.Moved) {
					m_Game.feverSwipeDistance
						+= Mathf.Abs(Vector2.Distance(GARNETORTap.Instance.NowPos, GARNETORTap.Instance.LastPos));

					if (!m_bPlayFeverEffect) {
						m_bPlayFeverEffect = true;
						FeverEffect.Play();
					}
				} else if (m_bPlayFeverEffect) {
					m_bPlayFeverEffect = false;
					FeverEffect.Stop();
				}

				// Each fifth of the screen width of drag pays one bonus; on a 1080-pixel-wide
				// screen that is every 216 pixels.
				if (m_Game.feverSwipeDistance >= UnityEngine.Screen.width / 5) {
					m_Game.feverSwipeDistance = 0.0f;
					_feverProc();
				}
			}
		} else {
			GARNETORJitterMotion.Instance.rotateX(m_Cast[m_nNowCast].camRotX);

			// About a 1 % chance per frame of playing the current cast's running sound.
			float r = UnityEngine.Random.value * 100.0f;
			if (r < 1.0f) {
				GARNETORSoundManager.Instance.PlaySE(Common.SE_RUN_ORE + m_nNowCast);
			}

			// The slot after the latest launch is the only one that may launch, so icons leave in
			// ring order. If that slot is still MOVING because all six are out, nothing launches
			// until it is hit and reset.
			int nextIconNo = m_Game.nowDispIconNo + 1;
			if (nextIconNo >= m_Game.icon.Length) {
				nextIconNo = 0;
			}

			for (int i = 0; i < m_Game.icon.Length; i++) {
				// An icon launches when its slot is READY and its delay has passed since the
				// previous launch. For example, a launch at 10.0 s followed by a delay of 0.7
				// fires on the first frame at or after 10.7 s. nStartTime then becomes the launch
				// time.
				if (i == nextIconNo
					&& m_Game.icon[nextIconNo].nState == TAP_ICON_STATE.READY
					&& Time.time - m_Game.nBeatStartTime >= m_Game.icon[nextIconNo].nStartTime) {
					m_Game.icon[nextIconNo].nState = TAP_ICON_STATE.MOVING;
					m_Game.nBeatStartTime = Time.time;
					m_Game.icon[nextIconNo].nStartTime = Time.time;

					m_Game.nowDispIconNo += 1;
					if (m_Game.nowDispIconNo >= m_Game.icon.Length) {
						m_Game.nowDispIconNo = 0;
					}
				}

				if (m_Game.icon[i].nState == TAP_ICON_STATE.MOVING) {
					// The fade-in time is measured from icon i's own launch, so only the newest
					// launched icon fades in and older moving icons are past the fade and stay opaque.
					float flashTime = Time.time - (float)m_Game.icon[i].nStartTime;
					if (flashTime < BUTTONS_FADE_TIME) {
						changeImageAlpha(m_Game.icon[i].TapIcon, flashTime * 5.0f);
					} else {
						// After the fade-in, only the icon to be hit next gets its full
						// directional tint; the others only have their alpha raised to 1.
						if (i == m_Game.nowIconNo) {
							if (m_Game.icon[i].type == TAP_ICON.UP) {
								changeImageColor(m_Game.icon[i].TapIcon, 0.5f, 0.5f, 1.0f, 1.0f);
							} else if (m_Game.icon[i].type == TAP_ICON.RIGHT) {
								changeImageColor(m_Game.icon[i].TapIcon, 1.0f, 0.5f, 0.5f, 1.0f);
							} else if (m_Game.icon[i].type == TAP_ICON.DOWN) {
								changeImageColor(m_Game.icon[i].TapIcon, 1.0f, 1.0f, 0.5f, 1.0f);
							} else if (m_Game.icon[i].type == TAP_ICON.LEFT) {
								changeImageColor(m_Game.icon[i].TapIcon, 0.5f, 1.0f, 0.5f, 1.0f);
							}
						} else {
							changeImageAlpha(m_Game.icon[i].TapIcon, 1.0f);
						}
					}
					
					Vector3 pos = m_Game.icon[i].TapIcon.obj.transform.localPosition;
					// Icon speed grows with mileage: at 500 mileage, icons move TAP_ICON_SPEED +
					// 100 units per second.
					float div = (float)m_Player.nMileage / 5.0f;
					float addPos = (Common.TAP_ICON_SPEED + div) * Time.deltaTime;
					
					// Each icon moves from its own edge through the centre: UP starts above and
					// moves down, RIGHT starts at the right and moves left, and so on.
					if (m_Game.icon[i].type == TAP_ICON.UP) {
						pos.y -= addPos;
					} else if (m_Game.icon[i].type == TAP_ICON.RIGHT) {
						pos.x -= addPos;
					} else if (m_Game.icon[i].type == TAP_ICON.DOWN) {
						pos.y += addPos;
					} else if (m_Game.icon[i].type == TAP_ICON.LEFT) {
						pos.x += addPos;
					}
					m_Game.icon[i].TapIcon.obj.transform.localPosition = pos;

					// The escape line mirrors the start offset on the far side: 320 plus half the
					// icon's width. The width is also used for vertical icons.
					float BASE_DIST_FOR_GAMEOVER = 320.0f + m_Game.icon[i].TapIcon.rectTransform.sizeDelta.x / 2.0f;
					
					bool gameover = false;
					if (m_Game.icon[i].type == TAP_ICON.RIGHT
						&& pos.x <= -BASE_DIST_FOR_GAMEOVER) {
						gameover = true;
					} else if (m_Game.icon[i].type == TAP_ICON.LEFT
						&& pos.x >= BASE_DIST_FOR_GAMEOVER) {
						gameover = true;
					} else if (m_Game.icon[i].type == TAP_ICON.UP
						&& pos.y <= -BASE_DIST_FOR_GAMEOVER) {
						gameover = true;
					} else if (m_Game.icon[i].type == TAP_ICON.DOWN
						&& pos.y >= BASE_DIST_FOR_GAMEOVER) {
						gameover = true;
					}

					// An unhit icon that reaches the far line ends the run: a screenshot is
					// requested and the one-frame CAPTURE state follows.
					if (gameover) {
						Application.CaptureScreenshot("image.png");
						changeState(STATE.CAPTURE);
					}
				}
			}

			// A full meter starts fever and _prepareGame drops the icons on screen; fever input
			// mode then accepts taps as well as flicks.
			if (m_Player.nFeverMater >= 1.0f) {
				m_Player.nFeverMater = 0.0f;
				m_Player.nFeverStartTime = Time.time;
				m_Player.nFeverCount += 1;
				
				_prepareGame();

				GARNETORSoundManager.Instance.StopBGM();
				GARNETORSoundManager.Instance.PlayBGM(Common.BGM_FEVER);

				CharcterFeverEffect.Play();
				FeverEffect.Play();
				m_bPlayFeverEffect = true;

				m_ImageLabelGameIntensiveLine.obj.SetActive(true);
				m_ImageLabelGameFever.obj.SetActive(true);
				m_ImageLabelGameTarget.obj.SetActive(false);
				
				GARNETORTap.Instance.TapMode = GARNETORTap.MODE.TAP_AND_FLICK;
			}
			// C grades can push the meter below zero, so it is clamped here.
			if (m_Player.nFeverMater < 0.0f) {
				m_Player.nFeverMater = 0.0f;
			}
			// The bar's width tracks the meter fill.
			m_PanelGameMeter.rectTransform.localScale = new Vector3(m_Player.nFeverMater, 1.0f, 1.0f);
		}

		if (GARNETORTap.Instance.Ended) {
			// During fever every ended touch pays one bonus and resets the drag total.
			if (m_Player.nFeverStartTime > 0.0f) {
				m_Game.feverSwipeDistance = 0.0f;
				_feverProc();
			} else {
				bool succeed = false;
				// Only the oldest unhit icon is judged. If it has not launched yet, the touch is
				// ignored; if the flick direction differs, the run ends.
				if (m_Game.icon[m_Game.nowIconNo].nState == TAP_ICON_STATE.MOVING) {
					if ((int)m_Game.icon[m_Game.nowIconNo].type == (int)GARNETORTap.Instance.TapType) {
						float distance = 0.0f;
						switch (m_Game.icon[m_Game.nowIconNo].type) {
						case TAP_ICON.UP:
						case TAP_ICON.DOWN:
							// Distance is measured along the icon's own travel axis from the
							// centre target.
							distance = Mathf.Abs(m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition.y);
							break;
						case TAP_ICON.RIGHT:
						case TAP_ICON.LEFT:
							distance = Mathf.Abs(m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition.x);
							break;
						}

						/*
						+--------+--------+--------+--------+--------+
						|   S    |   A    |   B    |    C   |        |
						+--------+--------+--------+--------+--------+
						+0 16 32 48 64 68 72 76 80 88 96+88 96+96 104+
						*/
						float marker = 16.0f;
						// Grades: under 16 is S, under 48 is A, under 96 is B, and anything
						// further is C. For example, an icon 40 units out grades A, adds 0.05 and
						// extends the combo. S and A extend the combo, B and C reset it, and every
						// grade clears the icon.
						GARNETORSoundManager.Instance.PlaySE(Common.SE_HIT);
						if (distance < marker) {
							m_Player.nFeverMater += m_nFeverMaterList[(int)RANK.S_RANK];

							showRankLabel(ref m_ImageLabelGameSRank, m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition);
							
							m_Player.nCombo += 1;
							_showCombo(m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition);
							GARNETORSoundManager.Instance.PlaySE(Common.SE_COMBO);

							succeed = true;
						} else if (distance < marker * 3.0f) {
							m_Player.nFeverMater += m_nFeverMaterList[(int)RANK.A_RANK];

							showRankLabel(ref m_ImageLabelGameARank, m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition);
							
							m_Player.nCombo += 1;
							_showCombo(m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition);
							GARNETORSoundManager.Instance.PlaySE(Common.SE_COMBO);

							succeed = true;
						} else if (distance < marker * 6.0f) {
							m_Player.nFeverMater += m_nFeverMaterList[(int)RANK.B_RANK];

							showRankLabel(ref m_ImageLabelGameBRank, m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition);
							
							m_Player.nCombo = 0;

							succeed = true;
						} else {
							// The C penalty scales by (10 − nFeverCount) / 10. After 2 fevers the
							// ratio is 0.8, giving −0.04. At exactly 10 fevers the ratio is 0 and
							// there is no penalty. Above 10 the negative ratio becomes 1, giving
							// 0.1 and −0.005.
							float ratio = 10.0f - m_Player.nFeverCount;
							if (ratio < 0.0f) {
								ratio = 1.0f;
							}
							ratio /= 10.0f;
							m_Player.nFeverMater += m_nFeverMaterList[(int)RANK.C_RANK] * ratio;
							if (m_Player.nFeverMater < 0.0f) {
								m_Player.nFeverMater = 0.0f;
							}

							showRankLabel(ref m_ImageLabelGameCRank, m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition);
							
							m_Player.nCombo = 0;

							succeed = true;
						}
						// Every graded hit counts toward tapCount, which shortens later launch
						// delays.
						m_Game.tapCount++;
					} else {
						// A flick in the wrong direction ends the run in the same way as an
						// escaped icon.
						Application.CaptureScreenshot("image.png");
						changeState(STATE.CAPTURE);
					}
				}

				// On any grade, the meter is tinted, the hit effect plays at the icon, the slot is
				// re-rolled as READY off screen, and the target moves to the next slot.
				if (succeed) {
					// The green channel is 1 minus the fill, so an empty meter shows yellow and a
					// full one shows red.
					changeImageColor(m_PanelGameMeter, 1.0f, 1.0f - m_Player.nFeverMater, 0.0f, 1.0f);
					
					m_Game.icon[m_Game.nowIconNo].hitEffect.SetActive(true);
					m_Game.icon[m_Game.nowIconNo].scriptHitEffect.rectTransform.localPosition 
						= m_Game.icon[m_Game.nowIconNo].TapIcon.rectTransform.localPosition;
					m_Game.icon[m_Game.nowIconNo].scriptHitEffect.Play(1.0f, 5.0f, false);

					// The re-rolled icon gets its new delay from the tapCount just incremented.
					_resetTapIcon(m_Game.nowIconNo);

					m_Game.nowIconNo += 1;
					if (m_Game.nowIconNo >= m_Game.icon.Length) {
						m_Game.nowIconNo = 0;
					}
				}
			}
			
			// Clearing input here keeps the same ended touch from being judged again on the next
			// frame.
			GARNETORTap.Instance.reset();
		}
		
		if (m_Player.nMaxCombo < m_Player.nCombo) {
			m_Player.nMaxCombo = m_Player.nCombo;
		}
		
		// Speed follows the combo directly, so a broken combo drops straight back to the default
		// speed.
		m_Player.nSpeed = Common.PLAYER_SPEED_DEFAULT + m_Player.nCombo * Common.PLAYER_SPEED_ADD;
		m_Player.nDispSpeed = (int)m_Player.nSpeed;
		if (m_Player.nDispSpeed != m_Player.nLastDispSpeed) {
			m_TextGameSpeed.text.text = m_Player.nDispSpeed + Common.TEXT_EXT_OF_SPEED;
			m_Player.nLastDispSpeed = m_Player.nDispSpeed;
		}

		// Animation rate: for example, nSpeed 10 gives (10 + 10) / 20 = 1.0, and fever doubles it.
		float speed = (10.0f + m_Player.nSpeed) / 20.0f;
		if (m_Player.nFeverStartTime > 0.0f) {
			speed *= 2.0f;
		}
		m_Cast[m_nNowCast].scriptStateMachine.setSpeed(speed);
		// Background scroll is the run base plus the player speed.
		m_RollingSpeed = Common.GROUND_ROLL_SPEED_RUN + m_Player.nSpeed;
		ORDRotateBG.Instance.setSpeed(m_RollingSpeed);

		// Mileage adds speed times frame time; fever bonuses are added on top in _feverProc.
		m_Player.nMileage += (m_Player.nSpeed * Time.deltaTime);
		m_TextGameScore.text.text = (int)m_Player.nMileage + Common.TEXT_EXT_OF_MILEAGE;

		float nowOverMileage = 100.0f;
		// The banner shows each time mileage passes 100 beyond the last banner. From 0, a mileage
		// of 100.4 shows 100. If a bonus jumps from 150 to 420 with the last banner at 100, 400 is
		// shown once.
		if (m_Player.nMileage - m_Player.nLastOverMileage > nowOverMileage) {
			int mile = (int)m_Player.nMileage / 100 * 100;
			// Japanese and Chinese put their word after the number; other languages put theirs
			// before it.
			if (GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Japanese) {
				m_TextGameOver.text.text = "" + mile + Common.TEXT_EXT_OF_MILEAGE + Common.TEXT_OVER_JP;
			} else if (GARNETORCommon.Instance.LOCALIZATION() == SystemLanguage.Chinese) {
				m_TextGameOver.text.text = "" + mile + Common.TEXT_EXT_OF_MILEAGE + Common.TEXT_OVER_CH;
			}else {
				m_TextGameOver.text.text = Common.TEXT_OVER_EN + mile + Common.TEXT_EXT_OF_MILEAGE;
			}

			GARNETORFadeAndScaleUIImage scriptScale = m_TextGameOver.obj.GetComponent<GARNETORFadeAndScaleUIImage>();
			scriptScale.start(0.8f, 1.0f, 0.0f, 1.0f, 1.05f, true);

			m_Player.nLastOverMileage = mile;
		}
	}

	private void _fixedUpdateGame() {
	}

	/// <summary>
	/// Restarts the label's fade-and-scale and places it 100 units above the graded icon.
	/// </summary>
	private void showRankLabel(ref StructFaderButton obj, Vector3 pos) {
		GARNETORFadeAndScaleUIImage scriptScale = obj.obj.GetComponent<GARNETORFadeAndScaleUIImage>();
		scriptScale.start(0.4f, 1.0f, 0.0f, 1.0f, 1.05f, true);

		Vector3 scorePos = obj.rectTransform.localPosition;
		scorePos.x = pos.x;
		scorePos.y = pos.y + 100.0f;
		obj.rectTransform.localPosition = scorePos;
	}

	/// <summary>
	/// Writes the current combo and pops both the combo number and the combo image.
	/// </summary>
	private void _showCombo(Vector3 pos) {
		m_TextGameCombo.text.text = "" + m_Player.nCombo + "";
		GARNETORFadeAndScaleUIImage scriptScale = m_TextGameCombo.obj.GetComponent<GARNETORFadeAndScaleUIImage>();
		scriptScale.start(0.8f, 1.0f, 0.5f, 2.0f, 1.0f, true);

		scriptScale = m_ImageLabelGameCombo.obj.GetComponent<GARNETORFadeAndScaleUIImage>();
		scriptScale.start(0.8f, 1.0f, 0.5f, 1.2f, 1.0f, true);
	}

	/// <summary>
	/// Pays FEVER_ADD_MILEAGE and floats a bonus label from the last touch point, using the five
	/// labels in turn.
	/// </summary>
	private void _feverProc() {
		m_Player.nMileage += Common.FEVER_ADD_MILEAGE;
		
		Vector3 pos = GARNETORTap.Instance.LastPos;
		pos.z = -(GARNETORCameraManager.Instance.getPos().z / 2.0f);

		// Turns screen pixels into a position relative to the screen centre, then scales it by
		// SCREEN_ASPECT_DIFFERENCE. For example, a touch at (540, 1200) on a 1080×1920 screen
		// gives (0, 240) before scaling.
		pos = GARNETORTap.Instance.LastPos;
		pos.x -= UnityEngine.Screen.width / 2;
		pos.y -= UnityEngine.Screen.height / 2;
		pos *= GARNETORCommon.Instance.SCREEN_ASPECT_DIFFERENCE();

		m_TextGameAddMileage[m_nAddMileageNo].rectTransform.localPosition = pos;
		GARNETORFadeAndScaleUIImage scriptScale = 
			m_TextGameAddMileage[m_nAddMileageNo].obj.GetComponent<GARNETORFadeAndScaleUIImage>();
		// The label drifts from the touch point to 85.3 units below it.
		pos.y -= 85.3f;
		scriptScale.start(0.8f, 1.0f, 0.5f, 2.0f, 1.0f, 
			m_TextGameAddMileage[m_nAddMileageNo].rectTransform.localPosition, 
			pos,
			true);

		float r = 1.0f;
		float g = 1.0f;
		float b = 0.0f;
		// Labels in even slots are green (0, 1, 0) and those in odd slots are yellow (1, 1, 0).
		if (m_nAddMileageNo % 2 == 0) {
			r = 0.0f;
		}
		changeTextColor(m_TextGameAddMileage[m_nAddMileageNo], r, g, b, 1.0f);

		m_nAddMileageNo += 1;
		if (m_nAddMileageNo >= m_TextGameAddMileage.Length) {
			m_nAddMileageNo = 0;
		}

		GARNETORSoundManager.Instance.PlaySE(Common.SE_FEVER);
	}

	/// <summary>
	/// Re-rolls slot i as READY: a random straight direction, a launch delay set by tapCount, the
	/// matching rotation, a start position beyond the edge on its own side, and a tint with alpha 0
	/// so it can fade in after launch.
	/// </summary>
	private void _resetTapIcon(int i) {
		m_Game.icon[i].nState = TAP_ICON_STATE.READY;
		// The integer Range excludes its maximum, so only types 0 to 3 are drawn.
		m_Game.icon[i].type = (TAP_ICON)UnityEngine.Random.Range(0, 4);
		m_Game.icon[i].id = i;
		
		// Delays shorten as hits add up: the first three hits give exactly 1 s, each later band of
		// three moves the range lower, and from 39 hits on it is 0.3 to 0.35 s. For example, a
		// tapCount of 10 gives 0.7 to 1.2 s.
		int nowTap = m_Game.tapCount;
		if (nowTap < 3) {
			m_Game.icon[i].nStartTime = 1.0;
		} else if (nowTap < 6) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.9f, 1.1f);
		} else if (nowTap < 9) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.8f, 1.2f);
		} else if (nowTap < 12) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.7f, 1.2f);
		} else if (nowTap < 15) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.6f, 1.1f);
		} else if (nowTap < 18) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.5f, 1.0f);
		} else if (nowTap < 21) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.5f, 0.9f);
		} else if (nowTap < 24) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.4f, 0.8f);
		} else if (nowTap < 27) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.4f, 0.7f);
		} else if (nowTap < 30) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.4f, 0.6f);
		} else if (nowTap < 33) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.4f, 0.5f);
		} else if (nowTap < 36) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.35f, 0.5f);
		} else if (nowTap < 39) {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.35f, 0.4f);
		} else {
			m_Game.icon[i].nStartTime = UnityEngine.Random.Range(0.3f, 0.35f);
		}

		Vector3 pos = Vector3.zero;
		
		// Straight types start 320 plus half the icon size from the centre on their own side. The
		// other branches only set an angle and leave the position at the centre.
		Vector3 angle = m_Game.icon[i].TapIcon.rectTransform.rotation.eulerAngles;
		if (m_Game.icon[i].type == TAP_ICON.UP) {
			angle.z = 0.0f;
			pos.y = 320.0f + m_Game.icon[i].TapIcon.rectTransform.sizeDelta.y / 2;
			pos.x = 0.0f;
			changeImageColor(m_Game.icon[i].TapIcon, 0.0f, 0.0f, 0.8f, 0.0f);
		} else if (m_Game.icon[i].type == TAP_ICON.UP_RIGHT) {
			angle.z = 315.0f;
		} else if (m_Game.icon[i].type == TAP_ICON.RIGHT) {
			angle.z = 270.0f;
			pos.x = 320.0f + m_Game.icon[i].TapIcon.rectTransform.sizeDelta.x / 2;
			pos.y = 0.0f;
			changeImageColor(m_Game.icon[i].TapIcon, 0.8f, 0.0f, 0.0f, 0.0f);
		} else if (m_Game.icon[i].type == TAP_ICON.DOWN_RIGHT) {
			angle.z = 225.0f;
		} else if (m_Game.icon[i].type == TAP_ICON.DOWN) {
			angle.z = 180.0f;
			pos.y = -(320.0f + m_Game.icon[i].TapIcon.rectTransform.sizeDelta.y / 2);
			pos.x = 0.0f;
			changeImageColor(m_Game.icon[i].TapIcon, 0.8f, 0.8f, 0.0f, 0.0f);
		} else if (m_Game.icon[i].type == TAP_ICON.DOWN_LEFT) {
			angle.z = 135.0f;
		} else if (m_Game.icon[i].type == TAP_ICON.LEFT) {
			angle.z = 90.0f;
			pos.x = -(320.0f + m_Game.icon[i].TapIcon.rectTransform.sizeDelta.x / 2);
			pos.y = 0.0f;
			changeImageColor(m_Game.icon[i].TapIcon, 0.0f, 0.8f, 0.0f, 0.0f);
		} else if (m_Game.icon[i].type == TAP_ICON.UP_LEFT) {
			angle.z = 45.0f;
		} else {
			angle.z = 0.0f;
		}
		m_Game.icon[i].TapIcon.rectTransform.rotation = Quaternion.Euler(angle);
		
		m_Game.icon[i].TapIcon.obj.SetActive(true);
		m_Game.icon[i].TapIcon.obj.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Hides the play HUD, records the finish time and keeps the scroll speed as the slow-down
	/// rate. It plays the cast's miss sound, stops the music, and stores results: an unlock above
	/// 2000 mileage, a best-score update, the leaderboard submission and the data for the result
	/// screen.
	/// </summary>
	private void _prepareGameFinish() {
		for (int i = 0; i < 4; i++) {
			m_ImageLabelGameCountDown[i].obj.SetActive(false);
		}
		
		m_TextGameOver.obj.SetActive(false);
		m_TextGameCombo.obj.SetActive(false);
		
		for (int i = 0; i < m_TextGameAddMileage.Length; i++) {
			m_TextGameAddMileage[i].obj.SetActive(false);
		}

		m_ImageLabelGameSRank.obj.SetActive(false);
		m_ImageLabelGameARank.obj.SetActive(false);
		m_ImageLabelGameBRank.obj.SetActive(false);
		m_ImageLabelGameCRank.obj.SetActive(false);
		
		m_ImageLabelGameCombo.obj.SetActive(false);
		m_ImageLabelGameFever.obj.SetActive(false);

		for (int i = 0; i < m_Game.icon.Length; i++) {
			m_Game.icon[i].TapIcon.obj.SetActive(false);
		}

		m_ImageLabelGameTapSkip.obj.SetActive(false);
		m_ImageLabelGameThankyou.obj.SetActive(false);

		// The thank-you image is made fully transparent so its fade-in in _updateGameFinish starts
		// from invisible.
		Color c = m_ImageLabelGameThankyou.image.color;
		m_ImageLabelGameThankyou.image.color = new Color(c.r, c.g, c.b, 0.0f);
		
		m_ButtonGamePause.obj.SetActive(false);
		m_TextGameScore.obj.SetActive(false);
		m_PanelGameMeter.obj.SetActive(false);
		m_ImageLabelGameMeter.obj.SetActive(false);
		m_ImageLabelGameSpeed.obj.SetActive(false);
		m_ImageLabelGameTarget.obj.SetActive(false);
		m_TextGameSpeed.obj.SetActive(false);

		m_nFinishStartTime = Time.time;
		m_bDispFinish = false;
		
		// Kept as the per-second slow-down rate for the background.
		m_LastRollingSpeed = m_RollingSpeed;

		changeCastState(ORDCastStateMachine.STATE.DEAD);

		GARNETORJitterMotion.Instance.finish();

		GARNETORSoundManager.Instance.PlaySE(Common.SE_MISS_ORE+m_nNowCast);
		GARNETORSoundManager.Instance.StopBGM();

		int class1 = Common.Instance.getClass1((int)m_Player.nMileage);
		int class2 = Common.Instance.getClass2(m_Player.nMaxCombo);

		// The unlock happens once, only when the truncated mileage is above 2000, so 2000.9 does
		// not count.
		if (!SaveDataManager.Instance.gotAImagawasan
			&& (int)m_Player.nMileage > 2000) {
			SaveDataManager.Instance.gotAImagawasan = true;
			GARNETORSoundManager.Instance.PlaySE(Common.SE_GET);
		}

		// A true result from updateScore means the cheer plays when the finish screen is left.
		if (SaveDataManager.Instance.updateScore((int)m_Player.nMileage, m_Player.nMaxCombo, class1, class2)) {
			m_bPlayCheer = true;
		}
		SaveDataManager.Instance.save();

		MNZADManager.Instance.setLeaderBoard((int)m_Player.nMileage);
		
		ORDResultController.Instance.setScore((int)m_Player.nMileage, Common.Instance.makeTitle(class1, class2));
	}
	
	/// <summary>
	/// Runs the background down to a stop. After GAMEOVER_FIXED_TIME it fades in the thank-you
	/// image and blinks the skip prompt. It moves to the result screen on a touch, or 4 s after the
	/// finish began.
	/// </summary>
	private void _updateGameFinish()
	{
		if (m_RollingSpeed > 0.0f) {
			// Subtracting the starting speed each second brings the scroll to rest in about one
			// second, however fast it was.
			m_RollingSpeed -= Time.deltaTime * m_LastRollingSpeed;
			if (m_RollingSpeed <= 0.0f) {
				m_RollingSpeed = 0.0f;
			}
			ORDRotateBG.Instance.setSpeed(m_RollingSpeed);
		}

		if (Time.time - m_nFinishStartTime > Common.GAMEOVER_FIXED_TIME) {
			if (!m_bDispFinish) {
				m_bDispFinish = true;
				
				GARNETORFadeAndScaleUIImage scriptFade = 
					m_ImageLabelGameThankyou.obj.GetComponent<GARNETORFadeAndScaleUIImage>();
				scriptFade.start(3.0f, 0.0f, 1.0f, 1.05f, 1.0f, false);

				m_ImageLabelGameTapSkip.obj.SetActive(true);

				m_nSkipDispTime = Time.time;
			}
			
			// Toggles the skip prompt every 0.5 s.
			if (Time.time - m_nSkipDispTime > 0.5f) {
				if (!m_ImageLabelGameTapSkip.obj.activeSelf) {
					m_ImageLabelGameTapSkip.obj.SetActive(true);	
				} else {
					m_ImageLabelGameTapSkip.obj.SetActive(false);
				}
				m_nSkipDispTime = Time.time;
			}
			
			// The 4 s limit is measured from the finish start, not from when the thank-you image
			// appears.
			if (GARNETORTap.Instance.Ended
				|| Time.time - m_nFinishStartTime > 4.0f) {
				hide();
				
				if (m_bPlayCheer) {
					m_bPlayCheer = false;
					GARNETORSoundManager.Instance.PlaySE(Common.SE_CHEER);
				}
				MainManager.Instance.changeState(MainManager.STATE.RESULT);
				
				// Clears the touch state after switching to the result screen.
				GARNETORTap.Instance.reset();
			}
		}
	}
	
	private void _fixedUpdateGameFinish() {
	}
}
