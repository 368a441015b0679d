/// <summary>
/// Current held state of four directions and two fire actions.
/// </summary>
public class UserInput {

    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public bool fire;
    public bool secondFire;
}
