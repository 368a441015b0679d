/// <summary>
/// Chooses a colour tween's direction, either towards a colour or from one.
/// </summary>
public enum ColorTween
{
    ColorTo,
    ColorFrom
}
