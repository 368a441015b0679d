using UnityEngine;

/// <summary>
/// MakeTween moves target to (x, y, z) over time seconds after delay, then calls the method named
/// onComplete on onCompleteTarget.
/// </summary>
public interface ITweenAnimation
{
    void MakeTween(MoveTween tweenType, GameObject target, float x, float y, float z, float time,
                   iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget,
                   float delay = 0f, string onCompleteParams = "");
}
