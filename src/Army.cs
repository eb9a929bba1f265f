/*
 * Holds an army layout as a byte grid in which each cell is Empty, Closed or a unit code from 0 to
 * 8, plus four shared slots indexed by User, Bot, UserDuel and BotDuel. GetInstance creates the
 * User and duel layouts once and reuses them, while the Bot slot is rebuilt from level tables on
 * every call. SetUnit and CheckEmptyAround work on cells inside the grid, and Erase resets every
 * cell to Empty.
 */
using System;
using UnityEngine;

public class Army
{
    public const int GridLenght = 8;
    public const int GridHeigth = 8;

    /// <summary>
    /// Sentinels at the top of the byte range, kept apart from unit codes 0 to 8.
    /// </summary>
    public const byte Empty = Byte.MaxValue;
    public const byte Closed = Byte.MaxValue - 1;

    public const byte Knight = 0;
    public const byte SpearMan = 1;
    public const byte SwordsMan = 2;
    public const byte Archer = 3;
    public const byte Crossbow = 4;
    public const byte THWarrior = 5;
    public const byte Hammer = 6;
    public const byte Cannon = 7;
    public const byte Catapult = 8;

    public const byte User = 0;
    public const byte Bot = 1;
    public const byte UserDuel = 2;
    public const byte BotDuel = 3;

    public readonly byte [,]UnitGrid = new byte[GridLenght,GridHeigth];

    /// <summary>
    /// Has four slots, so GetInstance(byte) accepts only 0 to 3; a larger type indexes past the
    /// array and throws.
    /// </summary>
    protected static readonly Army[] _instance = new Army[4];
    //================================================================================
    public Army()
    {
        Erase();	
    }
    /// <summary>
    /// this() first erases a fresh 8x8 grid, then the readonly field is replaced by the given grid,
    /// which keeps its contents.
    /// </summary>
    protected Army(byte [,]grid) : this()
    {
        UnitGrid = grid;
    }
    //================================================================================

    public virtual bool SetUnit(byte unit, int i, int j)
    {
        // Out-of-range cells return false instead of throwing.
        if (i<0||j<0||(i>=UnitGrid.GetLength(0))||(j>=UnitGrid.GetLength(0)))
        {
            return false;
        }
        // Only an Empty cell accepts a unit; an occupied or Closed cell returns false and is left
        // unchanged.
        if (UnitGrid[i, j] == Empty)
        {
            UnitGrid[i, j] = unit;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans the 3x3 block centred on (i, j), the cell itself included, and skips cells outside the
    /// grid. Returns true when every scanned cell is Empty or Closed; at corner (0, 0) only four
    /// cells are checked.
    /// </summary>
    public bool CheckEmptyAround(int i, int j)
    {
        for (int h = -1;h <= 1;h++)
        {
            for (int v = -1;v <= 1;v++)
            {
                if ((i + h) < 0||(i+h)>=UnitGrid.GetLength(0)||(j+v) < 0||(j+v)>=UnitGrid.GetLength(0))
                {
                    continue;
                }
                if (UnitGrid[i+h, j+v] != Empty&&UnitGrid[i+h, j+v] != Closed)
                {
                    return false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Walks both dimensions, so it also covers the 1x1 grid a Duel passes in.
    /// </summary>
    public virtual void Erase()
    {
        for (int h = 0;h < UnitGrid.GetLength(0);h++)
        {
            for (int i = 0;i < UnitGrid.GetLength(1);i++)
            {
                UnitGrid[h, i] = Empty;
            }
        }
    }

    //================================================================================
    public static Army GetInstance(byte type)
    {
        // Other slots are built only while empty, but Bot is rebuilt on every call, replacing
        // whatever GetInstanceBot stored.
        if (_instance[type] == null||type==Bot)
        {
            //Create class Duel if type = 2 or 3
            switch (type)
            {
                case User:
                    _instance[type] = new Army();
                    break;
                case Bot:
                    // The current level's row in LevelGoldTable.LevelTableCTL, column 2, selects
                    // which BotsGridUnits table becomes the bot grid.
                    _instance[type] = new Army(
                        BotsGridUnits.Tables[
                        LevelGoldTable.LevelTableCTL[
                            ServiceManager.GetInstance().
                            GetService<ConfigurationService>().CurrentLevelCtl, 2]]);
                    break;
                case UserDuel:
                    _instance[type] = new Duel();
                    break;
                case BotDuel:
                    _instance[type] = new Duel(BotsDuelRandomEnemy.GetEnemy());
                    break;
                default:
                    break;
            }
        }
        return _instance[type];
    }

    /// <summary>
    /// The panels' slots: Capture is the User army, Duel the UserDuel one (not Bot, which is 1).
    /// </summary>
    public static Army GetInstance(BattleType type)
    {
        return GetInstance(type == BattleType.Duel ? UserDuel : User);
    }

    /// <summary>
    /// Stores a bot army built from the given grid; a later GetInstance(Bot) call replaces it.
    /// </summary>
    public static Army GetInstanceBot(byte[,] grid)
    {

        _instance[Bot] = new Army(grid);
        return _instance[Bot];
    }
}
