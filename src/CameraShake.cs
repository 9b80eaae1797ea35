using UnityEngine;
/// <summary>
/// Decaying shake timer: the offset follows cos((1-per)² π), where per is the fraction of time
/// left.
/// </summary>
public class CameraShake : MonoBehaviour {
	// The offset applied on the last frame.
	Vector3 lastOffset;
	Vector3 m_vShakeDir = new Vector3(0, 0, 0);
	float m_fShakeTotalTime;
	float m_fShakeTime;

	// Use this for initialization
	void Start () {
		m_fShakeTime = 0.0f;
	}
	
	public void ShakeMe(float fTime, Vector3 vDir)
	{
		m_fShakeTotalTime = fTime;
		m_fShakeTime = fTime;
		m_vShakeDir = vDir;
	}

	// Update is called once per frame
	public void Update () {
		Vector3 vExtraMov = new Vector3(0,0,0);
		// The second test skips shaking if ShakeMe was given a time smaller than the time
		// remaining.
		if ( m_fShakeTime > 0.0f && m_fShakeTotalTime >= m_fShakeTime ){
			m_fShakeTime -= Time.deltaTime;
			float per = m_fShakeTime / m_fShakeTotalTime;
			if( per > 0.0f )
			{
				// With per 0.5 the offset is dir times cos(0.25π), about 0.707 of dir; at the end
				// it is dir times -1.
				float rate = Mathf.Cos((1.0f-per) * (1.0f-per) * Mathf.PI );
				vExtraMov = m_vShakeDir * rate;
			}
		}
		// The last frame's offset is taken off before this one is added, so the camera ends where it
		// started.
		transform.localPosition += vExtraMov - lastOffset;
		lastOffset = vExtraMov;
	}
}
