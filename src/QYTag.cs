/*
 * Holds a QYTagType value on a GameObject, exposed through the Type property.
 */
using UnityEngine;

public class QYTag : MonoBehaviour
{
    public QYTagType m_Type;
    public QYTagType Type
    {
        get
        {
            return m_Type;
        }
        set
        {
            m_Type = value;
        }
    }
}
