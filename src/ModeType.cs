/// <summary>
/// Two mode kinds, CTL and Duel, with default values 0 and 1.
/// </summary>
public enum ModeType
{
CTL,
Duel
}
