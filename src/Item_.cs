/*
 * Holds the game's data types: one board piece's state (Item), fixed per-champion tables
 * (ChampionData), saved player progress (ChampionInfo, PlayerData), a store that writes and reads
 * that progress, and two structs for damage cells and skill animations. An Item has to go through
 * Initialize before HasEffect or PutEffect, because Initialize creates the effect arrays. Save
 * turns PlayerData into Base64 text, XORs every character with a key, and writes the result to
 * playerInfo.dat as a serialized string. Load runs the same steps in reverse, and SaveDataBinder
 * restricts which types can be rebuilt. The Animation struct has null arrays until Clear runs.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Item {

	/// <summary>
	/// Every field is public and is reset by Initialize, so reusing an Item object means calling
	/// Initialize again.
	/// </summary>
	public int ItemId;
	public GameObject itemObject, hpBarObject, itemFrameObject, flareAnimationObject;
	public int itemType;
	public int x,y;
	public float x_screen, y_screen;
	public bool selected;
	public bool match;
	public float minionHP, minionHPMax, minionDamage;
	public int minionType;

	public bool isMoving;
	public Vector3 startPoint;
	public Vector3 targetPoint;
	public float superMinionsHPMultiplier = 6f;
	public float megaMinionsHPMultiplier = 12f;

	/// <summary>
	/// effect and effectDuration are parallel three-slot arrays: effect holds an effect code, where
	/// 0 marks a free slot, and effectDuration holds the remaining turns for that slot.
	/// </summary>
	public int[] effect;
	public int[] effectDuration;
	public bool AOEDamagedCurrentTurn, DOTDamagedCurrentTurn;
	public int resource;
	public float shakeTill, shakeMagnitude;
	public int shakeType;
	public int jAdjacency, iAdjacency;
	public bool minionToImprove;
	public GameObject[] animationEffect;

   
	public Item () {}


	/// <summary>
	/// The row comes before the column in the parameters. Type 100 keeps its HP bar and skips frame
	/// setup, so itemFrameObject and flareAnimationObject stay unset for it. Types up to 3 get
	/// resource 1 with the red frame and flare, and higher types get resource 2 with the blue ones.
	/// </summary>
	public void Initialize(int id, int t_y, int t_x, int t_itemType, GameObject t_itemObject, int gameLevel) {
		ItemId = id;
		x = t_x;
		y = t_y;
		itemType = t_itemType;
		itemObject = t_itemObject;
		selected = false;
		hpBarObject = ServiceFuncs.getChildGameObject(itemObject, "HPBar");
		if (itemType != 100) {
			hpBarObject.SetActive(false);
			if( itemType <= 3 ) {
				resource = 1;
			}
			else {
				resource = 2;
			}
			
			if (resource == 1) {
				itemFrameObject = ServiceFuncs.getChildGameObject(itemObject, "frameRed");
				flareAnimationObject = ServiceFuncs.getChildGameObject(itemObject, "FlareRed");
			}
			if (resource == 2) {
				itemFrameObject = ServiceFuncs.getChildGameObject(itemObject, "frameBlue");
				flareAnimationObject = ServiceFuncs.getChildGameObject(itemObject, "FlareBlue");
			}
			if (resource == 1 || resource == 2) {
				itemFrameObject.SetActive(true);
			}
			else {
				itemFrameObject.SetActive(false);
			}					
		}
		match = false;
		isMoving = false;
		// Max HP grows by 1 for every five game levels. For example, gameLevel 12 gives 12/5f =
		// 2.4, which floors to 2, so the max is 7. gameLevel 4 gives 5.
		minionHPMax = 5f + Mathf.Floor(gameLevel / 5f);
		minionHP = minionHPMax;
		minionDamage = 1f;
		minionType = 1;
		AOEDamagedCurrentTurn = false;
		DOTDamagedCurrentTurn = false;
		shakeTill = 0f;
		shakeMagnitude = 0f;
		shakeType = 0;
		jAdjacency=0;
		iAdjacency=0;
		minionToImprove = false;
		effect = new int[3];
		effectDuration = new int[3];
		animationEffect = new GameObject[3];
	}
	
	/// <summary>
	/// Only slots with a positive duration count. With effect {2,0,0} and effectDuration {0,0,0},
	/// HasEffect(2) returns false.
	/// </summary>
	public bool HasEffect (int eff) {
		int i = 0;
		foreach (int value in effect) {
			if (value == eff && effectDuration[i]>0) { return true;} 
			i = i+1;
		}
		return false;
	}
	
	/// <summary>
	/// Fills the first slot whose effect code is 0. A slot whose duration has run down still blocks
	/// as long as its code is nonzero. When all three slots are taken, the call stores nothing and
	/// raises no error.
	/// </summary>
	public void PutEffect (int eff, int duration) {
		int i = 0;
		foreach (int value in effect) {
			if (value == 0) {  
				effect[i] = eff;
				effectDuration[i] = duration;
				break;
			}
			i = i+1;
		}
	}
	
}

/************ PLAYER DATA AND SAVING/LOADING **********/
public class ChampionData {

