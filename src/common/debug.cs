/*
 * Log, Warmming and Error each append a prefixed line to _log, write to the Unity console and may
 * send a COMMON_SUBMIT_BUG message graded 1, 2 or 3. CheckNotNull sends grade 3 only for a null
 * argument. The methods differ in whether the server message still goes out when no player data is
 * loaded.
 */
using UnityEngine;
using System;
using GameLogical;
using GameMessgeHandle;
using AppUtility;
using System.Collections.Generic;

namespace common{
    class debug : Singleton<debug> {

        /// <summary>
        /// Accumulates every Log, Warmming and Error line for this instance; nothing here clears
        /// it.
        /// </summary>
        public string _log = string.Empty;
        public void CheckNotNull(System.Object ob)
        {
            if (ob == null)
            {
                
                // Concatenating a null ob yields an empty string, so the message is just "is null
                // !!".
                Debug.Log(ob + "is null !!");
                // Debug.Break pauses play in the editor, but execution still continues to the
                // report below.
                Debug.Break();
                
                Dictionary<string, System.Object> paramDic = new Dictionary<string, System.Object>();
                
                 if (Singleton<GameDataCenter>.GetInstance().playerData != null)
                     paramDic.Add("playerId",  Singleton<GameDataCenter>.GetInstance().playerData.playerId);

                 paramDic.Add("conent", ob+"is null !!" );

                 paramDic.Add("bugGrade", 3);

                 main.SendNoReturnNetMessage(CommonMessageRegister.COMMON_SUBMIT_BUG,paramDic);
            }
        }

		public void Warmming(string message)
		{
            _log += "Warmming:" + message + "\n";
			Debug.LogWarning("Warmming:" + message);
            Dictionary<string, System.Object> paramDic = new Dictionary<string, System.Object>();
            // Without loaded player data, the warning is only logged locally and is never sent.
            if (Singleton<GameDataCenter>.GetInstance().playerData != null)
            {
                paramDic.Add("playerId", Singleton<GameDataCenter>.GetInstance().playerData.playerId);

                paramDic.Add("conent", message);

                paramDic.Add("bugGrade", 2);

                main.SendNoReturnNetMessage(CommonMessageRegister.COMMON_SUBMIT_BUG, paramDic);
            }
		}
		
		//Log
		public void Log(string message)
		 
		{
            _log += "Log:" + message + "\n";
			Debug.Log("Log:" + message);
            Dictionary<string, System.Object> paramDic = new Dictionary<string, System.Object>();
            // Log always sends, and leaves out playerId when no player is loaded.
            if (Singleton<GameDataCenter>.GetInstance().playerData != null)
            {
                paramDic.Add("playerId", Singleton<GameDataCenter>.GetInstance().playerData.playerId);
            }
                paramDic.Add("conent", message);

                paramDic.Add("bugGrade", 1);

                main.SendNoReturnNetMessage(CommonMessageRegister.COMMON_SUBMIT_BUG, paramDic);
		}
		
		//Error
		public void Error(string message)
		{
            _log += "Error:" + message + "\n";
			Debug.LogError("Error:" + message);
			Debug.Break();

            Dictionary<string, System.Object> paramDic = new Dictionary<string, System.Object>();
            if (Singleton<GameDataCenter>.GetInstance().playerData != null)
            {
                paramDic.Add("playerId", Singleton<GameDataCenter>.GetInstance().playerData.playerId);
            } else {
                paramDic.Add("playerId",  string.Empty);
			}
            paramDic.Add("conent", message);

            paramDic.Add("bugGrade", 3);

            main.SendNoReturnNetMessage(CommonMessageRegister.COMMON_SUBMIT_BUG, paramDic);

			
		}
		

    
    }
}
