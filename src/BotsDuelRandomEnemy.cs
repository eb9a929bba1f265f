using UnityEngine;

/// <summary>
/// Picks the duel bot's unit: codes 0 to 6, the foot soldiers that the duel stats table covers.
/// </summary>
public class BotsDuelRandomEnemy
{
    public static byte GetEnemy()
    {
        return (byte)Random.Range(Army.Knight, Army.Hammer + 1);
    }
}
