/*
 * Plays one of seven assigned clips on the object's Animation component when given an
 * AnimationType, cross-fading over 0.1 seconds. Callers set locked to keep the current clip
 * playing. isdead is only set, by a Die message.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

    Animation anim;
    [HideInInspector]
    public bool locked;
    [HideInInspector]
    public bool isdead;
    public AnimationClip idle;
    public AnimationClip walk;
    public AnimationClip run;
    public AnimationClip fire;
    public AnimationClip reload;
    public AnimationClip hit1;
    public AnimationClip die;

	void Start ()
    {
        // UpdateAnimation relies on this lookup, so it must not be called before Start has run.
        anim = GetComponent<Animation>();
	}

    //control animations in animation component
    public void UpdateAnimation(AnimationType index)
    {
        // While locked the current clip is kept.
        if (locked)
            return;
        switch (index)
        {
            case AnimationType.idle:
                anim.CrossFade(idle.name, 0.1f);
                break;
            case AnimationType.walk:
                anim.CrossFade(walk.name, 0.1f);
                break;
            case AnimationType.run:
                anim.CrossFade(run.name,0.1f);
                break;
            case AnimationType.fire:
                anim.CrossFade(fire.name, 0.1f);
                break;
            case AnimationType.reload:
                anim.CrossFade(reload.name, 0.1f);
                break;
            case AnimationType.hit1:
                anim.CrossFade(hit1.name, 0.1f);
                break;
            case AnimationType.die:
                anim.CrossFade(die.name, 0.1f);
                break;
            // Any value outside the seven cases falls back to idle through a recursive call, which
            // ends because idle has its own case.
            default:
                UpdateAnimation(AnimationType.idle);
                break;
        }
    }

    void Die()
    {
        isdead = true;
    }
}