    /// <summary>
    /// id picks the row in every per-champion table below. The order matches championsNamesByOrder.
    /// </summary>
    public int id;
    public string name;
    public float aaDamageBase;
    /// <summary>
    /// An id outside 0 to 5 throws IndexOutOfRangeException in the constructor.
    /// </summary>
    string[] championsNamesByOrder = { "Ashe", "Malzahar", "Pantheon", "Fiddlesticks", "Lucian", "Sion" };
    public string[] skillsSprites;

    //Setting the values by characters
    public int[] skillsCD = { 4, 4, 6 };
    public int[] skillsMP = { 3, 3, 5 };
    public int[,] championsAALevels = {{3,4,5,6,7,8},{7,8,9,10,11,12},{11,12,13,14,15,16},{15,16,17,18,19,20},{19,20,21,22,23,24},{23,24,25,26,27,28}};
    public string[,] championsSkills = {
		{"Frost_Shot","Volley","Enchanted_Crystal_Arrow"},
		{"Call_of_the_Void","Malefic_Visions","Nether_Grasp"},
		{"Spear_Shot","Heartseeker_Strike","Grand_Skyfall"},
		{"Drain","DarkWind", "Crowstorm"},
		{"Piercing_Light","Ardent_Blaze", "The_Culling"},
		{"Roar_of_the_Slayer", "Decimating_Smash", "Unstoppable_Onslaught"}
	};
    public int[,] isSkillshot = { { 2, 0, 1 }, { 1, 2, 2 }, { 2, 0, 1 }, { 2, 0, 1 }, { 2, 1, 1 }, { 2, 1, 2 } };
    public string[,] championsSkillsDesc = {
        {"Deal *D* damage to minion and freeze it for 2 turns.", "Deal *D* damage to 3 random minions.", "Deal *D* damage to all minions on three lines and freeze them for 2 turns."},
        {"Mark selected horizontal line for 3 turns, every minion step in will suffer *D* damage.", "Deal *D* damage to minion every turn for 3 turns, if the target dies during this time, the curse goes onto a random minion.", "Deal *D* damage to minion and stun it for 3 turns."},
        {"Deal *D* damage to minion, the damage is doubled if the target have not full health.", "Deal *D* damage to 3 minions closest to the tower, the damage is doubled if the target have not full health.", "Deal *D* damage in target point and 1/2 of that damage in radius 2 around it."},
        {"Deal *D* damage to minion every turn during 7 turns.", "Deal *D* damage to 5 random minions.", "Deal *D* damage in target area every turn during 3 turns."},
        {"Deal *D* damage in line of four cells starting at the target minion. If skill damage two or more minions Lucian gains an attack point.", "Deal *D* damage in cross shaped area. If skill damage two or more minions Lucian gains an attack point.", "Fires 10 shots at selected vertical line each dealing *D* damage to the first enemy it collide with."},
        {"Toss a minion 5 cells back (2 for super and siege minions) dealing *D* damage to it and all minions it collide with.", "Deal *D* damage to all minions in the target area and stun them for 2 turns.", "Sion charges into selected minion, damaging all minions on his way for *D05* damage, then smash the target for *D* damage and 3 turns stun."}
    };
    /// <summary>
    /// The index order is [champion, skill, level], with five levels per skill. For example,
    /// [2,2,0] gives 50.
    /// </summary>
    public int[,,] championsSkillsDamage = {
		{{15,18,21,24,27},{8,10,12,14,16},{14,16,18,20,22}},
		{{17,19,21,23,25},{6,7,8,9,10},{45,60,75,90,105}},
		{{26,31,36,41,46},{18,22,26,30,34},{50,70,90,110,130}},
		{{10,14,18,22,24},{12,15,18,21,24},{30,40,50,60,70}},
		{{46,48,50,52,54},{47,49,51,53,55},{22,26,30,34,38}},
		{{56,58,60,62,65},{32,40,48,56,64},{100,140,180,220,260}}
	};
    /// <summary>
    /// championCost and championLevel are indexed by champion id. Champion 0 costs 0, matching the
    /// fact that it starts unlocked.
    /// </summary>
    public int[] championCost = { 0, 150, 200, 250, 300, 325 };
    public int[] championLevel = { 0, 50, 100, 150, 200, 250 };
    public int[] paramsLevelsMax = {5,12,9,3};
    
