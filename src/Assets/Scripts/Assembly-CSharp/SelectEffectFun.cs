/*
 * Callbacks for a selection effect. The selectAlpha handlers step the material's alpha through
 * 0.2, 0.4, 0.6, 0.8 and 1, and selectAlpha5 also reveals the sibling pet object. The other
 * handlers destroy the parent at once or, through TweenFinished, in the next Update.
 */
using System;
using UnityEngine;

public class SelectEffectFun : MonoBehaviour
{
    bool isDestroy = false;
    void effectEnd()
    {
        animation.Stop();
        GameObject.Destroy(transform.parent.gameObject);
    }

    void selectAlpha1()
    {
        // Reading MeshRenderer.material gives this renderer its own material instance, so the fade
        // does not change other objects that share the asset.
        transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.2f);
    }

    void selectAlpha2()
    {
        transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.4f);
    }

    void selectAlpha3()
    {
        transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.6f);
    }

    void selectAlpha4()
    {
        transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.8f);
    }
    void selectAlpha6()
    {
        transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1f);
    }

    void selectAlpha5()
    {
        transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1f);
        // pet is looked up under the grandparent, so this effect must sit two levels below the
        // object that owns it.
        transform.parent.parent.FindChild("pet").gameObject.SetActive(true);
    }

    void TweenFinished()
    {
        // If an AudioSource is still playing, no flag is set and the object remains.
        if (transform.GetComponent<AudioSource>() == null || (transform.GetComponent<AudioSource>() != null && !transform.GetComponent<AudioSource>().audio.isPlaying))
        {
            isDestroy = true;
        }
    }


    void PlayAudio(string audioPath)
    {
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
