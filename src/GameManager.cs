/*
 * Keeps scores, coins, high scores, settings, weapon unlock and use flags, and tutorial flags in
 * one persistent singleton, GM. Awake applies default settings, loads playerInfo.dat over them,
 * repairs the weapon arrays and saves at once. Save and Load convert to and from PlayerData with
 * BinaryFormatter, and loading goes through PlayerDataBinder. SlowDown and Update run timed slow
 * motion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {

	public static GameManager GM;

	public int ChopScore;
	public int SmashScore;
	public int KnifeScore;
	public int Coins;

	public int ChopItHigh;
	public int SmashItHigh;
	public int KnifeItHigh;

	public bool Ads = true;
	public bool ExtraLife;

	public bool Music = true;
	public bool Sound = true;
	public bool Vibration = true;
	public bool Emoji = true;

	public bool[] CutWeaponUnlock = new bool[] { true, false, false, false, false, false, false };
	public bool[] CutWeaponUsed = new bool[] { true, false, false, false, false, false, false };

	public bool[] SmashWeaponUnlock = new bool[] { true, false, false, false, false, false, false, false };
	public bool[] SmashWeaponUsed = new bool[] { true, false, false, false, false, false, false, false };

	public bool[] KnifeWeaponUnlock = new bool[] { true, false, false, false, false };
	public bool[] KnifeWeaponUsed = new bool[] { true, false, false, false, false };

	public bool TutorialChop;
	public bool TutorialSmash;
	public bool TutorialKnife;

	public float Speed;

	public float Timer;
	public bool Slow;

	public DateTime Last;

	/// <summary>
	/// Destroy is deferred, so a duplicate instance still runs the rest of Awake, loading and
	/// saving the same file.
	/// </summary>
	private void Awake()
	{
		MakeSingleton();
		Ads = true;
		Music = true;
		Sound = true;
		Vibration = true;
		Emoji = true;
		Load();

		// An array whose length differs from its weapon count (7 chop, 8 smash, 5 knife) is reset
		// to only the first weapon, which discards that array's saved flags.
		if(CutWeaponUnlock.Length != 7)
		{
			CutWeaponUnlock = new bool[] { true, false, false, false, false, false, false };
		}
		if (CutWeaponUsed.Length != 7)
		{
			CutWeaponUsed = new bool[] { true, false, false, false, false, false, false };
		}

		if (SmashWeaponUnlock.Length != 8)
		{
			SmashWeaponUnlock = new bool[] { true, false, false, false, false, false, false, false };
		}
		if (SmashWeaponUsed.Length != 8)
		{
			SmashWeaponUsed = new bool[] { true, false, false, false, false, false, false, false };
		}

		if (KnifeWeaponUnlock.Length != 5)
		{
			KnifeWeaponUnlock = new bool[] { true, false, false, false, false };
		}
		if (KnifeWeaponUsed.Length != 5)
		{
			KnifeWeaponUsed = new bool[] { true, false, false, false, false };
		}

		Save();
		
	}

	void MakeSingleton()
	{
		if (GM != null)
		{
			Destroy(gameObject);
		}
		else
		{
			GM = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// File.Create replaces the file. Only high scores are stored, not current scores, so each Save
	/// first folds in a better score: SmashScore 12 over SmashItHigh 9 writes 12.
	/// </summary>
	public void Save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");
		PlayerData data = new PlayerData();


		if(ChopScore >= ChopItHigh)
        {
			ChopItHigh = ChopScore;
		}
		if (SmashScore >= SmashItHigh)
        {
			SmashItHigh = SmashScore;
		}
		if (KnifeScore >= KnifeItHigh)
        {
			KnifeItHigh = KnifeScore;
		}

		data.ChopItHigh = ChopItHigh;
		data.SmashItHigh = SmashItHigh;
		data.KnifeItHigh = KnifeItHigh;
		data.Coins = Coins;
		data.Ads = Ads;
		data.Music = Music;
		data.Sound = Sound;
		data.Vibration = Vibration;
		data.Emoji = Emoji;
		data.SmashWeaponUsed = SmashWeaponUsed;
		data.SmashWeaponUnlock = SmashWeaponUnlock;
		data.CutWeaponUnlock = CutWeaponUnlock;
		data.CutWeaponUsed = CutWeaponUsed;
		data.KnifeWeaponUnlock = KnifeWeaponUnlock;
		data.KnifeWeaponUsed = KnifeWeaponUsed;

		data.TutorialKnife = TutorialKnife;
		data.TutorialChop = TutorialChop;
		data.TutorialSmash = TutorialSmash;

		data.Last = Last;
		bf.Serialize(file, data);
		file.Close();
	}

	public void Load()
	{
		// With no file, the defaults from Awake stay in place.
		if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// The binder refuses any type except PlayerData, bool[] and DateTime.
			bf.Binder = new PlayerDataBinder();
			FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
			PlayerData data;
			try
			{
				data = (PlayerData)bf.Deserialize(file);
			}
			catch (SerializationException)
			{
				// A refused or broken file is not loaded; Awake then saves the current values over it.
				return;
			}
			finally
			{
				file.Close();
			}

			ChopItHigh = data.ChopItHigh;
			SmashItHigh = data.SmashItHigh;
			KnifeItHigh = data.KnifeItHigh;
			Coins = data.Coins;
			Ads = data.Ads;
			Music = data.Music;
			Sound = data.Sound;
			Vibration = data.Vibration;
			Emoji = data.Emoji;
			CutWeaponUnlock = data.CutWeaponUnlock;
			SmashWeaponUnlock = data.SmashWeaponUnlock;
			CutWeaponUsed = data.CutWeaponUsed;
			SmashWeaponUsed = data.SmashWeaponUsed;
			KnifeWeaponUnlock = data.KnifeWeaponUnlock;
			KnifeWeaponUsed = data.KnifeWeaponUsed;

			TutorialKnife = data.TutorialKnife;
			TutorialChop = data.TutorialChop;
			TutorialSmash = data.TutorialSmash;

			Last = data.Last;
		}
	}

	/// <summary>
	/// Calling again restarts the count. Time.deltaTime is scaled by 0.6 here, so 10 timer seconds
	/// last about 16.7 real seconds.
	/// </summary>
	public void SlowDown()
    {
		Time.timeScale = 0.6f;
		Slow = true;
		Timer = 10f;
    }

	private void Update()
	{
		if (Slow)
		{
			Timer -= Time.deltaTime;
			if (Timer <= 0)
			{
				Slow = false;
			}
		}
		if (!Slow)
		{
			// Outside slow motion the time scale is set back to 1 every frame.
			Time.timeScale = 1;
		}
	}
}

/// <summary>
/// Matches only on the full type name and ignores the assembly name; any other name throws
/// SerializationException.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		if (typeName == typeof(PlayerData).FullName)
		{
			return typeof(PlayerData);
		}
		if (typeName == typeof(bool[]).FullName)
		{
			return typeof(bool[]);
		}
		if (typeName == typeof(DateTime).FullName)
		{
			return typeof(DateTime);
		}
		throw new SerializationException("Unexpected type in save file: " + typeName);
	}
}

/// <summary>
/// The saved shape. BinaryFormatter stores fields by name, so renaming one stops older files from
/// filling it.
/// </summary>
[Serializable]
class PlayerData
{
	public int Coins;

	public int ChopItHigh;
	public int SmashItHigh;
	public int KnifeItHigh;

	public bool Ads;

	public bool Music;
	public bool Sound;
	public bool Vibration;
	public bool Emoji;

	public bool TutorialChop;
	public bool TutorialSmash;
	public bool TutorialKnife;

	public bool[] CutWeaponUnlock ;
	public bool[] CutWeaponUsed;

	public bool[] SmashWeaponUnlock;
	public bool[] SmashWeaponUsed;

	public bool[] KnifeWeaponUnlock;
	public bool[] KnifeWeaponUsed;

	public DateTime Last;
}
