/*
 * Runs a four-page swipeable help overlay. The pages sit side by side, and one shared horizontal
 * offset slides them under the player's finger or mouse. show fades the panel and pages in, resets
 * the offset to page 0 and turns off the jitter motion. Update then drags the pages while a touch
 * or mouse button is held and, on release, tweens them to the held page or to the next one in the
 * swipe direction. Swiping past the last page, pressing the close button or pressing the
 * background panel calls hide, which fades everything out and turns the jitter motion back on;
 * once the panel fader finishes, Update deactivates the object.
 */
using UnityEngine;

public class HelpController : GARNETORBaseController
{
    /// <summary>
    /// Current page index, 0 to 3 while the help is shown and -1 while it is hidden or reset;
    /// reaching 4 means the pages were swiped past the last one, which closes the overlay.
    /// </summary>
    private int m_nPageOfHelp = -1;

    public GameObject Tweener;

    private StructFaderButton m_ButtonHelpClose;
    private StructFaderButton m_ImageHelpP1;
    private StructFaderButton m_ImageHelpP2;
    private StructFaderButton m_ImageHelpP3;
    private StructFaderButton m_ImageHelpP4;

    private StructFaderButton m_PanelFade;

    protected static HelpController instance;

    private GameObject m_objTween = null;

    /// <summary>
    /// Eases m_nHelpPosX toward a snapped page position after a swipe is released.
    /// </summary>
    private GARNETORTween m_iTweenHelp;
    /// <summary>
    /// Horizontal offset of the first page: 0 shows page 0, and minus k times the page width shows
    /// page k. Dragging right is capped at half a page width.
    /// </summary>
    private float m_nHelpPosX;
    /// <summary>
    /// Tap positions are relative to the screen center and scaled by SCREEN_SCALE. The press
    /// position, page and offset are captured when a press begins, so a drag moves the pages by the
    /// finger's travel since then.
    /// </summary>
    private float m_HelpTapedPos;
    private int m_HelpTapedPageNo;
    private float m_HelpNowTapPos;
    private float m_HelpTapedHelpPosX;

    private Vector3 m_HelpOriginalPos;

