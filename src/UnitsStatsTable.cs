using System.Collections.Generic;

public class UnitsStatsTable {

    /// <summary>
    /// Three bytes per unit type. ArmyGrid shows index 2 on the stat panel.
    /// </summary>
    public static readonly Dictionary<byte, byte[]> States;

    static UnitsStatsTable()
    {
        States = new Dictionary<byte, byte[]>();
        States.Add(0, new byte[]{1, 1, 0});
        States.Add(1, new byte[]{1, 2, 0});
        States.Add(2, new byte[]{1, 3, 0});
        States.Add(3, new byte[]{1, 1, 2});
        States.Add(4, new byte[]{1, 2, 1});
        States.Add(5, new byte[]{4, 3, 0});
        States.Add(6, new byte[]{3, 5, 0});
        States.Add(7, new byte[]{3, 5, 2});
        States.Add(8, new byte[]{5, 5, 3});
        // 255 is the empty-cell code of the army grid, so it maps to all zeros.
        States.Add(255, new byte[]{0, 0, 0});
    }

}
