using UnityEngine;

public enum EaseType
{
    Linear = 0,
    EaseInQuad = 1,
    EaseOutQuad = 2
};
[System.Serializable]
public class TransitionParams
{
    public float duration;
    /// <summary>
    /// The delay in seconds comes before each play, not between loop passes unless useDelayInLoop
    /// is set.
    /// </summary>
    public float delay; //usefull when you call a sequence of animations, you can add a delay for a specific animation in that sequence
    public EaseType easing;

}
