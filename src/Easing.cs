/*
 * Eases a float, Vector2 or Vector3 from a start value toward an end value at elapsed time t out
 * of duration d, using one of three curves picked by EaseType. The change methods work out the
 * change from from to to per component and pass start, change, time and duration to Linear,
 * EaseInQuad or EaseOutQuad, which each compute one float. Vectors are eased component by
 * component with the same time and curve. TransitionAlpha calls changeValue every frame to compute
 * an alpha.
 */
using UnityEngine;

public static class Easing
{
    // type specifies the kind of easing: linear, easeInQuad, easeOutQuad
    // t = current time
    // b = begIninning value
    // c = change In value
    // d = duration
    public static float changeValue(float from, float to, float t, float d, EaseType type)
    {
        // Worked example, from 10 to 30 at t 0.5 of d 1: diff is 20, Linear gives 20, EaseInQuad
        // 15 and EaseOutQuad 25. An EaseType not matched below returns 0 rather than from.
        float diff = to - from;
        switch (type)
        {
            case EaseType.Linear:
                return Linear(t, from, diff, d);
            case EaseType.EaseInQuad:
                return EaseInQuad(t, from, diff, d);
            case EaseType.EaseOutQuad:
                return EaseOutQuad(t, from, diff, d);
            default:
                break;
        }
        return 0f;
    }

    public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
    {
        float diffX = to.x - from.x;
        float diffY = to.y - from.y;
        float x, y;
        switch (type)
        {
            case EaseType.Linear:
                x = Linear(t, from.x, diffX, d);
                y = Linear(t, from.y, diffY, d);
                break;
            case EaseType.EaseInQuad:
                x = EaseInQuad(t, from.x, diffX, d);
                y = EaseInQuad(t, from.y, diffY, d);
                break;
            case EaseType.EaseOutQuad:
                x = EaseOutQuad(t, from.x, diffX, d);
                y = EaseOutQuad(t, from.y, diffY, d);
                break;
            // An unmatched EaseType yields the zero vector, just as changeValue yields 0.
            default:
                x = 0f;
                y = 0f;
                break;
        }
        return new Vector2(x, y);
    }

    public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
    {
        float diffX = to.x - from.x;
        float diffY = to.y - from.y;
        float diffZ = to.z - from.z;
        float x, y, z;
        switch (type)
        {
            case EaseType.Linear:
                x = Linear(t, from.x, diffX, d);
                y = Linear(t, from.y, diffY, d);
                z = Linear(t, from.z, diffZ, d);
                break;
            case EaseType.EaseInQuad:
                x = EaseInQuad(t, from.x, diffX, d);
                y = EaseInQuad(t, from.y, diffY, d);
                z = EaseInQuad(t, from.z, diffZ, d);
                break;
            case EaseType.EaseOutQuad:
                x = EaseOutQuad(t, from.x, diffX, d);
                y = EaseOutQuad(t, from.y, diffY, d);
                z = EaseOutQuad(t, from.z, diffZ, d);
                break;
            default:
                x = 0f;
                y = 0f;
                z = 0f;
                break;
        }
        return new Vector3(x, y, z);
    }

    public static float Linear(float t, float b, float c, float d)
    {
        // Constant rate: b at t 0 and b + c at t equal to d. t is not clamped, so t past d
        // overshoots, and a d of zero gives an infinite or NaN float instead of an exception.
        return c * t / d + b;
    }

    public static float EaseInQuad(float t, float b, float c, float d)
    {
        // t is divided by d in place and the updated t is reused as the second factor, so this is
        // c times (t/d) squared plus b, starting slow and speeding up.
        return c * (t /= d) * t + b;
    }

    public static float EaseOutQuad(float t, float b, float c, float d)
    {
        // With p = t/d this is b + c times p times (2 minus p), fast at first and flat at p = 1,
        // where it reaches exactly b + c.
        return -c * (t /= d) * (t - 2) + b;
    }


}
