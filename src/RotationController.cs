/*
 * Sets the rotate clip's speed to 0.1, then plays the default animation.
 */
using UnityEngine;

public class RotationController : MonoBehaviour
{
    public Animation    anim            = null;

    private void Start ()
    {
        anim["rotate"].speed = 0.1f;
        anim.Play();
    }
}