    public ChampionData (int t_id) {
        id = t_id;
        name = championsNamesByOrder[id];
        // For example, id 3 gives a base auto-attack damage of 30.
        aaDamageBase = id*10;
	}
	
}

/// <summary>
/// The Serializable attribute is what lets BinaryFormatter store this type inside PlayerData's
/// Hashtable.
/// </summary>
[Serializable]
public class ChampionInfo {
    public int id;
    public bool unlocked;
	public int aaPool;
	public int manaMax, manaStart, manaCurrent;
	//params levels: (0 - AA; 1 - W; 2 - E; 3 - R
	public int[] skillsLevels = {1,0,0},
		skillsOnCD = new int[3],
		paramsLevels = new int[4];

    /// <summary>
    /// Field initializers run for each instance, so setting skillsLevels[1] changes only this
    /// object's array. Only champion 0 starts unlocked, with its second skill already at level 1.
    /// </summary>
    public ChampionInfo (int t_id) {
        id = t_id;
		if (id==0) { skillsLevels[1] = 1;}
		aaPool = 3;
		manaMax = 3;
		manaStart = 0;
		manaCurrent = manaStart;
		if (id == 0) { unlocked = true;}
        else {unlocked = false;}
	}
}

[Serializable]
public class PlayerData {
	public int currentLevel;
    public float gold;
	public int activeElixir;
	public float obfGold;
	public bool musicOn;
	public bool soundsOn;
	public float totalCoinsBought;
	public int activeChampionId;
	public int totalChampionsNumber;
	public int gameSeed;
	public int reseveParam1;
	public float reseveParam2;
    //it's not a regular generic list or array where you could use foreach to sort through the content.
    public Hashtable champions = new Hashtable();

    /// <summary>
    /// Builds fresh defaults and one ChampionInfo per champion. When persistentSave is non-null,
    /// only the music and sound flags, totalCoinsBought and obfGold carry over, and gold is set
    /// from totalCoinsBought. Everything else is reset. Load passes null when no save file exists.
    /// </summary>
    public PlayerData (PlayerData persistentSave) {
		currentLevel = 1;
		gold = 100000000;
		activeChampionId = 0;
        activeElixir = 0;
		// The int overload excludes its upper bound, so the seed falls between 100 and 999999.
		gameSeed = UnityEngine.Random.Range (100, 1000000);
		totalChampionsNumber = 6;
		// The float overload includes both ends, so the result is in 1 to 10.
		obfGold = UnityEngine.Random.Range (1f, 10f);
		reseveParam1 = 0;
		reseveParam2 = 0;
        for (int j = 0; j < totalChampionsNumber; j++) {
            champions[j] = new ChampionInfo(j);
        }
		if (persistentSave != null) {
			musicOn = persistentSave.musicOn;
			soundsOn = persistentSave.soundsOn;
			totalCoinsBought = persistentSave.totalCoinsBought;
			gold = persistentSave.totalCoinsBought;
			obfGold = persistentSave.obfGold;
		}
		else {
			musicOn = true;
			soundsOn = true;
			totalCoinsBought = 0;
		}
		
    }

}


public class ProcessDataStorage {
	
	String str;
	/// <summary>
	/// One formatter handles both the inner PlayerData payload and the outer string, so the binder
	/// applies to both reads.
	/// </summary>
	System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
	/// <summary>
	/// Each character is XORed with this key. XORing twice restores the original, so one method
	/// serves for both encrypting and decrypting.
	/// </summary>
	int key = 107;
	
	public ProcessDataStorage() {
		bf.Binder = new SaveDataBinder();
	}
	public void Save(PlayerData gameSaveData) {
		SetEnvironmentVariables();
		using System.IO.FileStream file = System.IO.File.Create(Application.persistentDataPath + "/playerInfo.dat");
		// Serialize to Base64 first and XOR second. Load undoes these steps in the opposite order.
		str = serializeStr(gameSaveData);
		str = EncryptDecrypt (str);
		bf.Serialize (file, str); 
		file.Close();
		
	}

	
	public PlayerData Load() {
		
		SetEnvironmentVariables();
		// When no file exists, the caller gets fresh defaults from PlayerData(null).
		if (System.IO.File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
			using System.IO.FileStream file = System.IO.File.Open(Application.persistentDataPath + "/playerInfo.dat", System.IO.FileMode.Open); 
			// The cast throws if the file's top-level object is not a string.
			str = (String) bf.Deserialize (file);
			file.Close();
			// After XORing back, the text should be Base64 again. Convert.FromBase64String throws
			// a FormatException if the file was altered or cut short.
			str = EncryptDecrypt (str);
			return deserializeStr (str);
		}
		else {
			return new PlayerData(null);
		} 
	}
	
//Serialization methods
	private String serializeStr (PlayerData serializableObject) {
		//serializing object & converting strea to string (Base64Bytes)
		System.IO.MemoryStream ms = new System.IO.MemoryStream();
		bf.Serialize(ms, serializableObject);
		return Convert.ToBase64String(ms.ToArray());
	}
	
