/// <summary>
/// A colour choice for the player.
/// </summary>
public enum ColorOption
{
}
