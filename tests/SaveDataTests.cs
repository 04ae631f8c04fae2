/*
 * Checks the stored player save: defaults on first run, a full round trip, and refusal of a save
 * that holds a different serialized type. Save and ProcessDataStorage work inside the per-test
 * folder set up by the Play base, so each test starts from an empty store.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using Xunit;

public class SaveDataTests : Play
{
	[Fact]
	public void FirstRunGetsANewPlayer()
	{
		PlayerData data = Save;
		Assert.Equal(1, data.currentLevel);
		Assert.Equal(6, data.totalChampionsNumber);
		Assert.True(((ChampionInfo)data.champions[0]).unlocked);
		Assert.False(((ChampionInfo)data.champions[1]).unlocked);
		Assert.True(data.musicOn && data.soundsOn);
		// Loading a first-run default does not create the save file.
		Assert.False(File.Exists(Application.persistentDataPath + "/playerInfo.dat"));
	}

	[Fact]
	public void SaveThenLoadGivesTheSameProgressBack()
	{
		PlayerData data = Save;
		data.currentLevel = 42;
		data.gold = 1234f * data.obfGold;
		data.soundsOn = false;
		((ChampionInfo)data.champions[3]).unlocked = true;
		((ChampionInfo)data.champions[3]).skillsLevels[2] = 4;
		Save = data;

		PlayerData loaded = Save;
		Assert.Equal(42, loaded.currentLevel);
		Assert.Equal(1234, Gold(loaded));
		Assert.False(loaded.soundsOn);
		Assert.True(((ChampionInfo)loaded.champions[3]).unlocked);
		Assert.Equal(4, ((ChampionInfo)loaded.champions[3]).skillsLevels[2]);
		// The round trip keeps gameSeed as well as the edited fields.
		Assert.Equal(data.gameSeed, loaded.gameSeed);
	}

	[Serializable]
	public class Intruder
	{
		public string command = "rm";
	}

	[Fact]
	public void ASaveHoldingAnotherTypeIsRefused()
	{
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream inner = new MemoryStream();
		bf.Serialize(inner, new Intruder());
		StringBuilder masked = new StringBuilder();
		// Each Base64 character of the serialized Intruder is XORed with 107. The resulting string
		// is then serialized into the save file.
		foreach (char c in Convert.ToBase64String(inner.ToArray())) masked.Append((char)(c ^ 107));
		using (FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat"))
			bf.Serialize(file, masked.ToString());

		// Load must throw rather than return the object, and the message must name Intruder.
		SerializationException e = Assert.Throws<SerializationException>(() => new ProcessDataStorage().Load());
		Assert.Contains("Intruder", e.Message);
	}
}
