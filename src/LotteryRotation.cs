/*
 * Animates an object from a box position to its own resting position. After an optional delay it
 * spins and grows from zero scale over m_fMaxRotationTime, then snaps to its end position at full
 * scale with no rotation.
 */
using UnityEngine;

public class LotteryRotation : MonoBehaviour 
{
	private Transform m_Transform;

	public float m_fMaxRotationTime;


	private float m_fRotationTime; 
	private Vector3 m_Vec3BoxPosition;
	private Vector3 m_Vec3EndPosition;

	private float m_fDelayTime;
	
	void Awake()
	{
		// Overrides any inspector value, so the grow always lasts half a second.
		m_fMaxRotationTime = 0.5f;
		m_fRotationTime = m_fMaxRotationTime;
		m_Transform = transform;
		m_Vec3EndPosition = m_Transform.localPosition;

	}

	public void SetBoxPosition(Vector3 pos)
	{
		m_Vec3BoxPosition = pos;
		m_Vec3EndPosition = m_Transform.localPosition;
	}

	public void Init(Vector3 pos,float delayTime)
	{
		m_Vec3BoxPosition = pos;
		m_Vec3EndPosition = m_Transform.localPosition;
		m_fDelayTime = delayTime;

		m_Transform.localScale = Vector3.zero;
	}

	void Update()
	{
		if(m_fDelayTime > 0)
		{
			m_fDelayTime -= Time.deltaTime;
		}
		else if(m_fRotationTime > 0)
		{
			// Turns 30 degrees per frame, so the spin speed depends on the frame rate.
			m_Transform.Rotate(Vector3.forward * 30f);

			m_fRotationTime -= Time.deltaTime;

			// Progress from 0 to 1; e.g. 0.25 s left of 0.5 gives 0.5, which means half scale,
			// halfway along the path.
			float dir = (m_fMaxRotationTime - m_fRotationTime) / m_fMaxRotationTime;

			m_Transform.localScale = new Vector3(dir,dir,dir);

			m_Transform.localPosition = m_Vec3BoxPosition + (m_Vec3EndPosition - m_Vec3BoxPosition) * dir;

			if(m_fRotationTime < 0)
			{
				Quaternion qua = new Quaternion();
				qua.eulerAngles = new Vector3(0,0,0);

				m_Transform.localPosition = m_Vec3EndPosition;
				m_Transform.localScale = Vector3.one;

				// Slerp clamps t to 1, so this sets the identity rotation.
				m_Transform.rotation = Quaternion.Slerp(m_Transform.rotation,qua,1000f);

			}
		}
	}
}
