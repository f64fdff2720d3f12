using UnityEngine;

public class EffObject : MonoBehaviour
{
    float         m_StartTime;

    public float  m_Life = 1.0f;

    // Use this for initialization
    void Start ()
    {
        m_StartTime = Time.time;
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        // Checked per fixed step, so removal can lag m_Life by one step.
        if (Time.time - m_StartTime > m_Life)
            Destroy(gameObject);
    }
}
