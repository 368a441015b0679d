/// <summary>
/// The player's controls, as PlayerInputController maps them from keys and buttons.
/// </summary>
public enum Keys
{
    up,
    down,
    left,
    right,
    fire,
    secondFire
}