    public static HelpController Instance
    {
        get
        {
            if (instance == null)
            {
                // Looks up the scene's HelpController on first use; if none exists it logs an
                // error and returns null.
                instance = (HelpController)FindObjectOfType(typeof(HelpController));
                if (instance == null)
                {
                    Debug.LogError("HelpController Instance Error");
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Awake()
    {

        m_ButtonHelpClose.obj = gameObject.transform.FindChild("ButtonHelpClose").gameObject;
        m_ButtonHelpClose.scriptButton = m_ButtonHelpClose.obj.GetComponent<GARNETORButton>();

        initImageLabel(gameObject, ref m_ImageHelpP1, "ImageHelpP1");
        initImageLabel(gameObject, ref m_ImageHelpP2, "ImageHelpP2");
        initImageLabel(gameObject, ref m_ImageHelpP3, "ImageHelpP3");
        initImageLabel(gameObject, ref m_ImageHelpP4, "ImageHelpP4");

        m_PanelFade.obj = gameObject.transform.FindChild("PanelHelpBG").gameObject;
        m_PanelFade.animator = m_PanelFade.obj.GetComponent<Animator>();
        m_PanelFade.scriptFader = m_PanelFade.obj.GetComponent<GARNETORScreenFader>();
        m_PanelFade.scriptButton = m_PanelFade.obj.GetComponent<GARNETORButton>();

        if(m_objTween == null)
        {
            // The tween object is created once from the Tweener prefab at the origin, and its
            // component drives all page snapping.
            m_objTween = Instantiate(Tweener, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            m_iTweenHelp = m_objTween.GetComponent<GARNETORTween>();
        }


        // Each frame the pages keep this z, take y 0 and get their x from the offset.
        m_HelpOriginalPos = m_ImageHelpP1.obj.transform.position;
        m_HelpOriginalPos.y = 0.0f;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While hidden, keep running only until the fade-out finishes, then deactivate the object.
        if(!m_bShowing)
        {
            if(m_PanelFade.scriptFader.isFinished() == true)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        _checkTapButtons();

        bool bTaped = false;
        bool bTapBegan = false;
        bool bTapEnded = false;

        Vector3 vecTap = Vector3.zero;

        // Touch takes priority over the mouse, and only the first touch is read. A held touch that
        // neither begins nor ends still counts as a tap and drives the drag. For the mouse,
        // release is checked before press.
        if( Input.touchCount > 0)
        {
            bTaped = true;
            vecTap = Input.GetTouch(0).position;

            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                bTapEnded = true;
            }

            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                bTapBegan = true;
            }
        }
        else if( Input.GetMouseButtonUp(0) )
        {
            bTapEnded = true;
            bTaped = true;

            vecTap = Input.mousePosition;
        }
        else if( Input.GetMouseButtonDown(0) )
        {
            bTapBegan = true;
            bTaped = true;

            vecTap = Input.mousePosition;
        }
        else if( Input.GetMouseButton(0) )
        {
            bTaped = true;

            vecTap = Input.mousePosition;
        }

        // Width of one page in world units, derived from the screen width and the shared scale
        // factors; page k sits this width times k from the first.
        float fHelpWidth = Screen.width * 1.3328125f * GARNETORCommon.Instance.SCREEN_ASPECT_DIFFERENCE() * GARNETORCommon.Instance.SCREEN_SCALE() * GARNETORCommon.Instance.FOV_SCALE();


        float fJitter = 0.3f;

        // The page index comes from the offset before this frame's input is applied. With width
        // 1000, offsets 0 and -400 give 0, and -600 and -1000 give 1: for -600, (-1100/1000)
        // truncates to -1, whose absolute value is 1. A page therefore counts once it is more than
        // halfway in view.
        m_nPageOfHelp = Mathf.Abs((int)((m_nHelpPosX - fHelpWidth / 2) / fHelpWidth));

        if (bTaped == true)
        {
            
            m_HelpNowTapPos = (vecTap.x - (Screen.width / 2)) * GARNETORCommon.Instance.SCREEN_SCALE();

            if (bTapBegan)
            {
                m_HelpTapedPos = m_HelpNowTapPos;
                m_HelpTapedHelpPosX = m_nHelpPosX;
                m_HelpTapedPageNo = m_nPageOfHelp;
                
            }

            // A release counts as a swipe only if the finger moved more than 1/32 of a page width
            // from the press point, for example 31.25 for width 1000. Shorter moves snap back to
            // the page held at press.
            float fBrockLimit = fHelpWidth / 32.0f;

            if (bTapEnded == true)
            {

                float fHelpPosGoingTo = -(m_HelpTapedPageNo * fHelpWidth);

                if (m_HelpNowTapPos < m_HelpTapedPos)
                {
                    float fEndTap = m_HelpTapedPos - m_HelpNowTapPos;
                    if (fEndTap > fBrockLimit )
                    {
                        // A left swipe goes one page forward. From page 3 this targets page 4,
                        // which Update then detects as the tween passes it, and closes the help.
                        fHelpPosGoingTo = -((m_HelpTapedPageNo + 1) * fHelpWidth);
                    }
                }
                else
                {
                    float fEndTap = m_HelpNowTapPos - m_HelpTapedPos;
                    if (fEndTap > fBrockLimit)
                    {
                        fHelpPosGoingTo = -((m_HelpTapedPageNo-1) * fHelpWidth);
                    }
                    // Page 0 has no previous page, so a right swipe there always snaps back to 0.
                    if(m_HelpTapedPageNo == 0)
                    {
                        fHelpPosGoingTo = 0;
                    }

                }

                m_iTweenHelp.start(m_nHelpPosX, fHelpPosGoingTo, fJitter, GARNETORTween.EASING_TYPE.OUT_QUINT);
            }
            else
            {
                // While the press is held, the offset is the offset at press time plus the
                // finger's travel since then.
                m_nHelpPosX = m_HelpNowTapPos - m_HelpTapedPos + m_HelpTapedHelpPosX;

                if (m_nHelpPosX > (fHelpWidth / 2.0f))
                {
                    m_nHelpPosX = (fHelpWidth / 2.0f);
                }
            }

        }
        else if (m_iTweenHelp.isStarted() == true)
        {
            // With no input, the offset follows the running tween. Once the tween reports
            // finished, the offset takes its final value and the tween is reset so it stops
            // driving the offset.
            m_nHelpPosX = m_iTweenHelp.getResult();
        }
        else if(m_iTweenHelp.isFinished() == true)
        {
            m_nHelpPosX = m_iTweenHelp.getResult();
            m_iTweenHelp.init();
        }



        // Lay the four pages out one width apart, starting from the offset and measured from this
        // object's x.
        float fImagePos = m_nHelpPosX + gameObject.transform.position.x;

        m_ImageHelpP1.obj.transform.position = new Vector3(fImagePos, m_HelpOriginalPos.y, m_HelpOriginalPos.z);
        fImagePos += fHelpWidth;
        m_ImageHelpP2.obj.transform.position = new Vector3(fImagePos, m_HelpOriginalPos.y, m_HelpOriginalPos.z);
        fImagePos += fHelpWidth;
        m_ImageHelpP3.obj.transform.position = new Vector3(fImagePos, m_HelpOriginalPos.y, m_HelpOriginalPos.z);
        fImagePos += fHelpWidth;
        m_ImageHelpP4.obj.transform.position = new Vector3(fImagePos, m_HelpOriginalPos.y, m_HelpOriginalPos.z);
        fImagePos += fHelpWidth;


        // After the world placement, each page's local y is zeroed again through its
        // RectTransform.
        Vector3 posChange = m_ImageHelpP1.rectTransform.localPosition;
        posChange.y = 0.0f;
        m_ImageHelpP1.rectTransform.localPosition = posChange;


        posChange = m_ImageHelpP2.rectTransform.localPosition;
        posChange.y = 0.0f;
        m_ImageHelpP2.rectTransform.localPosition = posChange;

        posChange = m_ImageHelpP3.rectTransform.localPosition;
        posChange.y = 0.0f;
        m_ImageHelpP3.rectTransform.localPosition = posChange;

        posChange = m_ImageHelpP4.rectTransform.localPosition;
        posChange.y = 0.0f;
        m_ImageHelpP4.rectTransform.localPosition = posChange;


        // The offset has passed the last page, so close the overlay.
        if (m_nPageOfHelp == 4)
        {
            hide();
        }

    }

    public void init()
    {
        // Returns to the hidden page state and stops any tween before the base reset.
        m_nPageOfHelp = -1;
        m_iTweenHelp.init();
        base.init();
    }

    public void show()
    {
        base.show();


        m_PanelFade.scriptFader.reset();
        m_PanelFade.animator.SetTrigger("StartFadeOutHalfBlack");


        m_ImageHelpP1.scriptFader.reset();

        m_ImageHelpP1.animator.SetTrigger("StartFadeOutImage");

        m_ImageHelpP2.scriptFader.reset();

        m_ImageHelpP2.animator.SetTrigger("StartFadeOutImage");

        m_ImageHelpP3.scriptFader.reset();

        m_ImageHelpP3.animator.SetTrigger("StartFadeOutImage");

        m_ImageHelpP4.scriptFader.reset();

        m_ImageHelpP4.animator.SetTrigger("StartFadeOutImage");

        // Clearing stale presses keeps the overlay from closing on its first frame through
        // _checkTapButtons.
        m_ButtonHelpClose.scriptButton.pushed = false;
        m_PanelFade.scriptButton.pushed = false;
        m_iTweenHelp.init();

        m_nPageOfHelp = 0;
        m_nHelpPosX = 0;

        // Jitter motion stays off while the help is open; hide turns it back on.
        GARNETORJitterMotion.Instance.enable = false;
    }

    public void hide()
    {
        // Setting the page to -1 and resetting the tween stop any snapping in progress. After
        // base.hide, Update waits for the panel fader to finish and then deactivates the object.
        m_nPageOfHelp = -1;
        m_iTweenHelp.init();

        m_PanelFade.scriptFader.reset();
        m_PanelFade.animator.SetTrigger("StartFadeInHalfBlack");

        m_ImageHelpP1.scriptFader.reset();
        m_ImageHelpP1.animator.SetTrigger("StartFadeInImage");

        m_ImageHelpP2.scriptFader.reset();
        m_ImageHelpP2.animator.SetTrigger("StartFadeInImage");

        m_ImageHelpP3.scriptFader.reset();
        m_ImageHelpP3.animator.SetTrigger("StartFadeInImage");

        m_ImageHelpP4.scriptFader.reset();
        m_ImageHelpP4.animator.SetTrigger("StartFadeInImage");

        base.hide();

        GARNETORJitterMotion.Instance.enable = true;
    }

    public bool isFinished()
    {
        // Reports the finished flag kept by the base controller.
        return m_bFinished;
    }

    public void destroy()
    {
    }

    /// <summary>
    /// A press on either the close button or the background panel closes the help with the button
    /// sound. Each pushed flag is cleared first so that one press is handled only once.
    /// </summary>
    private void _checkTapButtons()
    {
        if(m_bShowing == false)
        {
            return;
        }

        if (m_ButtonHelpClose.scriptButton.pushed == true)
        {
            m_ButtonHelpClose.scriptButton.pushed = false;
            GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
            hide();
        }
        if (m_PanelFade.scriptButton.pushed == true)
        {
            m_PanelFade.scriptButton.pushed = false;
            GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
            hide();
        }

    }
}
