/*
 * Callbacks for an effect object. Several handlers destroy the parent at once, and TweenFinished
 * defers that to Update. End and Update hide the effect by zeroing the parent's scale, then
 * restore the scale and play "effect" two seconds later.
 */
using System;
using UnityEngine;
using common;
using MuscClip;

public class PaoEffectFun : MonoBehaviour
{
    bool isDestroy = false;
    bool isTime = false;
    float firstTime = 0;
    float curx = 0;
    float cury = 0;
	void effectEnd () {
		animation.Stop();
        GameObject.Destroy(transform.parent.gameObject);
	}


    /// <summary>
    /// Destruction is flagged only when there is no AudioSource or it has stopped; while audio is
    /// playing, nothing is flagged.
    /// </summary>
    void TweenFinished()
    {
        if (transform.GetComponent<AudioSource>() == null || (transform.GetComponent<AudioSource>() != null && !transform.GetComponent<AudioSource>().audio.isPlaying))
        {
            isDestroy = true;
        }
    }


    /// <summary>
    /// The first '#' field is a resource table id. "2001#x" plays the clip at resource 2001's path,
    /// and an empty first field plays nothing.
    /// </summary>
    void PlayAudio(string audioPath)
    {
        string[] audioArray = audioPath.Split('#');
        if (audioArray[0] != string.Empty)
        {
            GameLogical.ResourceMoudleData resourceData = fileMgr.GetInstance().GetData(int.Parse(audioArray[0]), CsvType.CSV_TYPE_RESOUCE) as GameLogical.ResourceMoudleData;
            MusicClipMgr.GetInstance().MusicClips(resourceData.path);
        }
    }

    void Update()
    {
        if (isDestroy)
        {
            GameObject.Destroy(gameObject.transform.parent.gameObject);

        }

        if (isTime)
        {
            firstTime += Time.deltaTime;
            // isTime stays true after the two seconds, so every later frame reapplies the saved
            // scale and calls Play until Begin clears it.
            if (firstTime >= 2)
            {
                transform.parent.localScale = new Vector3(this.curx, this.cury, 1);
                transform.GetComponent<Animation>().Play("effect");
            }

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

    void Begin()
    {
        this.isTime = false;
        this.firstTime = 0;

    }

    void End()
    {
        isTime = true;
        // The x and y scale are saved before zeroing so that Update can restore them.
        this.curx = this.transform.parent.localScale.x;
        this.cury = this.transform.parent.localScale.y;
        this.transform.parent.localScale = new Vector3(0, 0, 1);
    }
}
