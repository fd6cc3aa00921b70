/*
 * Holds screen-fitting and camera-effect state for a 2D scene. Awake sizes the orthographic camera
 * to the screen aspect, and static calls set flags that Update then plays out as a camera shake or
 * a brief slow motion. It also maps screen pixels to world units through MAX_SCREEN_POINT and
 * finds CSV text assets by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AppUtility;
using GameLogical;
using GameLogical.GameEnitity;
using GameMessgeHandle;

namespace common
{
    public class common : MonoBehaviour
    {
		/// <summary>
		/// World-space width and height of the view, set by init_2D; the coordinate helpers read
		/// it, so Awake must have run first.
		/// </summary>
		public static  Vector2 MAX_SCREEN_POINT;
		public  Vector3 CAMERA_POISTION;
       static public bool  sharkCamera;
       static public bool  slowScreen;
       static public float slowTime;
		public GameObject mainCamera;
		public List<Camera> cameraList;
		public bool is_2D_project;
		public bool is_Horizontal;
		public float max_standard;
        static public string configPath = "http://203.0.113.10:8080/config/Config1.0.0.txt";
        public string dataPath;

        /// <summary>
        /// Remaining shake budget per axis; each frame subtracts a random amount of up to 1 until
        /// both axes reach 0.
        /// </summary>
        static public Vector3 sharkAera;
       static public float scalFit;
       static public GameObject gBlackSceen;
       public  List<TextAsset> dataList;
		void Awake(){
			if(is_2D_project){
				init_2D();
			}
		}
		// Use this for initialization
		void Start (){
			dataPath = Application.persistentDataPath.ToString();
		}
		
		// Update is called once per frame
		void Update ()
		{
            if (sharkCamera)
            {
                // The camera jitters up to 1 unit around CAMERA_POISTION; with a budget of 5 per
                // axis and an average draw of 0.5, this lasts about ten frames.
                if (sharkAera.x > 0||sharkAera.y>0)
                {
                    float xLitle = UnityEngine.Random.Range(-1.0f, 1.0f);
                    sharkAera.x -= (Mathf.Abs(xLitle));
                    float yLitle = UnityEngine.Random.Range(-1.0f, 1.0f);
                    sharkAera.y -= (Mathf.Abs(yLitle));

                    Vector3 pos = new Vector3();
                    float aspect = (float)Screen.width / (float)Screen.height;
                    pos.x = CAMERA_POISTION.x - xLitle;
                    pos.y =CAMERA_POISTION.y-yLitle;
                    pos.z = -5f;
                    mainCamera.transform.position = pos;
                }
                else
                {
                    // The shake ends by placing the camera at the fixed (60,40,-5) position and
                    // refilling only x; shakeCamera resets both axes before the next shake.
                    Vector3 pos = new Vector3();
                    float aspect = (float)Screen.width / (float)Screen.height;
                        pos.x = 60;
                        pos.y = 40;
                        pos.z = -5f;
                    mainCamera.transform.position = pos;
                    sharkAera.x = 5;
                    sharkCamera = false;
                }
            }
            if (slowScreen)
            {
                // Time.deltaTime is scaled by timeScale, so 0.15 seconds at a scale of 0.3 lasts
                // about 0.5 real seconds.
                slowTime -= (Time.deltaTime);
                if (slowTime<=0)
                {
                    slowScreen = false;
                    
                    Time.timeScale = 1;
                }
            }
		}

        static public void shakeCamera(bool ShakeWrite) {
            sharkCamera = true;
            sharkAera = new Vector3(5,5,0);
        }
        static public void blackScreen(bool isShow )
        {
            if (isShow)
            {
                // The overlay is created once and after that only toggled active.
                if (gBlackSceen == null)
                {
                    GameObject blackScreenObj = gameGlobal.g_rescoureMgr.GetGameObjectResource("sceenColor");
                    gBlackSceen = Instantiate(blackScreenObj) as GameObject;
                }
                else
                {
                    gBlackSceen.gameObject.SetActive(true); 
                }
            }
            else if(!isShow)
            {
              if(gBlackSceen != null)
                gBlackSceen.gameObject.SetActive(false);
            }

        }

        static public void SlowScreen()
        {
 
            // A second call during slow motion is ignored, so the timer is not restarted.
            if (slowScreen == true)
            {
                return;
            }
            slowScreen = true;
            Time.timeScale = 0.3f;
            slowTime = 0.15f;
            // This overlay is a fresh instance on each call and is not stored in gBlackSceen, so
            // blackScreen(false) does not hide it.
            GameObject blackScreenObj = gameGlobal.g_rescoureMgr.GetGameObjectResource("sceenColor");
            GameObject blackScreen = Instantiate(blackScreenObj) as GameObject;
            blackScreen.transform.FindChild("creature").GetComponent<Animator>().Play("sceneColor2");
        }


        static public Vector3 getPixedPos(Vector3 ves)
        {
            return new Vector3() {x =(float)(ves.x /(float)34.133*MAX_SCREEN_POINT.x) , y =ves.y  , z = ves.z};

        }

        static public Vector3 pixedPosToWorldPos(Vector3 pixedPos)
        {
             // Maps pixels to world units by screen fraction; for example x 960 on a 1920-wide
             // screen becomes 0.5*120 = 60 when MAX_SCREEN_POINT is 120 wide.
             pixedPos.x = (pixedPos.x / (float) Screen.width) * MAX_SCREEN_POINT.x;
            pixedPos.y =(pixedPos.y / (float) Screen.height) * MAX_SCREEN_POINT.y;
            pixedPos.z = 0;
            return pixedPos;

        }

		private void init_2D(){
			
			float currentPercent;
			Vector3 v3;
			v3 = new Vector3();
			currentPercent=(float)(Screen.width)/(float)(Screen.height);
			// The screen is narrower than 3:2 (for example 4:3 = 1.333). In horizontal mode the
			// half height becomes 120/1.333/2 = 45, so the 120-unit width fits.
			if(currentPercent<1.5f){
				
				if(is_Horizontal){
					max_standard=(120 /currentPercent/2);
				}
				v3.x =60;
				v3.y = 40;
				v3.z = -5f;
				MAX_SCREEN_POINT=new Vector2(v3.x*2,v3.y*2);
				scalFit = MAX_SCREEN_POINT.x/Screen.width;
				var camera =GameObject.Find("UI Root (2D)/Camera").GetComponent<Camera>();
				
				camera.orthographicSize =1.125f;
			}else{
				// Wider screens keep the 120x80 world and use the inspector's max_standard as both
				// the camera y and the orthographic size.
				scalFit =( 80 / (float)Screen.height);
				v3.x =60;
				v3.y = max_standard;
				v3.z = -5f;
				MAX_SCREEN_POINT = new Vector2(120,80);
			}

			mainCamera.transform.position = v3;

			Camera camer = (Camera)mainCamera.GetComponent("Camera");
			camer.orthographic = true;
			camer.orthographicSize=max_standard;
			CAMERA_POISTION = mainCamera.transform.position;
				
			
		}

        public TextAsset GetCsvData(string name)
        
        {
            // Linear search that returns the first asset with that name, or null.
            for (int i = 0; i < dataList.Count;i++ )
            {
                if (dataList[i].name == name)
                {
                    return dataList[i];
                }
            }
            return null;
        }
       
    }

}
