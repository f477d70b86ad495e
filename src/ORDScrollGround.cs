/*
 * Scrolls two ground objects leftward every frame at half the factor set through setSpeed. Each
 * object wraps to the right by twice the first object's x scale once it passes that distance to
 * the left.
 */
using UnityEngine;

public class ORDScrollGround : MonoBehaviour
{
    protected static ORDScrollGround instance;

    public GameObject[] m_Ground;

    private float m_nScrollSpeed;

    private float m_nMaxPos = 100.0f;

    private float m_nSpeed = 1.0f;

    public static ORDScrollGround Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (ORDScrollGround)FindObjectOfType(typeof(ORDScrollGround));
                if (instance == null)
                {
                    Debug.LogError("ORDScrollBG Instance Error");
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The wrap distance is read once at start from the first ground object's x scale, so later
        // changes to that scale are not picked up.
        m_nMaxPos = m_Ground[0].transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Only m_Ground[0] and m_Ground[1] are moved, so the array needs at least two entries.
        for (int i = 0; i < 2; i++)
        {
            _updateScroll(ref m_Ground[i], m_nSpeed * 0.5f);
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

        // With scale 20, an x of -20.3 becomes 19.7.
        if (pos.x < -m_nMaxPos)
        {
            pos.x += m_nMaxPos * 2;
        }

        obj.transform.position = pos;
    }
}
