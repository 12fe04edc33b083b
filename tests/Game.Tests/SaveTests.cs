/*
 * Round-trips SaveAndLoad through its save file in the temporary persistentDataPath that
 * Scene.Load creates for each test.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// The save file the tests look for by name.
	/// </summary>
	static string File0 { get { return Application.persistentDataPath + "/78cf3449b0358a93fb3cd2c64f0c7574.gd"; } }

	[Fact]
	public void TheSaveIsWrittenAndReadBack()
	{
		// Build index 1 with an empty builder gives only a fresh engine and save folder.
		Scene.Load(1, () => { });
		SaveAndLoad.GameStats.current = new SaveAndLoad.GameStats();
		SaveAndLoad.GameStats.current.CollectedCoins = 77;
		SaveAndLoad.GameStats.current.LevelStars[4] = 2;
		SaveAndLoad.Save();
		Assert.True(File.Exists(File0));
		// Clearing savedGame first makes the checked values come from the file and not from
		// memory.
		SaveAndLoad.savedGame.Clear();
		SaveAndLoad.Load();
		Assert.Equal(77, SaveAndLoad.savedGame[0].CollectedCoins);
		Assert.Equal(2, SaveAndLoad.savedGame[0].LevelStars[4]);

		SaveAndLoad.UnlockPower(3);
		SaveAndLoad.savedGame.Clear();
		SaveAndLoad.Load();
		Assert.True(SaveAndLoad.IsPowerUnlocked(3));
		Assert.False(SaveAndLoad.IsPowerUnlocked(2));
	}

	[Fact]
	public void AMissingOrUnreadableSaveIsMadeAnew()
	{
		Scene.Load(1, () => { });
		// A missing file, or one holding text that is not a save, is replaced by a new save with
		// firstTime set, written as XML.
		Assert.False(File.Exists(File0));
		SaveAndLoad.Load();
		Assert.True(SaveAndLoad.savedGame[0].firstTime);
		Assert.True(File.Exists(File0));

		File.WriteAllText(File0, "not a save");
		SaveAndLoad.Load();
		Assert.True(SaveAndLoad.savedGame[0].firstTime);
		Assert.Contains("<GameStats>", File.ReadAllText(File0));
	}
}
