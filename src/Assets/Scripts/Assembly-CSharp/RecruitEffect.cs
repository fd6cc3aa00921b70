/*
 * Callbacks for a recruit effect. effectEnd hides the effect and its sibling "kuang" without
 * destroying them. showPet reveals the first child under the recruit UI's "Left/shenyu". The
 * remaining handlers destroy the parent at once or, through TweenFinished, in the next Update.
 */
using System;
using UnityEngine;

public class RecruitEffect : MonoBehaviour
{
    bool isDestroy = false;
    void effectEnd()
    {
        transform.GetComponent<Animation>().Stop();
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.FindChild("kuang").gameObject.SetActive(false);
    }
    void showPet()
    {
        gameGlobal.g_recruitPetUI.transform.FindChild("Left/shenyu").GetChild(0).gameObject.SetActive(true);
    }


    void TweenFinished()
    {
        // Destruction is flagged only when there is no AudioSource or it has stopped; a clip that
        // is still playing leaves the object in place.
        if (transform.GetComponent<AudioSource>() == null || (transform.GetComponent<AudioSource>() != null && !transform.GetComponent<AudioSource>().audio.isPlaying))
        {
            isDestroy = true;
        }
    }


    void PlayAudio(string audioPath)
    {
        // The first '#' field is a resource table id; if it is empty, no sound plays.
        string[] audioArray = audioPath.Split('#');
        if (audioArray[0] != string.Empty)
        {
            GameLogical.ResourceMoudleData resourceData = common.fileMgr.GetInstance().GetData(int.Parse(audioArray[0]), common.CsvType.CSV_TYPE_RESOUCE) as GameLogical.ResourceMoudleData;
            MuscClip.MusicClipMgr.GetInstance().MusicClips(resourceData.path);
        }
    }

    void Update()
    {
        if (isDestroy)
        {
            GameObject.Destroy(gameObject.transform.parent.gameObject);

        }


    }



    void MainManu()
    {
        GameObject.Destroy(transform.parent.gameObject);
    }

    //start
    void StarEffect()
    {
        GameObject.Destroy(transform.parent.gameObject);
    }

    //end
    void EndScreenColor()
    {
        GameObject.Destroy(transform.parent.gameObject);
    }

}
