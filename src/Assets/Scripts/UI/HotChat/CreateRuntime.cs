/*
 * Loops this object from startPos to endPos along an eased curve, taking DeltaTime seconds per
 * leg, holding at endPos, then snapping back to startPos. While the new-player guide runs, the
 * same position is scaled and offset into fight-scene UI space and passed on as the skill
 * pointer's position.
 */
using UnityEngine;
using GameLogical;
public class CreateRuntime : MonoBehaviour {

    public Vector3  startPos= new Vector3(0,0,0);	// Sphere的上一个位置
    public Vector3 endPos=new Vector3(0,0,0);		// Sphere的下一个位置
    public Vector3 DisPos;
    public Vector3 FinPos;
    public Vector3 skillDisPos;
    public Vector3 skillFinPos;
    public float tempT;
    public float DeltaTime=1f;	// 以秒为单位的Sphere的两个位置的时间间隔
    public AnimationCurve anim;
    void Start (){

        // Keys rise from 0 to 1 by t=1 and hold until t=1.5 (anim.length). With DeltaTime 1, each
        // cycle is one second of travel and half a second resting at endPos.
        Keyframe[] keys = new Keyframe[4];
        keys[0] = new Keyframe(0, 0);
        keys[0].inTangent = 0;
        keys[1] = new Keyframe(0.5f, 0.5f);
        keys[1].inTangent = Mathf.PI * 0.5f;
        keys[1].outTangent = Mathf.PI * 0.5f;
        keys[2] = new Keyframe(1.0f, 1.0f);
        keys[2].inTangent = 0;
        keys[3] = new Keyframe(1.5f, 1.0f);
        keys[3].inTangent = 0;
        anim = new AnimationCurve(keys);
        anim.preWrapMode = WrapMode.Loop;
        anim.postWrapMode = WrapMode.Once;
    }
    void Update (){
        //重复播放 0到1

        tempT += Time.deltaTime / DeltaTime;
        if (tempT > anim.length)
        {
            tempT =0;
        }
        
        DisPos=endPos-startPos;
        FinPos=anim.Evaluate(tempT)*DisPos+startPos;
        
        transform.localPosition = anim.Evaluate(tempT)*DisPos+startPos;
        if(NewPlayerGuide.isGuide)
        {
            skillFinPos=SetPos(FinPos);
            skillFinPos.z=80;
            gameGlobal.g_fightSceneUI.SetSkillPointPos(skillFinPos-new Vector3(5,0,0));
        }
    }
    /// <summary>
    /// With a scalFit of 2, for example, (10,5) becomes (80,50).
    /// </summary>
    Vector3 SetPos(Vector3 v)
    {
        v.x*=common.common.scalFit;
        v.y*=common.common.scalFit;
        v.x+=60;
        v.y+=40;
        return v;
    }
}
