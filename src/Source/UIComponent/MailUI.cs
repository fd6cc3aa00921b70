/*
 * Drives the mail screen. Loading asks BundleMgr for the MailItem prefab from the MailsUI pack,
 * and its callback stores the prefab and then calls show. On first use only, show builds the Mail
 * wrapper and hooks the back button. On every call it slides the title and both panels in and
 * passes the current email list to the mail view. hide unloads both bundles, but only after show
 * has run.
 */
using System.Collections.Generic;
using common;
using UnityEngine;
using GameMessgeHandle;
using MGResouce;
using GameLogical;
using GameLogical.Guide;
using MuscClip;
using System;

    public class MailUI : UIBass
    {
        public Mail m_Mail;

        private Transform title;

        private Transform rightObj;

        private Transform LeftObj;




        public static bool m_DeleteType = false;


        public override void LoadObject()
        {
            // Stays inactive until the bundle callback reaches show, which activates it.
            gameObject.SetActive(false);
			base.LoadObject();

			if (m_objList == null)
			{
                m_objList = new Dictionary<string, UnityEngine.Object>();
			}
			
			MGResouce.LoadUIData uiLoadData = new MGResouce.LoadUIData();
			uiLoadData.packName = "MailsUI";
            uiLoadData.LoadUICallBack = LoadChildObj;
			uiLoadData.name = "MailItem";
            BundleMgr.Instance.LoadUI(uiLoadData);
	
	
		}
		
		public void LoadChildObj(object ob)
		{
			// Keyed by the loaded name, "MailItem"; Dictionary.Add throws if that key is already
			// present, so this callback can run only once per list.
			m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);

            show();

		}


        public override void show()
        {
            
            // m_Mail also marks the first run: the lookups and the click handler are set up once,
            // so repeated show calls do not stack handlers.
            if (m_Mail == null)
            {

                title = transform.FindChild("title");
                rightObj = transform.FindChild("Mail");
                LeftObj = transform.FindChild("Line");

                m_Mail = new Mail(transform.FindChild("Mail"));

                UIEventListener.Get(transform.FindChild("title/Back").gameObject).onClick += OnReturnButtonClicked;

                m_Mail.SetActive(true);
            }
            gameObject.SetActive(true);

            // Reset to zero before ObjMove so each show animates from the same start.
            title.localPosition = new Vector3(0, 0, 0);
            rightObj.localPosition = new Vector3(0, 0, 0);
            LeftObj.localPosition = new Vector3(0, 0, 0);

            ObjMove(title, new Vector3(0, 100f, 0), 0.2f, true);

            ObjMove(rightObj, new Vector3(500f, 0, 0), 0.2f, false);

            ObjMove(LeftObj, new Vector3(-500f, 0, 0), 0.2f, false);

            gameGlobal.g_MailUI.m_Mail.Receive(AppUtility.Singleton<GameDataCenter>.GetInstance().emailList);


           



            base.show();


        }

        public void Update()
        {
            gameGlobal.ExitToMainPage(this);
   
        }

        private void OnReturnButtonClicked(GameObject go)
        {
            gameGlobal.GameMainShow();
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips( MusicClipMgr.MusicType.BackButtonSound );
            gameGlobal.ClickEffect(go);
   
        }

        public override void hide()
        {
            if (title != null)
            {
                MoveStat();
            }
        }

        public void MoveStat()
        {
            base.hide();
            BundleMgr.Instance.UnloadBundle("MailsUI", "MailsUI");
            BundleMgr.Instance.UnloadBundle("MailsUI", "MailItem");
        }
    }
