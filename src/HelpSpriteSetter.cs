/*
 * Cuts the shared help texture into four sprites and assigns them to the images ImageHelpP1 to
 * ImageHelpP4 when the object wakes, in edit mode as well.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class HelpSpriteSetter : MonoBehaviour
{
    private GameObject m_ImageHelpP1;
    private GameObject m_ImageHelpP2;
    private GameObject m_ImageHelpP3;
    private GameObject m_ImageHelpP4;

    // Use this for initialization
    void Awake()
    {
        m_ImageHelpP1 = gameObject.transform.FindChild("ImageHelpP1").gameObject;
        m_ImageHelpP2 = gameObject.transform.FindChild("ImageHelpP2").gameObject;
        m_ImageHelpP3 = gameObject.transform.FindChild("ImageHelpP3").gameObject;
        m_ImageHelpP4 = gameObject.transform.FindChild("ImageHelpP4").gameObject;

        Vector2 vecTexSize = new Vector2(Common.TEXTURE_HELP_SIZE, Common.TEXTURE_HELP_SIZE);

        // The four rects form a 2x2 grid of 472 by 512 tiles at x 0 or 472 and y 0 or 511, mapped
        // through makeSpriteRect against a square texture of side TEXTURE_HELP_SIZE. The zero
        // pivot puts each sprite's origin at its bottom-left corner.
        m_ImageHelpP1.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.helpTex, GARNETORCommon.makeSpriteRect(vecTexSize, new Rect(0, 0, 472, 512)), Vector2.zero);
        m_ImageHelpP2.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.helpTex, GARNETORCommon.makeSpriteRect(vecTexSize, new Rect(472, 0, 472, 512)), Vector2.zero);
        m_ImageHelpP3.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.helpTex, GARNETORCommon.makeSpriteRect(vecTexSize, new Rect(0, 511, 472, 512)), Vector2.zero);
        m_ImageHelpP4.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.helpTex, GARNETORCommon.makeSpriteRect(vecTexSize, new Rect(472, 511, 472, 512)), Vector2.zero);
    }
}
