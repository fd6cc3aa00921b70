/*
 * Every two seconds, starting one second after Start, destroys each AudioSource component that is
 * not playing on the main camera's child named "object".
 */
using UnityEngine;
using GameMessgeHandle;

public class MusicComponentMgr : MonoBehaviour {
	Transform m_Temp;
	AudioSource[] m_Templist;
	// Use this for initialization
	void Start () 
	{
		m_Temp = Camera.mainCamera.transform.FindChild("object");

        InvokeRepeating("IsPlaying", 1, 2);
	}

	// Update is called once per frame
	void Update () 
	{

	}
	void IsPlaying()
	{
		m_Templist = m_Temp.GetComponents<AudioSource>();

		for(int i=0; i< m_Templist.Length;i++)
		{
			if(!m_Templist[i].isPlaying)
			{
				Destroy(m_Templist[i]);
			}
		}
	}
}
