/*
 * Scrolls three city background layers leftward every frame at different rates. Each layer is made
 * of two objects that wrap around to the right, which keeps the parallax scrolling without end.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    /// <summary>
    /// The constructor accepts a type and ignores it.
    /// </summary>
    public MonoPInvokeCallbackAttribute( System.Type type )
    {
    }
}




public class ORDScrollBG : MonoBehaviour
{
    public enum CITY_LAYERS
    {
        DEEP = 0,
        MIDDLE,
        SHARROW,
    }

    protected static ORDScrollBG instance;

    public GameObject m_BGMountain;

    public GameObject[] m_BGCityDeep;
    public GameObject[] m_BGCityMiddle;
    public GameObject[] m_BGCitySharrow;

    /// <summary>
    /// Per-frame rates for m_BGCityDeep, m_BGCityMiddle and m_BGCitySharrow, indexed by the
    /// literals 0 to 2 in Update and multiplied by the factor set through setSpeed.
    /// </summary>
    private float[] m_nScrollSpeedList = { 0.1f, 0.2f, 0.3f };


    private float m_nScrollSpeed;

    private float m_nMaxPos = 100.0f;

    private float m_nSpeed = 1.0f;

    public static ORDScrollBG Instance
    {
        get
        {
            if ( instance == null )
            {
                instance = (ORDScrollBG)FindObjectOfType( typeof( ORDScrollBG ) );
                if ( instance == null )
                {
                    Debug.LogError( "ORDScrollBG Instance Error" );
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Wrap limit: any object that moves below x -512 jumps 1024 to the right.
        m_nMaxPos = 512.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first two objects of each layer array are moved, so each array needs at least
        // two. The movement is a fixed step per frame and is not scaled by frame time.
        for (int i = 0; i < 2; i++)
        {
            _updateScroll(ref m_BGCityDeep[i], m_nSpeed * m_nScrollSpeedList[0]);
            _updateScroll(ref m_BGCityMiddle[i], m_nSpeed * m_nScrollSpeedList[1]);
            _updateScroll(ref m_BGCitySharrow[i], m_nSpeed * m_nScrollSpeedList[2]);
        }

    }

    public void setSpeed(float speed)
    {
        m_nSpeed = speed;
    }

    private void _updateScroll(ref GameObject obj, float speed)
    {
        Vector3 pos = obj.transform.position;
        pos.x -= speed;

        // With limit 512, an x of -512.2 becomes 511.8.
        if (pos.x < -m_nMaxPos)
        {
            pos.x += m_nMaxPos * 2;
        }

        obj.transform.position = pos;

    }
}
