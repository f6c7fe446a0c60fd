/// <summary>
/// The kinds of drawing tool that a drawing mode can name.
/// </summary>
public enum DrawingModes
{
    line,
    fill,
    stamp,
    erase
}
