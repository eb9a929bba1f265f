/// <summary>
/// Two game modes, CTL and Duel, with default values 0 and 1.
/// </summary>
public enum GameMode 
{
    CTL,
    Duel
}
