/*
 * Callbacks for an effect object. effectEnd does nothing. MainManu, StarEffect and EndScreenColor
 * destroy the parent at once. TweenFinished flags the parent for destruction in the next Update
 * unless an AudioSource is still playing.
 */
using System;
using UnityEngine;
using common;
using MuscClip;

public class upEffect : MonoBehaviour
{
    bool isDestroy = false;
	void effectEnd () {
	}



    void TweenFinished()
    {
        if (transform.GetComponent<AudioSource>() == null || (transform.GetComponent<AudioSource>() != null && !transform.GetComponent<AudioSource>().audio.isPlaying))
        {
            isDestroy = true;
        }
    }


    /// <summary>
    /// The first '#' field is a resource id whose path is played as a clip; "#abc" has an empty
    /// first field and plays nothing.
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
