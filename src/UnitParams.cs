/*
 * Holds fixed damage and health numbers for each unit type, one table for ModeType.CTL and one for
 * ModeType.Duel, filled once in the static constructor. GetUnitParam picks the table by mode and
 * returns the unit's pair. ArmyGrid reads the CTL values to show a selected unit's stats.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Immutable pair of damage and health, set only through the constructor.
/// </summary>
public struct UnitParamsStructure
{
    public readonly float Damage;
    public readonly float HP;

    public UnitParamsStructure(float _damage, float _hp)
    {
        Damage = _damage;
        HP = _hp;
    }
}

public class UnitParams {

    public static readonly Dictionary<byte, UnitParamsStructure> CTLStats;
    public static readonly Dictionary<byte, UnitParamsStructure> DuelStates;

    static UnitParams()
    {
        CTLStats = new Dictionary<byte, UnitParamsStructure>();
        DuelStates = new Dictionary<byte, UnitParamsStructure>();

        // Dictionary.Add throws on a repeated key, so each unit code can appear only once per
        // table.
        CTLStats.Add(Army.Knight, new UnitParamsStructure(25, 1000));
        CTLStats.Add(Army.SpearMan, new UnitParamsStructure(30, 1100));
        CTLStats.Add(Army.SwordsMan, new UnitParamsStructure(35, 1200));
        CTLStats.Add(Army.Archer, new UnitParamsStructure(14, 900));
        CTLStats.Add(Army.Crossbow, new UnitParamsStructure(18, 1050));
        CTLStats.Add(Army.THWarrior, new UnitParamsStructure(60, 1800));
        CTLStats.Add(Army.Hammer, new UnitParamsStructure(45, 2100));
        CTLStats.Add(Army.Cannon, new UnitParamsStructure(1000, 3600));
        CTLStats.Add(Army.Catapult, new UnitParamsStructure(2000, 6000));

        // The duel table covers only the foot soldiers, so looking up a cannon or catapult in Duel
        // mode throws.
        DuelStates.Add(Army.Knight, new UnitParamsStructure(100, 10000));
        DuelStates.Add(Army.SpearMan, new UnitParamsStructure(100, 10000));
        DuelStates.Add(Army.SwordsMan, new UnitParamsStructure(100, 10000));
        DuelStates.Add(Army.Archer, new UnitParamsStructure(100, 10000));
        DuelStates.Add(Army.Crossbow, new UnitParamsStructure(100, 10000));
        DuelStates.Add(Army.THWarrior, new UnitParamsStructure(100, 10000));
        DuelStates.Add(Army.Hammer, new UnitParamsStructure(100, 10000));
    }

    public static UnitParamsStructure GetUnitParam(byte type, ModeType modeType)
    {
        switch (modeType)
        {
            case ModeType.CTL:
                // ContainsKey guards each lookup, so a missing unit falls through to the single
                // throw below instead of a KeyNotFoundException.
                if (CTLStats.ContainsKey(type))
                    return CTLStats[type];
                break;
            case ModeType.Duel:
                if (DuelStates.ContainsKey(type))
                    return DuelStates[type];
                break;
        }
        // Reached for an unknown code, a cannon or catapult in Duel mode, or any mode other than
        // these two.
        throw new Exception("MissedUnit");
    }
}
