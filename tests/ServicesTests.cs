/*
 * Checks AudioService's keyed sound sources, the bot grid tables that each level selects, and
 * Army's placement rules. Only the audio test starts the game. The others read the static tables
 * or use a new Army directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The audio service of scene 0, the bot tables and Army's grid rules.</summary>
public class ServicesTests
{
    [Fact]
    public void SoundsKeepOneSourcePerKeyAtTheirPlace()
    {
        TestHost.Start();
        AudioService audio = TestHost.Service<AudioService>();
        AudioClip clip = Kit.Clip("hit");
        // A second "hit" call reuses and moves its source, so the three calls below add only two
        // children.
        int count = audio.transform.childCount;
        audio.PlaySound(true, "hit", true, clip, new Vector3(1, 2, 3));
        audio.PlaySound(true, "hit", true, clip, new Vector3(4, 5, 6));
        audio.PlaySound(true, "boom", true, clip, Vector3.zero);
        Assert.Equal(count + 2, audio.transform.childCount);
        AudioSource hit = audio.transform.GetChild(count).GetComponent<AudioSource>();
        Vector3 at = hit.transform.position;
        Assert.Equal((4f, 5f, 6f), (at.x, at.y, at.z));

        // With false first, only the "hit" source stops.
        audio.PlaySound(false, "hit", true, clip);
        Assert.False(hit.isPlaying);
        Assert.True(audio.transform.GetChild(count + 1).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BotArmiesAreValidAndGrowWithLevelAndGold()
    {
        int lastPrice = 0;
        // For rows from 1 on, column 2 picks the bot table and column 1 caps its cost.
        for (int level = 1; level < LevelGoldTable.LevelTableCTL.GetLength(0); level++)
        {
            byte[,] grid = BotsGridUnits.Tables[LevelGoldTable.LevelTableCTL[level, 2]];
            Assert.Equal(new[] { Army.GridLenght, Army.GridHeigth }, new[] { grid.GetLength(0), grid.GetLength(1) });
            int price = 0;
            for (int i = 0; i < Army.GridLenght; i++)
            {
                for (int j = 0; j < Army.GridHeigth; j++)
                {
                    byte unit = grid[i, j];
                    Assert.True(unit <= Army.Catapult || unit == Army.Empty || unit == Army.Closed);
                    if (unit <= Army.Catapult)
                    {
                        // Column 2 of UnitPrice holds a price that is converted with
                        // Convert.ToInt32.
                        price += Convert.ToInt32(UnitPriceFile.UnitPrice[unit, 2]);
                    }
                    if (unit == Army.Cannon || unit == Army.Catapult)
                    {
                        // A big unit stands inside the grid, its eight neighbours Closed.
                        Assert.Equal(8, Enumerable.Range(0, 9).Count(n => grid[i + n / 3 - 1, j + n % 3 - 1] == Army.Closed));
                    }
                }
            }
            // Each level's bot army must cost more than the previous level's.
            Assert.True(price > lastPrice && price <= LevelGoldTable.LevelTableCTL[level, 1]);
            lastPrice = price;
        }
    }

    [Fact]
    public void SetUnitRefusesOffGridAndTakenCells()
    {
        Army army = new Army();
        // An index below zero, or equal to a dimension, is off the grid.
        Assert.False(army.SetUnit(Army.Knight, -1, 0));
        Assert.False(army.SetUnit(Army.Knight, 0, Army.GridHeigth));
        Assert.False(army.SetUnit(Army.Knight, Army.GridLenght, 0));
        Assert.True(army.SetUnit(Army.Knight, 2, 3));
        Assert.False(army.SetUnit(Army.Archer, 2, 3));
        Assert.Equal(Army.Knight, army.UnitGrid[2, 3]);
        army.UnitGrid[4, 4] = Army.Closed;
        Assert.False(army.SetUnit(Army.Archer, 4, 4));
    }

    [Fact]
    public void CheckEmptyAroundSeesUnitsInTheBlockOnly()
    {
        Army army = new Army();
        army.SetUnit(Army.Knight, 3, 3);
        army.UnitGrid[6, 6] = Army.Closed;
        // A Knight at 3,3 blocks 3,3 and its diagonal neighbour 4,2. The cell 5,3 is free, and a
        // Closed cell does not block.
        Assert.False(army.CheckEmptyAround(3, 3));
        Assert.False(army.CheckEmptyAround(4, 2));
        Assert.True(army.CheckEmptyAround(5, 3));
        Assert.True(army.CheckEmptyAround(6, 6));
        Assert.True(army.CheckEmptyAround(0, 7));
    }
}
