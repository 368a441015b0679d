/*
 * Checks how SaveManager and GameStatus persist progress: a save is written to PlayerPrefs under
 * "serializedData" as a string, and a load turns it back into SavedProperties. Missing, corrupt
 * and truncated data all fall back to the defaults (currentLevel 1, coins 0). Of these cases only
 * corrupt data raises a LoadMessages.ERROR through onLoadingDone, and the game still starts from a
 * truncated save without exceptions. The deserialization binder accepts SavedProperties from its
 * own assembly and refuses other types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        GameStatus status = StartGame().GetGameStatus();
        status.savedProperties.coins = 1234;
        status.savedProperties.currentLevel = 17;
        status.savedProperties.starsOnEachLevel[3] = 2;
        // GameStatus holds one currentWeapon value, but the save keeps weapons per car; after the
        // reload it comes back as currentWeapon[currentCar].
        status.currentWeapon = 2;
        status.SaveGameStatus();
        Assert.True(PlayerPrefs.HasKey("serializedData"));

        // A new process: a fresh world reading the same PlayerPrefs file.
        EngineHost.Reset();
        // Reset clears the world, and pointing PlayerPrefs back at the same prefsFile makes the
        // second StartGame read what the first one wrote.
        PlayerPrefs.FilePath = prefsFile;
        SavedProperties loaded = StartGame().GetGameStatus().savedProperties;

        Assert.Equal(1234, loaded.coins);
        Assert.Equal(17, loaded.currentLevel);
        Assert.Equal(2, loaded.currentWeapon[loaded.currentCar]);
        Assert.Equal(2, loaded.starsOnEachLevel[3]);
    }

    [Fact]
    public void MissingKeyGivesDefaultsWithoutEvent()
    {
        SaveManager saves = new SaveManager();
        List<LoadMessages> events = new List<LoadMessages>();
        saves.onLoadingDone += events.Add;

        SavedProperties loaded = saves.Load();

        Assert.Equal(1, loaded.currentLevel);
        Assert.Equal(0, loaded.coins);
        // With no key there is nothing to load, so onLoadingDone is not raised at all, not even
        // with an error.
        Assert.Empty(events);
    }

    [Fact]
    public void CorruptDataRaisesErrorAndGivesDefaults()
    {
        // Eight arbitrary bytes that do not deserialize into a save, written where the save
        // normally lives.
        PlayerPrefs.SetString("serializedData", Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }));
        SaveManager saves = new SaveManager();
        List<LoadMessages> events = new List<LoadMessages>();
        saves.onLoadingDone += events.Add;

        SavedProperties loaded = saves.Load();

        Assert.Equal(new[] { LoadMessages.ERROR }, events);
        Assert.Equal(1, loaded.currentLevel);
    }

    [Fact]
    public void ASaveCutShortStartsTheGameFromDefaults()
    {
        new SaveManager().Save(new SavedProperties { coins = 500 });
        string save = PlayerPrefs.GetString("serializedData");
        // Dropping the last three characters leaves a broken save, yet startup must fall back to
        // default coins and raise no exception.
        PlayerPrefs.SetString("serializedData", save.Substring(0, save.Length - 3));

        StartGame();

        Assert.Equal(0, GameManager.Instance.GetGameStatus().savedProperties.coins);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BinderRefusesTypesOutsideTheAllowedList()
    {
        SaveManager.VersionDeserializationBinder binder = new SaveManager.VersionDeserializationBinder();
        string assembly = typeof(SavedProperties).Assembly.FullName;

        Assert.Equal(typeof(SavedProperties), binder.BindToType(assembly, "SavedProperties"));
        // A type from another assembly is refused even though it is a plain system type, and an
        // empty assembly name is refused even with an allowed type name.
        Assert.Throws<SerializationException>(() => binder.BindToType(typeof(Version).Assembly.FullName, "System.Version"));
        Assert.Throws<SerializationException>(() => binder.BindToType(string.Empty, "SavedProperties"));
    }
}
