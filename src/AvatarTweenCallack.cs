/*
 * Gives the tween a random duration of 1 to 4 seconds on each callback.
 */
using UnityEngine;

public class AvatarTweenCallack : MonoBehaviour {
    public UITweener uiTween;

    public void TweenCallback()
    {
        uiTween.duration = Random.Range(1.0f, 4.0f);
    }
}
