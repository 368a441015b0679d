using System.Collections;
using UnityEngine;

/// <summary>
/// ITweenAnimation through iTween: each MakeTween becomes one iTween hashtable call.
/// </summary>
public class TweenManager : ITweenAnimation
{
    public void MakeTween(MoveTween tweenType, GameObject target, float x, float y, float z, float time,
                          iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget,
                          float delay = 0f, string onCompleteParams = "")
    {
        Hashtable ht = new Hashtable();
        ht.Add("x", x);
        ht.Add("y", y);
        ht.Add("z", z);
        ht.Add("time", time);
        ht.Add("easetype", easeType);
        ht.Add("islocal", isLocal);
        ht.Add("oncomplete", onComplete);
        ht.Add("oncompletetarget", onCompleteTarget);
        ht.Add("delay", delay);
        // Interface tweens run on real time, so popups still move while the game is paused.
        ht.Add("ignoretimescale", true);
        // An empty string means the completion method takes no argument.
        if (!string.IsNullOrEmpty(onCompleteParams))
            ht.Add("oncompleteparams", onCompleteParams);

        switch (tweenType)
        {
            case MoveTween.MoveTo:
                iTween.MoveTo(target, ht);
                break;
        }
    }
}
