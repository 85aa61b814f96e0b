/*
 * Fades the alpha of whichever Image, SpriteRenderer, Text or CanvasGroup is on the same object,
 * checked in that order. start fixes the duration, delay and easing, taken either from the
 * inspector fields or from a transitionParams entry, and sets the direction; startTransition then
 * begins the tween at once or after the delay. Each Update advances the elapsed time, asks Easing
 * for the alpha between from and to, and at the end snaps to the exact end value and applies the
 * Once, Loop or PingPong rule. completeAction fires at every end reached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Once stops at the end, Loop jumps back to the start side, and PingPong reverses direction.
/// </summary>
public enum TweenType
{
    Once,
    Loop,
    PingPong
};

public class TransitionAlpha : BaseTween
{
    public float from = 1f;//from initial alpha value
    public float to;//to required alpha value
    public float delay;//delay to start transition

    public float duration = 1f;//transition time
    public bool runOnStart = true;//transition starts on scene start
    public bool oneTime = true;//destroy the script after completing transition
    public bool useDelayInLoop = false;
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    /// <summary>
    /// 1 plays from toward to and -1 plays back toward from; the elapsed time t_ moves by deltaTime
    /// times this.
    /// </summary>
    private int dir_ = 1;
    private bool isRunning_ = false;

    public TransitionParams[] transitionParams;

    private Image image_;
    private SpriteRenderer spRend_;
    private Text text_;
    private CanvasGroup canvasGroup_;
    private float t_;
    private Color temp_;
    private TransitionParams currentParam_;

    /// <summary>
    /// The getter returns the component's colour, or black with the CanvasGroup alpha, and the
    /// setter writes only alpha to a CanvasGroup. With none of the four components present,
    /// canvasGroup_ is null, so the object needs one of them.
    /// </summary>
    Color target
    {
        get
        {
            if (image_)
            {
                return image_.color;
            }
            else if (spRend_)
            {
                return spRend_.color;
            }
            else if (text_)
            {
                return text_.color;
            }
            else
            {
                return new Color(0f, 0f, 0f, canvasGroup_.alpha);
            }
        }
        set
        {
            if (image_)
            {
                image_.color = value;
            }
            else if (spRend_)
            {
                spRend_.color = value;
            }
            else if (text_)
            {
                text_.color = value;
            }
            else
            {
                canvasGroup_.alpha = value.a;
            }

        }
    }
    // Use this for initialization
    void Awake()
    {
        image_ = GetComponent<Image>();
        text_ = GetComponent<Text>();
        spRend_ = GetComponent<SpriteRenderer>();
        canvasGroup_ = GetComponent<CanvasGroup>();
    }

    void Start()
    {
        // Builds the same parameters as start() with no index but leaves t_ at 0 and dir_ at 1
        // from their defaults, so it always plays forward.
        if (runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            startTransition();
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
        temp_ = target;
        // Example: from 1, to 0, duration 1, Linear and t_ 0.25 give alpha 0.75. Only alpha
        // changes; the colour channels are written back unchanged.
        temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0f))
        {
            temp_ = target;
            // Snapping removes the overshoot from the last frame, since t_ can pass the end by up
            // to one deltaTime.
            temp_.a = dir_ == 1 ? to : from;
            target = temp_;
            switch (type)
            {
                case TweenType.Once:

                    isRunning_ = false;
                    completeAction.Invoke();
                    // Listeners are removed after the single invoke, so callers must add them
                    // again before each Once play.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    t_ = dir_ == 1 ? 0f : currentParam_.duration;
                    temp_ = target;
                    // Loop restarts from the same side: forward play jumps back to from, and
                    // reverse play jumps back to to.
                    temp_.a = dir_ == 1 ? from : to;
                    target = temp_;
                    completeAction.Invoke();
                    // With useDelayInLoop the tween pauses and restarts through startTransition,
                    // so the current delay is waited out again between cycles.
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }


                    break;
                case TweenType.PingPong:
                    t_ = dir_ == 1 ? currentParam_.duration : 0f;
                    dir_ *= -1;
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }


                    break;
                default:
                    break;
            }
            // Destroys only this component, and does so on the first end reached, even for Loop
            // and PingPong.
            if (oneTime)
            {
                Destroy(this);
            }


        }

    }

    void delayStart()
    {
        isRunning_ = true;
    }

    void startTransition()
    {
        // A zero or negative delay starts the tween in this frame; a positive one starts it
        // through Invoke by method name.
        if (currentParam_.delay <= 0f)
        {
            currentParam_.delay = 0f;
            isRunning_ = true;
        }
        else
        {
            Invoke("delayStart", currentParam_.delay);// delay before starting this tween
        }
    }

    public void playForward()
    {
        start();
    }

    public void playReverse()
    {
        start(false);
    }

    public void start(bool forward = true, int trIndex = -1)
    {
        // -1 or an index past the end uses the inspector fields; a valid index uses that
        // transitionParams entry itself.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }
        else
        {
            currentParam_ = transitionParams[trIndex];
        }

        // Reverse play starts at the full duration and counts down, so the eased alpha runs from
        // to back to from.
        t_ = forward ? 0f : currentParam_.duration;
        dir_ = forward ? 1 : -1;
        startTransition();
    }

    public void resetAlphaToBegin()
    {
        // resetAlphaToBegin and resetAlphaToEnd set alpha directly, without touching t_ or
        // stopping a running tween.
        temp_ = target;
        temp_.a = from;
        target = temp_;
    }

    public void resetAlphaToEnd()
    {

        temp_ = target;
        temp_.a = to;
        target = temp_;
    }
}