	private PlayerData deserializeStr (String base64String) {
		// deserializing existing file
		// string to stream
		System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String(base64String));
		return (PlayerData) bf.Deserialize (ms);
	}
	
//ENCRYPT/DECRYPT METHOD
	private string EncryptDecrypt(string textToEncrypt)
    {
		// Works one character at a time, so the output has the same length as the input. For
		// example, 'A' (65) XOR 107 gives 42 ('*'), and XORing again gives 65.
		StringBuilder inSb = new StringBuilder(textToEncrypt);
		StringBuilder outSb = new StringBuilder(textToEncrypt.Length);
		char c, x;
		for (int i = 0; i < textToEncrypt.Length; i++) {
			c = inSb[i];
			x = (char)(c ^ key);
			outSb.Append(x);
		}
		return outSb.ToString();
	}

	//Setting env. variable to avoid stub exceptions for Unity 5.3
	private void SetEnvironmentVariables()
	{
		// This runs before every Save and Load, so the variable is set even if it was cleared in
		// between.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}

	//Only the save data types may be restored from the file
	private sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder {
		/// <summary>
		/// assemblyName is ignored. The three save types are matched by full name. After that, only
		/// primitives, strings, object arrays and arrays of primitives are allowed. Any other type
		/// throws, which aborts the whole Deserialize call.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName) {
			if (typeName == typeof(PlayerData).FullName) { return typeof(PlayerData); }
			if (typeName == typeof(ChampionInfo).FullName) { return typeof(ChampionInfo); }
			if (typeName == typeof(Hashtable).FullName) { return typeof(Hashtable); }
			// Type.GetType with a bare name resolves only types in the calling assembly or
			// mscorlib. Anything else comes back null and is rejected.
			Type type = Type.GetType(typeName);
			if (type != null && (type.IsPrimitive || type == typeof(string) || type == typeof(object[])
				|| (type.IsArray && type.GetElementType().IsPrimitive))) {
				return type;
			}
			throw new System.Runtime.Serialization.SerializationException("Unexpected type in save data: " + typeName);
		}
	}
    
}

/************ VARIOS STRUCTS AND OBJECTS **********/
//Struct for Damage Field
public struct FieldPoint {
	/// <summary>
	/// FieldPoint is a struct, so calling ClearPoint or SetPoint on a copy, such as a value
	/// returned from a List indexer, leaves the stored element unchanged. Calling them on an array
	/// element changes it in place.
	/// </summary>
	public int damage;
	public int effect;
	public int turns;
	
	public void ClearPoint(){
		damage = 0;
		effect = 0;
		turns = 0;
	}
	public void SetPoint(int c_damage, int c_effect, int c_turns) {
		damage = c_damage;
		effect = c_effect;
		turns = c_turns;
	}

}

//Struct for animation object
public struct Animation {
	public int skill;
	public int[,] targets;
	public bool inProgress;
	public int targetsCounter;
	public GameObject[] animationObjects;
	public Vector3[] startPositions, targetsPositions;
	public float[]  magnitudes, distances, rotationAngles;
	public int targetsSequence;
	public float duration;
	public bool persistent; //targets - AOE or separate for each target
	public bool targetMinionDied;
	/// <summary>
	/// Clear allocates the five-slot arrays and the 5x2 targets grid. It also sets every start
	/// position to (0,-4,-5). Until Clear runs, a default Animation has null arrays.
	/// </summary>
	public void Clear () {
		skill = 0;
		targets = new int[5,2];
		inProgress = false;
		targetsCounter = 0;
		animationObjects = new GameObject[5];
		startPositions =  new Vector3[5] {new Vector3(0,-4,-5),new Vector3(0,-4,-5),new Vector3(0,-4,-5),new Vector3(0,-4,-5),new Vector3(0,-4,-5)};
		targetsPositions = new Vector3[5];
		magnitudes =  new float[5];
		distances = new float[5];
		rotationAngles = new float[5];
		duration = 0f;
		persistent = false;
		targetsSequence = 0;
		targetMinionDied = false;
	}
}
