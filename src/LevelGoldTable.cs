/// <summary>
/// One row per CTL level, row index = level number (row 0 is a placeholder: level 1 is the first).
/// Columns: 0) level number 1) base gold 2) index of the bot army in BotsGridUnits.Tables.
/// The base gold is a little above the price of that bot army (UnitPriceFile).
/// </summary>
public class LevelGoldTable
{
    public static readonly int[,] LevelTableCTL = new int[,]
    {
        {0, 600, 0},
        {1, 600, 0},
        {2, 750, 1},
        {3, 1050, 2},
        {4, 1650, 3},
        {5, 2300, 4},
        {6, 3100, 5},
    };
}
