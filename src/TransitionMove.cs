using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves the localPosition from one point to another, as TransitionAlpha fades the alpha.
/// </summary>
public class TransitionMove : BaseTween
{
    public Vector3 from;//from initial position
    public Vector3 to;//to required position
    public float delay;//delay to start transition

    public float duration = 1f;//transition time
    public bool runOnStart = true;//transition starts on scene start
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    private int dir_ = 1;
    private bool isRunning_ = false;
    private float t_;

    void Start()
    {
        if (runOnStart)
        {
            playForward();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRunning_)
        {
            return;
        }
        t_ += Time.deltaTime * dir_;
        transform.localPosition = Easing.changeVector3(from, to, t_, duration, easing);

        // t_ runs up to duration going forward and down to 0 going back; the last frame usually
        // overshoots, so the end position is snapped.
        if ((dir_ == 1 && t_ >= duration) || (dir_ == -1 && t_ <= 0f))
        {
            transform.localPosition = dir_ == 1 ? to : from;
            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // RemoveAllListeners drops only listeners added in code; those set in the
                    // Inspector still run on the next completion.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    t_ = 0f;
                    transform.localPosition = from;
                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // Turns at the exact end, e.g. with duration 1 and t_ at 1.02, the way back
                    // starts from 1.
                    t_ = dir_ == 1 ? duration : 0f;
                    dir_ *= -1;
                    completeAction.Invoke();
                    break;
            }
        }
    }

    void delayStart()
    {
        isRunning_ = true;
    }

    public void playForward()
    {
        t_ = 0f;
        dir_ = 1;
        if (delay <= 0f)
        {
            isRunning_ = true;
        }
        else
        {
            Invoke("delayStart", delay);// delay before starting this tween
        }
    }
}
