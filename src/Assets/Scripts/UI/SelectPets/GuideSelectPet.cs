/*
 * Runs the guide's pet selection. show hooks DescriptFinish into BeginShow and starts the intro
 * movie, whose end switches to the main game state and sends one guide start message.
 * ReceiveMessage places one model per pet in a slot chosen by profession and wires the click
 * handlers. PetOnClick keeps a single highlight effect and records the clicked model's grandparent
 * name in curId. GetOnClick sends that name, parsed as an int, as petId in a GUIDE_SELECT request.
 */
using UnityEngine;
using AppUtility;
using common;
using GameLogical;
using GameMessgeHandle;
using GameLogical.Guide;
using GameLogical.Building;
using System.Collections.Generic;
public class GuideSelectPet : UIBass {
    private Transform Petparent=null;
    private Transform GetPet=null;
    private Transform curEffect;
    private string curId=null;
    private BeginShow m_BeginShow;
    public bool m_isFinsh=false;
    public GuideSelectPet()
        :base()
    {
        
    }
	
    public override void show ()
    {
        base.show ();
        m_BeginShow=this.GetComponent<BeginShow>();
        // The callback must be set before Play, because the movie coroutine calls it without a
        // check.
        m_BeginShow.descriptFinish=DescriptFinish;
        m_BeginShow.Init();
        m_BeginShow.Play();
    }
    public void ReceiveMessage(List<PetBaseDto> petData)
    {
        // Petparent must hold children named after each slot index the switch below can choose;
        // GetPet is the confirm button.
        Petparent=this.transform.FindChild("Pet/Pet");
	    GetPet=this.transform.FindChild("Pet/Button");
        UIEventListener.Get(GetPet.gameObject).onClick+=GetOnClick;
        int index=0 ;
        for(int i=0;i<petData.Count;i++)
        {
            ResourceMoudleData petResource = fileMgr.GetInstance().resouceCsvData.dataDic[petData[i].imageId] as ResourceMoudleData;
            // Professions 11, 12, 13 and 14 map to slots 1, 0, 2 and 3. Any other id keeps the
            // previous pet's slot, or slot 0 for the first pet.
            switch(petData[i].professionId)
            {
                case 11:  
                    index=1;   
                    break;
                case 12:
                    index=0;
                    break;
                    case 13:           
                        index=2;
                        break;
                case 14:            
                        index=3;
                        break;
            }        
            // A quality of 3, for example, gives the sprite name quality003.
            Petparent.FindChild(index.ToString()+"/Quality").GetComponent<UISprite>().spriteName="quality00"+petData[i].quality.ToString();
            Petparent.FindChild(index.ToString()+"/Name").GetComponent<UILabel>().text=petData[i].name;
            GameObject creature = gameGlobal.g_rescoureMgr.GetGameObjectResource(petResource.path);
            GameObject creatureObj = (GameObject)GameObject.Instantiate(creature); 
            // The handler sits on the model's CREATURE child, so that child is the object
            // PetOnClick receives.
            UIEventListener.Get(creatureObj.transform.FindChild(gameGlobal.CREATURE).gameObject).onClick+=PetOnClick;
            creatureObj.name=petData[i].id.ToString();
            creatureObj.transform.FindChild(gameGlobal.CREATURE).GetComponent<selectEventFun>().enabled=false;
            creatureObj.transform.parent = Petparent.FindChild(index.ToString());                              
            creatureObj.transform.localPosition = new Vector3(0, -10, -1.1f);        
            creatureObj.transform.localScale =  new Vector3(1, 1, 1);
        }
        this.transform.FindChild("Pet").gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
    public void DescriptFinish()
    {
        // The guard makes the state switch and the guide message happen once, even if the callback
        // fires again.
        if(!m_isFinsh)
        {
	        gameGlobal.g_gameState = GameState.GAME_STATE_MAIN_GAME;
            m_isFinsh=true;

            GuideInistMessage temp=new GuideInistMessage();
            NewPlayerGuide.GetInstance().OnMessage(temp);
        }
    }
     
    void PetOnClick(GameObject go)
    {
        // On the first selection no effect exists yet, so one is created under the clicked
        // object's grandparent.
        if (curEffect==null)
        {
            GameObject upEffect = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect2");
            GameObject upEffectNew = (GameObject)GameObject.Instantiate(upEffect);
            upEffectNew.transform.parent = go.transform.parent.parent;
            upEffectNew.transform.localPosition = new Vector3(-20,-69 , -1f);
            upEffectNew.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            upEffectNew.transform.FindChild("creature").animation.Play("effect");
            upEffectNew.name = "ShowEffect";
            curId = go.transform.parent.parent.name;
            // The lookup uses the name just assigned, so curEffect points at the new instance.
            curEffect=go.transform.parent.parent.FindChild("ShowEffect");
        }
        else
        {
            // Clicking the model that already carries the effect changes nothing.
            if (curEffect==go.transform.parent.parent.FindChild("ShowEffect"))
            {
                return;
            }
            // The old highlight is destroyed before the new one is built, so only one survives.
            Destroy(curEffect.gameObject);
            GameObject upEffect = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect2");
            GameObject upEffectNew = (GameObject)GameObject.Instantiate(upEffect);
            upEffectNew.transform.parent = go.transform.parent.parent;
            upEffectNew.transform.localPosition = new Vector3(-20,-47 , -1f);
            upEffectNew.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            upEffectNew.transform.FindChild("creature").animation.Play("effect");
            upEffectNew.name = "ShowEffect";
            curId = go.transform.parent.parent.name;
            curEffect=go.transform.parent.parent.FindChild("ShowEffect");
        }    
    }
    void GetOnClick(GameObject go)
    {
        // curId stays null until a model has been clicked.
        if (curId==null)
        {
            gameGlobal.g_tipOneButtom.Show ("Pleast select a Pet");
            return;
        }
        Dictionary<string,object> data=new Dictionary<string, object>();     
        // int.Parse throws a FormatException if the stored name is not an integer.
        data.Add("petId",int.Parse(curId));          
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.GUIDE_SELECT,data);  
    }
}
