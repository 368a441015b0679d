/// <summary>
/// Chooses a fade tween's direction, either fading to a value or from one.
/// </summary>
public enum FadeTween
{
    FadeTo,
    FadeFrom
}
