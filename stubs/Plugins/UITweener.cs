// Stand-in for a UI tween library's components: each frame a playing tween moves its object's
// localPosition (TweenPosition) or localScale (TweenScale) between from and to over duration
// seconds, and stops at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    float factor;
    int direction;

    protected abstract void Sample(float f);

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(factor);
    }

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    void Update()
    {
        if (direction == 0)
            return;
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
        Sample(factor);
        if (factor == 0f || factor == 1f)
            direction = 0;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}
