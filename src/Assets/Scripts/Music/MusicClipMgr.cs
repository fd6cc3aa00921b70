/*
 * Plays sounds through Unity AudioSources. A null target selects the looping background track on
 * the main camera's source. Any other call becomes a one-shot effect on the camera's child named
 * "object". Effects reuse an idle AudioSource on that child, and a new one is added when all are
 * busy, so overlapping effects grow the component list. The shorter overloads and the MusicType
 * switch all lead into the three-argument MusicClips, and every clip is fetched by name from
 * gameGlobal.g_rescoureMgr.
 */
using UnityEngine;

namespace MuscClip
{
    public class MusicClipMgr:AppUtility.Singleton<MusicClipMgr>
    {
        /// <summary>
        /// Holds the background-music source; only the null-target path writes it.
        /// </summary>
        AudioSource m_BGtempAudio = null;
        AudioClip audio;
        /// <summary>
        /// Holds the effect sources on the camera child, read again on each effect call.
        /// </summary>
        private AudioSource[] m_tempAudio;

        #region Music PlayControl
        public void MusicClips(string MusicName, GameObject Target)
        {
            MusicClips(MusicName, Target, true);
        }
        /// <summary>
        /// Passes a non-null target, so the name always plays as a one-shot effect and never as
        /// background music.
        /// </summary>
        public void MusicClips(string MusicName)
        {
            MusicClips(MusicName, Camera.mainCamera.transform.FindChild("object").gameObject, true);
        }
        /// <summary>
        /// Each enum member has a case here, and RedSound shares the value 1 with ClickButtonSound,
        /// so the default branch only catches integers cast to MusicType.
        /// </summary>
        public void MusicClips(MusicType m_musicType)
        {
            switch (m_musicType)
            {
                case MusicType.BackButtonSound:
					MusicClips("UI003", Camera.mainCamera.transform.FindChild("object").gameObject, true);
                    break;
                case MusicType.ClickButtonSound:
					MusicClips("UI002",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                case MusicType.YellowSound:
					 MusicClips("UI008",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                case MusicType.PurpleSound:
					MusicClips("UI007",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                case MusicType.GreenSound:
					MusicClips("UI031",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                case MusicType.BlueSound:
					MusicClips("UI032",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                case MusicType.PinkSound:
					MusicClips("UI236",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                case MusicType.TagSound:
					MusicClips("UI027",Camera.mainCamera.transform.FindChild("object").gameObject,true);
                    break;
                default:
                    AppUtility.Singleton<common.debug>.GetInstance().Error("MusicType Error,haven't this type");
                    break;
            }
           
        }

        public void MusicClips(string MusicName,GameObject Target , bool play)
        {
			// A null target means background music. If the camera's current clip already has this
			// name, the call returns at once, so a repeated request neither restarts nor stops the
			// track, even when play is false.
			if(Target == null)
			{
				// BG music Use main camera
				audio = Camera.main.audio.clip;
				if(audio != null)
				{
					if(audio.name == MusicName)
					{
						return;
					}
				}
				audio = gameGlobal.g_rescoureMgr.GetAudioClip(MusicName);
				Camera main = Camera.main;
				m_BGtempAudio = main.audio;
				
				m_BGtempAudio.clip = audio;
				m_BGtempAudio.loop = true;
				m_BGtempAudio.playOnAwake = false;
				m_BGtempAudio.volume = 1;
				// With play false, the new clip stays assigned but stopped.
				if(play)
				{
					m_BGtempAudio.Play();
					return;
				}
				m_BGtempAudio.Stop();
				return;
			}
            //Judge Target has audio component  no add
			Target = Camera.mainCamera.transform.FindChild("object").gameObject;
            // Ensures at least one source exists, so the loop below has something to check.
            if (Target.GetComponent<AudioSource>() == null)
            {
                Target.AddComponent<AudioSource>();
            }

            //get the target AudioSource components
            m_tempAudio = Target.GetComponents<AudioSource>();

			audio = gameGlobal.g_rescoureMgr.GetAudioClip(MusicName);
			if(audio == null)
			{
				AppUtility.Singleton<common.debug>.GetInstance().Error("MusicName can not fine :" + MusicName);
				return;
			}
			//find the audio clip that not play
			int i;
			// Picks the first idle source. After playing, i is reset to 0 so the check after the
			// loop can tell "found one" apart from "all busy".
			for (i = 0; i < m_tempAudio.Length; i++)
			{
				if (!m_tempAudio[i].isPlaying)
				{
					if(m_tempAudio[0].clip == null)
					{
						m_tempAudio[i].clip = audio;
					}
					else if(m_tempAudio[i].clip.name != audio.name)
					{
						m_tempAudio[i].clip = audio;
					}
					m_tempAudio[i].loop = false;
					m_tempAudio[i].playOnAwake = false;
					m_tempAudio[i].Play();
                    i = 0;
					break;
                }
                
            }
			//if the  Target all AudioSource is playing, then add an audio component to this Target
            if (i != 0 && i == m_tempAudio.Length)
            {

                // Reached only when the loop ran to the end. For example, two playing sources
                // leave i at 2, a third source is added, and index 2, one past the old count, is
                // taken as the new one. i cannot be 0 here because the array holds at least one
                // source.
                Target.AddComponent<AudioSource>();
                m_tempAudio = Target.GetComponents<AudioSource>();
                m_tempAudio[i].clip = audio;
				m_tempAudio[i].loop = false;
				m_tempAudio[i].playOnAwake = false;
				m_tempAudio[i].Play();
                i = 0;
            }
        }
		/// <summary>
		/// Sound categories for the MusicType overload; the inline notes name the screen each one
		/// belongs to.
		/// </summary>
		public enum MusicType
		{
			BackButtonSound,//返回按钮
			ClickButtonSound,//按钮点击音效
			YellowSound,//战斗界面音效
			PurpleSound,//宠物界面
			GreenSound,//商店界面
			BlueSound,//主界面
			PinkSound,//武器强化界面
            TagSound,//日常活动界面
			/// <summary>
			/// Explicitly 1, the same value as ClickButtonSound, so passing it plays the click
			/// sound.
			/// </summary>
			RedSound=1,//怪物入侵等
		}
		
	    #endregion
    }
}
