/// <summary>
/// Names four corner alignments, each pairing top or bottom with left or right.
/// </summary>
public enum AlignPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
