// Stand-in for NGUI, the UI kit the game draws with, which can't be had here: a small working
// replacement of the members the game calls. Widgets keep their state, tweens move their
// transform in scaled time, and an EventDelegate calls a method by its name.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally }

    public float fillAmount = 1;
    public Flip flip;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

// While enabled, steps its UI2DSprite through the frames.
public class UI2DSpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    float time;

    void Update()
    {
        time += Time.deltaTime;
        GetComponent<UI2DSprite>().sprite2D = frames[(int)(time * 10) % frames.Length];
    }
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UIDragObject : MonoBehaviour
{
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public Object parameter;

    public EventDelegate(MonoBehaviour target, string methodName, Object parameter = null)
    {
        this.target = target;
        this.methodName = methodName;
        this.parameter = parameter;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list?.ToArray() ?? new EventDelegate[0])
        {
            d.target.Call(d.methodName, d.parameter);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public Vector3 from, to;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction = 1;

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    void Update()
    {
        factor = System.Math.Clamp(factor + direction * Time.deltaTime / duration, 0, 1);
        Sample(factor);
        if (factor == (direction > 0 ? 1 : 0))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    protected override void Sample(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
    protected override void Sample(float f) => transform.localEulerAngles = Vector3.Lerp(from, to, f);
}

public class TweenScale : UITweener
{
    protected override void Sample(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}
