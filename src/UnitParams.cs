using System;
using System.Collections.Generic;

/// <summary>
/// Per-unit combat numbers. Damage and HP are set once in the constructor and are read-only
/// afterwards.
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

    /// <summary>
    /// Keyed by the unit type byte, using the same codes as the rows of UnitPriceFile.
    /// </summary>
    public static readonly Dictionary<byte, UnitParamsStructure> CTLStats;
    public static readonly Dictionary<byte, UnitParamsStructure> DuelStates;

    /// <summary>
    /// Both tables are filled once, before the class is first used. Add throws on a duplicate key,
    /// so each type may appear only once per table.
    /// </summary>
    static UnitParams()
    {
        CTLStats = new Dictionary<byte, UnitParamsStructure>();
        DuelStates = new Dictionary<byte, UnitParamsStructure>();

        CTLStats.Add(0, new UnitParamsStructure(25, 1000));
        CTLStats.Add(1, new UnitParamsStructure(30, 1100));
        CTLStats.Add(2, new UnitParamsStructure(35, 1200));
        CTLStats.Add(3, new UnitParamsStructure(14, 900));
        CTLStats.Add(4, new UnitParamsStructure(18, 1050));
        CTLStats.Add(5, new UnitParamsStructure(60, 1800));
        CTLStats.Add(6, new UnitParamsStructure(45, 2100));
        CTLStats.Add(7, new UnitParamsStructure(1000, 3600));
        CTLStats.Add(8, new UnitParamsStructure(2000, 6000));

        // The duel table covers only types 0 to 6, so looking up type 7 or 8 in Duel mode throws.
        DuelStates.Add(0, new UnitParamsStructure(100, 10000));
        DuelStates.Add(1, new UnitParamsStructure(100, 10000));
        DuelStates.Add(2, new UnitParamsStructure(100, 10000));
        DuelStates.Add(3, new UnitParamsStructure(100, 10000));
        DuelStates.Add(4, new UnitParamsStructure(100, 10000));
        DuelStates.Add(5, new UnitParamsStructure(100, 10000));
        DuelStates.Add(6, new UnitParamsStructure(100, 10000));
    }

    /// <summary>
    /// Returns the stats for a type in the given mode. An unknown type, or a mode other than CTL or
    /// Duel, throws "MissedUnit".
    /// </summary>
    public static UnitParamsStructure GetUnitParam(byte type, ModeType modeType)
    {
        switch (modeType)
        {
            case ModeType.CTL:
                if (CTLStats.ContainsKey(type))
                    return CTLStats[type];
                break;
            case ModeType.Duel:
                if (DuelStates.ContainsKey(type))
                    return DuelStates[type];
                break;
        }
        throw new Exception("MissedUnit");
    }
}
