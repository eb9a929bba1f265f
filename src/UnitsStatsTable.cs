/*
 * Maps each unit code, plus the empty-cell code, to three bytes; ArmyGrid passes the third to the
 * state panel when a unit is picked. Looking up a code that isn't added throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

public class UnitsStatsTable {

    public static readonly Dictionary<byte, byte[]> States;

    static UnitsStatsTable()
    {
        States = new Dictionary<byte, byte[]>();
        States.Add(Army.Knight, new byte[]{1, 1, 0});
        States.Add(Army.SpearMan, new byte[]{1, 2, 0});
        States.Add(Army.SwordsMan, new byte[]{1, 3, 0});
        States.Add(Army.Archer, new byte[]{1, 1, 2});
        States.Add(Army.Crossbow, new byte[]{1, 2, 1});
        States.Add(Army.THWarrior, new byte[]{4, 3, 0});
        States.Add(Army.Hammer, new byte[]{3, 5, 0});
        States.Add(Army.Cannon, new byte[]{3, 5, 2});
        States.Add(Army.Catapult, new byte[]{5, 5, 3});
        // The empty-cell code of the army grid maps to all zeros.
        States.Add(Army.Empty, new byte[]{0, 0, 0});
    }

}
