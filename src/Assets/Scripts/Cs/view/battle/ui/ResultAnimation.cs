/*
 * Plays the "effect" animation once, on the child named "creature", at start.
 */
using UnityEngine;

public class ResultAnimation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.FindChild("creature").animation.Play("effect");
    }
    void Update()
    {
    }
}
