using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 4: the services under ServiceManager, the level and bot tables, and Army's slots and grid.</summary>
public class ServicesTests : IDisposable
{
    private readonly string _oldPrefsPath = PlayerPrefs.FilePath;
    private readonly string _prefsPath = Path.Combine(Path.GetTempPath(), "services-tests-" + Guid.NewGuid() + ".prefs");
    private readonly AudioClip _clip = Kit.Clip("theme");

    /// <summary>Clears Army's shared slots, which outlive a test otherwise.</summary>
    private class ArmySlots : Army
    {
        public static void Clear()
        {
            Array.Clear(_instance, 0, _instance.Length);
        }
    }

    public ServicesTests()
    {
        PlayerPrefs.FilePath = _prefsPath;
        Restart();
        ArmySlots.Clear();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        ArmySlots.Clear();
        PlayerPrefs.FilePath = _oldPrefsPath;
        PlayerPrefs.ResetCache();
        File.Delete(_prefsPath);
    }

    /// <summary>A new run: every object gone, PlayerPrefs read again from its file.</summary>
    private static void Restart()
    {
        PlayerPrefs.ResetCache();
        EngineHost.Reset();
    }

    /// <summary>Scene 0's services: ServiceManager with inactive children AudioService and ConfigurationService.</summary>
    private ServiceManager StartServices()
    {
        EngineHost.RegisterScene("game", () =>
        {
            GameObject manager = Kit.Obj("ServiceManager");
            manager.AddComponent<ServiceManager>();
            Kit.Set(Kit.Obj("AudioService", manager, false).AddComponent<AudioService>(), "_menuTheme", _clip);
            Kit.Obj("ConfigurationService", manager, false).AddComponent<ConfigurationService>();
        });
        EngineHost.LoadScene(0);
        return ServiceManager.GetInstance();
    }

    [Fact]
    public void AudioPreferencesSetOnceAreReadBackAfterRestart()
    {
        ConfigurationService conf = StartServices().GetService<ConfigurationService>();
        conf.MusicVolume = 0.25f;
        conf.SoundsVolume = 0.5f;
        conf.MusciStatus = false;
        conf.SoundStatus = false;

        Restart();
        ServiceManager services = StartServices();
        conf = services.GetService<ConfigurationService>();
        Assert.Equal(new object[] { 0.25f, 0.5f, false, false }, new object[] { conf.MusicVolume, conf.SoundsVolume, conf.MusciStatus, conf.SoundStatus });

        // The audio service, awake before its sibling, still plays by the saved preferences.
        AudioService audio = services.GetService<AudioService>();
        audio.PlayMenuTheme();
        AudioSource music = audio.GetComponent<AudioSource>();
        Assert.Equal(0.25f, music.volume);
        Assert.True(music.mute);
    }

    [Fact]
    public void PreferenceChangeReachesPlayingAudioAtOnce()
    {
        ServiceManager services = StartServices();
        ConfigurationService conf = services.GetService<ConfigurationService>();
        AudioService audio = services.GetService<AudioService>();
        audio.PlayMenuTheme();
        audio.PlaySound(true, "rain", true, Kit.Clip("rain"), Vector3.zero);
        AudioSource music = audio.GetComponent<AudioSource>();
        AudioSource sound = audio.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Same(_clip, music.clip);
        Assert.True(music.isPlaying && music.loop && !music.mute);

        conf.MusicVolume = 0.3f;
        conf.MusciStatus = false;
        Assert.Equal(0.3f, music.volume);
        Assert.True(music.mute);
        Assert.Equal(1f, sound.volume);
        Assert.False(sound.mute);

        conf.SoundsVolume = 0.6f;
        conf.SoundStatus = false;
        Assert.Equal(0.6f, sound.volume);
        Assert.True(sound.mute);
        conf.MusciStatus = true;
        Assert.False(music.mute);
    }

    [Fact]
    public void SoundsKeepOneSourcePerKeyAtTheirPlace()
    {
        AudioService audio = StartServices().GetService<AudioService>();
        audio.PlaySound(true, "hit", true, _clip, new Vector3(1, 2, 3));
        audio.PlaySound(true, "hit", true, _clip, new Vector3(4, 5, 6));
        audio.PlaySound(true, "boom", true, _clip, Vector3.zero);
        Assert.Equal(2, audio.transform.childCount);
        AudioSource hit = audio.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal(new Vector3(4, 5, 6), hit.transform.position);

        audio.PlaySound(false, "hit", true, _clip);
        Assert.False(hit.isPlaying);
        Assert.True(audio.transform.GetChild(1).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EachBattleTypeReachesItsArmySlot()
    {
        Assert.Same(Army.GetInstance(Army.User), Army.GetInstance(BattleType.Capture));
        Assert.Same(Army.GetInstance(Army.UserDuel), Army.GetInstance(BattleType.Duel));

        // What the duel panel picks is what its start button finds.
        ((Duel)Army.GetInstance(Army.UserDuel)).SetUnit(Army.Archer);
        Assert.Equal(Army.Archer, Army.GetInstance(BattleType.Duel).UnitGrid[0, 0]);
    }

    [Fact]
    public void BotArmyOfALevelIsTheTableItsRowNames()
    {
        ConfigurationService conf = StartServices().GetService<ConfigurationService>();
        for (int level = 1; level < LevelGoldTable.LevelTableCTL.GetLength(0); level++)
        {
            conf.CurrentLevelCtl = level;
            Assert.Same(BotsGridUnits.Tables[LevelGoldTable.LevelTableCTL[level, 2]], Army.GetInstance(Army.Bot).UnitGrid);
        }
    }

    [Fact]
    public void LevelsStartWithOnlyLevelOnePlayable()
    {
        ConfigurationService conf = StartServices().GetService<ConfigurationService>();
        LevelStatus[] statuses = conf.LevelStatusesCtl;
        Assert.Equal(1, conf.CurrentLevelCtl);
        Assert.Equal(LevelGoldTable.LevelTableCTL.GetLength(0), statuses.Length);
        Assert.Equal(LevelStatus.Closed, statuses[1]);
        Assert.Equal(LevelStatus.Developing, statuses[statuses.Length - 1]);
    }

    [Fact]
    public void BotArmiesAreValidAndGrowWithLevelAndGold()
    {
        int lastPrice = 0;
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
                        price += Convert.ToInt32(UnitPriceFile.UnitPrice[unit, 2]);
                    }
                    if (unit == Army.Cannon || unit == Army.Catapult)
                    {
                        // A big unit stands inside the grid, its eight neighbours Closed.
                        Assert.Equal(8, Enumerable.Range(0, 9).Count(n => grid[i + n / 3 - 1, j + n % 3 - 1] == Army.Closed));
                    }
                }
            }
            Assert.True(price > lastPrice && price <= LevelGoldTable.LevelTableCTL[level, 1]);
            lastPrice = price;
        }
    }

    [Fact]
    public void DuelEnemyIsAFootSoldier()
    {
        byte[] enemies = Enumerable.Range(0, 200).Select(n => BotsDuelRandomEnemy.GetEnemy()).Distinct().OrderBy(u => u).ToArray();
        Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6 }, enemies);
    }

    [Fact]
    public void SetUnitRefusesOffGridAndTakenCells()
    {
        Army army = new Army();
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
        Assert.False(army.CheckEmptyAround(3, 3));
        Assert.False(army.CheckEmptyAround(4, 2));
        Assert.True(army.CheckEmptyAround(5, 3));
        Assert.True(army.CheckEmptyAround(6, 6));
        Assert.True(army.CheckEmptyAround(0, 7));
    }
}
