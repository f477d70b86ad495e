/*
 * Runs the result screen on top of GARNETORBaseController. Awake finds three image labels, two
 * texts and a title panel through the base helpers. init sets every one of these to alpha 0. show
 * plays the finished sound and starts the labels' animator fades. Update applies the base fade
 * progress to the texts and panel only, leaving the labels to their animators, and deactivates the
 * object once it is hidden and no fade is running. setScore fills in the two texts.
 */
using UnityEngine;

public class ORDResultController : GARNETORBaseController
{
	private StructFaderButton m_ImageLabelMileage;
	private StructFaderButton m_ImageLabelHeaderTitle;
	private StructFaderButton m_ImageLabelFooterTitle;
	private StructFaderButton m_TextScore;
	private StructFaderButton m_TextTitle;
	private StructFaderButton m_PanelTitle;

	void Awake ()
	{	 
			initImageLabel( this.gameObject, ref m_ImageLabelMileage, "ImageLabelResultORDMileage");
			initImageLabel( this.gameObject, ref m_ImageLabelHeaderTitle, "ImageLabelResultORDHeaderTitle");
			initImageLabel( this.gameObject, ref m_ImageLabelFooterTitle, "ImageLabelResultORDFooterTitle");

			initText( this.gameObject, ref m_TextScore, "TextResultORDScore");
			initText( this.gameObject, ref m_TextTitle, "TextResultORDTitle");

			initPanel( this.gameObject, ref m_PanelTitle, "PanelResultORDTitle");
	
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		// A negative result means no fade is running, and the step below is skipped.
		float buttonsAlpha = this._changeButtonsAlphaAndScale();

		//-----button fading-----
		if (buttonsAlpha >= 0f) {

			changeTextAlpha(m_TextScore, buttonsAlpha);
			changeTextAlpha(m_TextTitle, buttonsAlpha);
			// The title panel fades together with the two texts.
			changeImageAlpha(m_PanelTitle, buttonsAlpha);
		}

		//-----終わり-----
		if (!m_bShowing) {
			// Deactivation waits for both fade flags to clear, so the fade-out can finish.
			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				this.gameObject.SetActive(false);
			}
			return;
		}
		
		

	}
	
	public void init()
	{
		// Everything starts fully transparent, so nothing is visible until show begins the fades.
		float alpha = 0f;

		//-----いっこずつコントロール-----
		changeImageAlpha(m_ImageLabelMileage, alpha);
		changeImageAlpha(m_ImageLabelHeaderTitle, alpha);
		changeImageAlpha(m_ImageLabelFooterTitle, alpha);

		changeTextAlpha(m_TextScore, alpha);
		changeTextAlpha(m_TextTitle, alpha);
		
		changeImageAlpha(m_PanelTitle, alpha);

		base.init();
	}
	
	public void show()
	{
		base.show();

		// Each fader is reset before its animator trigger fires, so the animation starts from the
		// reset state; hide uses the StartFadeInImage trigger the same way.
		m_ImageLabelMileage.scriptFader.reset();
		m_ImageLabelMileage.animator.SetTrigger( "StartFadeOutImage");
		m_ImageLabelHeaderTitle.scriptFader.reset();
		m_ImageLabelHeaderTitle.animator.SetTrigger( "StartFadeOutImage");
		m_ImageLabelFooterTitle.scriptFader.reset();
		m_ImageLabelFooterTitle.animator.SetTrigger( "StartFadeOutImage");
		
		GARNETORSoundManager.Instance.PlaySE( (int)KIND_OF_SE.FINISHED);
		
	}
	
	public void hide()
	{
		base.hide();

		m_ImageLabelMileage.scriptFader.reset();
		m_ImageLabelMileage.animator.SetTrigger( "StartFadeInImage");
		m_ImageLabelHeaderTitle.scriptFader.reset();
		m_ImageLabelHeaderTitle.animator.SetTrigger( "StartFadeInImage");
		m_ImageLabelFooterTitle.scriptFader.reset();
		m_ImageLabelFooterTitle.animator.SetTrigger( "StartFadeInImage");
		
	}

	
	 /// <summary>
	 /// The score gets a metre suffix, for example 1234 becomes "1234m", and the title string is
	 /// copied unchanged.
	 /// </summary>
	 public void setScore(int score, string title)
	{
		//-----記録-----
		m_TextScore.text.text = string.Format( "{0}m", score);

		//-----称号-----
		m_TextTitle.text.text = title;
	}

	protected static ORDResultController instance;

	/// <summary>
	/// A lazy FindObjectOfType lookup. It logs an error and returns null when no instance exists,
	/// and it retries on each access.
	/// </summary>
	public static ORDResultController Instance {
		get {
			if (instance == null) {
				instance = (ORDResultController)FindObjectOfType (typeof(ORDResultController));
				if (instance == null) {
					Debug.LogError ("ORDResultController Instance Error");
				}
			}

			return instance;
		}
	}

}
