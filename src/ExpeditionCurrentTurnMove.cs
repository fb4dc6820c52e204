/*
 * Makes an object bob on a 0.6-second cycle: for 0.3 s each frame adds the step vector to its
 * local position, for the next 0.3 s each frame subtracts it, then it snaps to the position given
 * through InitPosition and restarts the timer.
 */
using UnityEngine;

public class ExpeditionCurrentTurnMove : MonoBehaviour
{

    Transform m_Transform;
    Vector3 m_Vec3InitPosition;
    float m_fUpdateTime = 0.0f;
    public Vector3 m_Vec3MoveSpeed;
    public Vector3 m_VecOffset;

    void Awake()
    {
        m_VecOffset = new Vector3(0,-40,0);
        transform.localPosition = new Vector3(0,50,0);
        m_Transform = transform;
        m_fUpdateTime = 0;
        m_Vec3MoveSpeed = new Vector3(0, 0.5f, 0);
    }


    void Update()
    {
        m_fUpdateTime += Time.deltaTime;
        if (m_fUpdateTime < 0.3f)
        {           
            m_Transform.localPosition = transform.localPosition + m_Vec3MoveSpeed;
        }
        else if (m_fUpdateTime < 0.6f)
        {
            m_Transform.localPosition = transform.localPosition - m_Vec3MoveSpeed;
        }
        else
        {
            // The snap back keeps the object from drifting, since the rising and falling phases
            // may span different numbers of frames.
            m_fUpdateTime = 0.0f;
            m_Transform.localPosition = m_Vec3InitPosition;
        }
    }
    public Vector3 InitPosition
    {
        set
        {
            m_Vec3InitPosition = value;
        }
    }
}
