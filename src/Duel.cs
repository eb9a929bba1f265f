using UnityEngine;

/// <summary>
/// A one-cell army holding a single unit in [0, 0].
/// </summary>
public class Duel : Army
{
    public Duel() : base(new byte[,] { { Empty } }) { }

    public Duel(byte unit) : base(new byte[,] { { unit } }) { }

    public void SetUnit(byte unit)
    {
        UnitGrid[0, 0] = unit;
    }

    public byte GetUnit()
    {
        return UnitGrid[0, 0];
    }

    /// <summary>
    /// The BotDuel slot gets a new random enemy on every call; other slots must already exist, or
    /// null is returned.
    /// </summary>
    public static new Duel GetInstance(byte type)
    {
        if (type == BotDuel)
        {
            _instance[BotDuel] = new Duel(BotsDuelRandomEnemy.GetEnemy());
        }
        return (Duel)_instance[type];
    }
}
