/*
 * Forwards an animation event up the parent chain as OnAnimationComplete.
 */
using UnityEngine;

public class AnimationEventRelay : MonoBehaviour 
{
    public void AnimationOverEvent()
    {
        SendMessageUpwards("OnAnimationComplete");
    }
}
