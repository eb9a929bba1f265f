/// <summary>
/// The bot armies of the CTL levels, weakest first, as Army grids: [row, column], unit codes of Army,
/// E where no unit. The bot faces -X, so column 0 is its front line and the ranged units and siege
/// engines stand behind. A cannon or catapult fills the 3x3 block around it with Army.Closed (C),
/// as ArmyGrid places them. Army keeps these arrays themselves, so they must never be erased.
/// </summary>
public class BotsGridUnits
{
    private const byte E = Army.Empty;
    private const byte C = Army.Closed;

    public static readonly byte[][,] Tables = new byte[][,]
    {
        // 0: 4 knights, 2 spearmen, 2 archers (560 gold)
        new byte[,]
        {
            {E, E, E, E, E, E, E, E},
            {E, E, E, E, E, E, E, E},
            {E, 0, E, E, 3, E, E, E},
            {1, 0, E, E, E, E, E, E},
            {1, 0, E, E, E, E, E, E},
            {E, 0, E, E, 3, E, E, E},
            {E, E, E, E, E, E, E, E},
            {E, E, E, E, E, E, E, E},
        },
        // 1: 4 spearmen, 2 swordsmen, 3 archers (710 gold)
        new byte[,]
        {
            {E, E, E, E, E, E, E, E},
            {E, E, E, E, 3, E, E, E},
            {1, E, E, E, E, E, E, E},
            {1, 2, E, E, 3, E, E, E},
            {1, 2, E, E, E, E, E, E},
            {1, E, E, E, E, E, E, E},
            {E, E, E, E, 3, E, E, E},
            {E, E, E, E, E, E, E, E},
        },
        // 2: 4 swordsmen, 2 two-handed, 2 crossbows, 2 archers (1000 gold)
        new byte[,]
        {
            {E, E, E, E, E, E, E, E},
            {E, E, E, E, 3, E, E, E},
            {2, E, E, E, E, E, E, E},
            {2, 5, E, E, 4, E, E, E},
            {2, 5, E, E, 4, E, E, E},
            {2, E, E, E, E, E, E, E},
            {E, E, E, E, 3, E, E, E},
            {E, E, E, E, E, E, E, E},
        },
        // 3: 3 swordsmen, 2 two-handed, 2 hammers, 2 crossbows, a cannon (1600 gold)
        new byte[,]
        {
            {E, E, E, E, E, E, E, E},
            {2, E, E, E, E, E, E, E},
            {5, 6, E, 4, E, C, C, C},
            {2, E, E, E, E, C, 7, C},
            {5, 6, E, 4, E, C, C, C},
            {2, E, E, E, E, E, E, E},
            {E, E, E, E, E, E, E, E},
            {E, E, E, E, E, E, E, E},
        },
        // 4: 4 two-handed, 2 hammers, 3 crossbows, 2 archers, a catapult (2240 gold)
        new byte[,]
        {
            {E, E, E, E, E, E, E, E},
            {5, E, E, 3, E, E, E, E},
            {5, 6, E, 4, E, E, E, E},
            {E, E, E, E, E, C, C, C},
            {E, E, E, 4, E, C, 8, C},
            {5, 6, E, E, E, C, C, C},
            {5, E, E, 4, E, E, E, E},
            {E, E, E, 3, E, E, E, E},
        },
        // 5: 4 two-handed, 4 hammers, 2 crossbows, 2 archers, a cannon and a catapult (3000 gold)
        new byte[,]
        {
            {E, E, E, E, 3, E, E, E},
            {5, 6, E, E, E, C, C, C},
            {5, 6, E, 4, E, C, 7, C},
            {E, E, E, E, E, C, C, C},
            {E, E, E, E, E, C, C, C},
            {5, 6, E, 4, E, C, 8, C},
            {5, 6, E, E, E, C, C, C},
            {E, E, E, E, 3, E, E, E},
        },
    };
}
