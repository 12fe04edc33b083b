/*
 * Keeps game progress in one GameStats record, serialized as an XML list under
 * Application.persistentDataPath. Load must run before anything reads savedGame[0]; if the file is
 * missing or unreadable, it writes a fresh record. Every setter follows the same order: point
 * GameStats.current at savedGame[0], change one field, Save, then Load. Load replaces savedGame
 * with a newly deserialized list, so savedGame[0] reflects the change.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public static class SaveAndLoad {
	/// <summary>
	/// Holds at most one element after Save. It stays empty until Load or Save has run, and
	/// indexing it before then throws.
	/// </summary>
	public static List<GameStats> savedGame = new List<GameStats>();
	private static string fileName = "/78cf3449b0358a93fb3cd2c64f0c7574.gd"; 
	public static void Save()
	{
		savedGame.Clear ();
		savedGame.Add(GameStats.current);

		XmlSerializer serializer = new XmlSerializer(typeof(List<GameStats>));
		//Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located

		FileStream file = File.Create (Application.persistentDataPath + fileName);
		serializer.Serialize(file, savedGame);
		file.Close();
	}
	public static void Load()
	{
		Debug.Log (Application.persistentDataPath);

		if(File.Exists(Application.persistentDataPath + fileName)) 
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<GameStats>));
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTD processing is prohibited and no resolver is set, so the reader follows no
			// document type definitions or external references in the save file.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open);
			XmlReader reader = XmlReader.Create(file, settings);
			bool loaded = true;
			try {
				savedGame = (List<GameStats>)serializer.Deserialize(reader);
			} catch (System.InvalidOperationException) {
				loaded = false;
			}
			reader.Close();
			file.Close();
			// Unreadable data is overwritten with a default record, and the second Load reads back
			// that newly written file.
			if(!loaded){
				GameStats.current=new GameStats();
				Save();
				Load();
			}
		}else{
			GameStats.current=new GameStats();
			Save();
			Load();
		}
	}
    public static void firstTimePlay()
    {
        GameStats.current = new GameStats();
        GameStats.current = SaveAndLoad.savedGame[0];
        GameStats.current.firstTime = false;
        Save();
        Load();
    }

    public static void SetDoNotShowRate()
    {
        GameStats.current = new GameStats();
        GameStats.current = SaveAndLoad.savedGame[0];
        GameStats.current.DoNotShowRateDialog = true;
        Save();
        Load();
    }
    public static void SetDoneRating()
    {
        GameStats.current = new GameStats();
        GameStats.current = SaveAndLoad.savedGame[0];
        GameStats.current.DoneRating = true;
        Save();
        Load();
    }

    public static void SetLastTimeFreeCoinsButtonClick(ulong time)
    {
        GameStats.current = new GameStats();
        GameStats.current = SaveAndLoad.savedGame[0];
        GameStats.current.LastFreeCoinsClick = time;
        Save();
        Load();
    }

    public static void SetintroducedPowerButtonTrue()
    {
        GameStats.current = new GameStats();
        GameStats.current = SaveAndLoad.savedGame[0];
        GameStats.current.introducedPowerButtonBool = true;
        Save();
        Load();
    }
    # region Power
    public static bool IsPowerUnlocked(int powerSeq)
    {
        // powerSeq is offset by 2 into a five-element array, so only 2 through 6 are valid. For
        // example, powerSeq 4 reads index 2, and values outside that range throw
        // IndexOutOfRangeException.
        if (savedGame[0].UnlockedPowers[powerSeq-2])
        {
            return true;
        }

        return false;
    }
    public static void UnlockPower(int powerSeq)
    {
        // Writes to disk only while the power is still locked, so collecting an unlocked power
        // again causes no save.
        if (!IsPowerUnlocked(powerSeq))
        {
            GameStats.current = new GameStats();
            GameStats.current = SaveAndLoad.savedGame[0];
            GameStats.current.UnlockedPowers[powerSeq - 2] = true;
            Save();
            Load();
        }
    }

    #endregion
    /// <summary>
    /// Serializable record of all stored progress, written through its public fields. The
    /// parameterless constructor sets the defaults for a new or reset save: firstTime true and
    /// every power locked.
    /// </summary>
    [System.Serializable]
	public class GameStats{
		public static GameStats current;
		public int[] ScorePoints=new int[10];
		public int[] LevelStars=new int[10];
		public bool[] UnlockedPowers = new bool[5];
		public int CollectedCoins;
		public bool firstTime;
        public bool DoNotShowRateDialog;
        public bool DoneRating;
        public ulong LastFreeCoinsClick;
        public bool introducedPowerButtonBool;
		public GameStats(){
			for (int i = 0; i < ScorePoints.Length; i++) {
				ScorePoints [i] = 0;
				LevelStars [i] = 0;
				CollectedCoins = 0;
				firstTime=true;
                DoNotShowRateDialog = false;
                DoneRating=false;
                LastFreeCoinsClick = 0;
                introducedPowerButtonBool = false;
            }
			for (int i = 0; i < UnlockedPowers.Length; i++) {
				UnlockedPowers [i] = false;
			}
		}
	}
}
