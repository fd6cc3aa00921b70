/*
 * Plays the movie at path full screen with hidden controls inside a coroutine, then calls
 * descriptFinish once playback returns, so descriptFinish must be assigned before Play.
 */
using UnityEngine;
using System.Collections;
using AppUtility;
using GameLogical;
using MGResouce;

public class BeginShow : MonoBehaviour {
    public delegate void DescriptFinish();
    public DescriptFinish descriptFinish;
    private bool isplaying=false;
    private IEnumerator enumerator;
    public string path="UI_yindao_006.mp4";
    public void Init()
    {

    }
    IEnumerator PlayVideo()
    {
        
        bool result=false;

        result = Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Hidden);
        yield return result;


        // Runs one frame after the play call returns; a null descriptFinish throws here.
        descriptFinish();

    }
    public void Play()
    {
        StartCoroutine(PlayVideo());

    }
    void OnGUI()
    {

    }
	
}
