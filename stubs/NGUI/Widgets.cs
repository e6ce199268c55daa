// Stand-in for the NGUI user interface kit, not the kit itself: widgets hold what they show, and a
// tween sets its target alpha at once, as nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private float _alpha = 1;

    public float alpha
    {
        get { return _alpha; }
        set { _alpha = value; }
    }

    public int depth { get; set; }
}

public class UILabel : UIWidget
{
    public string text { get; set; }
}

public class UISprite : UIWidget
{
    public float fillAmount { get; set; }
}

public class UITweener : MonoBehaviour
{
    public enum Method
    {
        EaseOut
    }

    public Method method;
}

public class TweenAlpha : UITweener
{
    public float duration;
    public float to;

    /// <summary>
    /// Puts a tween to that alpha on the object and gives its widgets the alpha at once.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.duration = duration;
        tween.to = alpha;
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>())
        {
            widget.alpha = alpha;
        }
        return tween;
    }
}
