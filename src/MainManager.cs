/*
 * Runs the screen flow between title, menu, game and result. Awake initialises the other
 * controllers, then starts at TITLE if a title controller exists and goes straight to MENU
 * otherwise. Update waits for the title to finish, destroys it and moves to MENU. changeState
 * hides and shows the controllers that belong to each target state.
 */
using UnityEngine;

public class MainManager : MonoBehaviour {
	
	public enum STATE
	{
		TITLE,
		MENU,
		GAME,
		RESULT,
	};
	private STATE m_State;
	private STATE m_LastState;
	private STATE m_NextState;
	
	public STATE nowState
	{
		get{return m_State;}
	}
	public STATE lastState
	{
		get{return m_LastState;}
	}
	public STATE nextState
	{
		get{return m_NextState;}
	}
	
	protected static MainManager instance;
    public static MainManager Instance{
        get{
            if( instance == null ){
                instance = (MainManager)FindObjectOfType(typeof(MainManager));
                if(instance == null){
                    Debug.LogError("MainManager Instance Error");
                }
            }
            return instance;
        }
    }
	
	void Awake()
	{
		PauseController.Instance.init();
		HelpController.Instance.init();
		ResultController.Instance.init();
		WebViewController.Instance.init();
		ORDResultController.Instance.init();
		ORDGameController.Instance.init();
		// TITLE is set on the field directly rather than through changeState, so lastState keeps
		// its default value.
		if( TitleController.Instance!=null ){
			m_State = STATE.TITLE;
		}else{
			changeState(STATE.MENU);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		switch( m_State ){
		case STATE.TITLE:
			if( TitleController.Instance.Finished ){
				TitleController.Instance.destroy();
				Destroy(TitleController.Instance.gameObject);
				changeState(STATE.MENU);
			}
			break;
		case STATE.MENU:
			break;
		case STATE.GAME:
			break;
		case STATE.RESULT:
			break;
		}
	}
	
	public void changeState(STATE state)
	{
		// Until the final assignment, nowState still reports the old state and nextState reports
		// the target, so the hide and show calls made in between can read both.
		m_NextState = state;
		m_LastState = m_State;
		switch( m_NextState ){
		case STATE.TITLE:
			break;
		case STATE.MENU:
			if( ResultController.Instance.Showing ){
				ResultController.Instance.hide();
			}
			if( ORDResultController.Instance.Showing ){
				ORDResultController.Instance.hide();
			}
			ORDGameController.Instance.changeState(ORDGameController.STATE.IDLE);
			if( ORDGameController.Instance.Showing ){
				ORDGameController.Instance.hide();
			}
			MenuController.Instance.show();
			ORDMenuController.Instance.show();

			break;
		case STATE.GAME:
			if( ResultController.Instance.Showing ){
				ResultController.Instance.hide();
			}
			if( ORDResultController.Instance.Showing ){
				ORDResultController.Instance.hide();
			}
			if( MenuController.Instance.Showing ){
				MenuController.Instance.hide();
			}
			if( ORDMenuController.Instance.Showing ){
				ORDMenuController.Instance.hide();
			}
			ORDGameController.Instance.show();

			break;
		case STATE.RESULT:
			// Result views are shown without hiding anything for this state.
			ResultController.Instance.show();
			ORDResultController.Instance.show();
			break;
		}
		m_State = m_NextState;
	}
}
