/// <summary>
/// The kind of movement ITweenAnimation.MakeTween makes.
/// </summary>
public enum MoveTween
{
    MoveTo
}
