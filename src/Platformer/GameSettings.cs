namespace Platformer
{
    /// <summary>
    /// Game settings: PlayerController holds one, nothing reads it yet.
    /// </summary>
    public class GameSettings
    {
    }
}
