/*
 * Runs whole battles of the Main scene and checks the board, the counters, the skills and the end
 * of a level through what the Play base shows. Fight writes the save and starts the scene. Moves
 * go in as typed commands, with Px turning board cells into screen pixels, and Settle then runs
 * frames until the board waits again. The board helpers read item types into a grid indexed [row,
 * column] from 1. MakeMinion, Craft and Match write straight into MainController's items to set up
 * cases that a random board rarely gives.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// The itemType that marks a minion cell.
	/// </summary>
	const int Minion = 100;

	static MainController Battle { get { return The<MainController>(); } }

	/// <summary>Starts a battle at the level with the champion, its skill levels and the elixir.</summary>
	static MainController Fight(int level, int champion = 0, int elixir = 0, int[] skills = null, int aaLevel = 0, int seed = 4242)
	{
		// Fight edits a copy of the save and writes it back before the scene starts, so the battle
		// reads the level, seed, champion and elixir set here; several tests loop over the seed to
		// get other boards.
		PlayerData data = Save;
		data.currentLevel = level;
		data.gameSeed = seed;
		data.activeChampionId = champion;
		data.activeElixir = elixir;
		data.gold = 100 * data.obfGold;
		ChampionInfo info = (ChampionInfo)data.champions[champion];
		info.unlocked = true;
		// paramsLevels[0] takes aaLevel, and skills, when given, replace the skill levels as a
		// whole array.
		info.paramsLevels[0] = aaLevel;
		if (skills != null) info.skillsLevels = skills;
		Save = data;
		Start("Main");
		return Battle;
	}

	static string Px(int i, int j)
	{
		// Inverts the stub camera's ScreenToWorldPoint for a camera at the origin with 0.01375
		// world units per pixel around the 480 x 800 screen's centre: cell (1, 1) at world
		// (-2.798, -2.24) gives 240 - 203.49 and 400 - 162.91, printed as "37 237". Cells far
		// beyond the board, such as 500, give pixels far off the screen.
		return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", 240 + (-2.798 + 0.93 * (i - 1)) / 0.01375, 400 + (-2.24 + 0.93 * (j - 1)) / 0.01375);
	}

	/// <summary>
	/// A drag runs from one cell's pixel to another's and then lets the board settle; Tap is a drag
	/// that starts and ends on the same cell.
	/// </summary>
	static string Drag(int i1, int j1, int i2, int j2) { return Type("drag " + Px(i1, j1) + " " + Px(i2, j2)) + Settle(); }

	static string Tap(int i, int j) { return Drag(i, j, i, j); }

	/// <summary>Runs frames until the board waits for input again.</summary>
	static string Settle()
	{
		string output = "";
		MainController mc = Battle;
		// At most 900 frames. The loop stops once actionState is zero or below and none of
		// animations 1 to 3 is running (persistent ones are not counted), and it returns what the
		// frames printed.
		for (int k = 0; k < 900; k++)
		{
			bool animating = false;
			for (int a = 1; a < 4; a++) animating |= mc.animations[a].inProgress && !mc.animations[a].persistent;
			if (mc.actionState <= 0 && !animating) break;
			output += Type("frames 1");
		}
		return output;
	}

	static int[,] Types(MainController mc)
	{
		// Row 0 and column 0 stay zero; rows 1 to 20 and columns 1 to 7 mirror items, so t[j, i]
		// is the type at column i, row j.
		int[,] t = new int[21, 8];
		for (int j = 1; j <= 20; j++) for (int i = 1; i <= 7; i++) t[j, i] = mc.items[j, i].itemType;
		return t;
	}

	static bool HasLine(int[,] t, int rows)
	{
		// A line is three equal types across columns i to i + 2 or up rows j to j + 2 within the
		// given rows; minions count like any other type.
		for (int j = 1; j <= rows; j++) for (int i = 1; i <= 7; i++)
		{
			if (i <= 5 && t[j, i + 1] == t[j, i] && t[j, i + 2] == t[j, i]) return true;
			if (j <= rows - 2 && t[j + 1, i] == t[j, i] && t[j + 2, i] == t[j, i]) return true;
		}
		return false;
	}

	/// <summary>A swap of two neighbouring items, none a minion, that makes a line, or that makes none.</summary>
	static int[] FindSwap(MainController mc, bool makesLine)
	{
		int[,] t = Types(mc);
		// Only the lower nine rows are searched. d = 0 pairs a cell with its right neighbour and d
		// = 1 with the one above. Each candidate is swapped in the copy, tested with HasLine and
		// swapped back, and the first whose result matches makesLine comes back as {i, j, i2, j2};
		// the result is null when none does.
		for (int j = 1; j <= 9; j++) for (int i = 1; i <= 7; i++)
			for (int d = 0; d < 2; d++)
			{
				int i2 = i + 1 - d, j2 = j + d;
				if (i2 > 7 || j2 > 9 || t[j, i] == Minion || t[j2, i2] == Minion) continue;
				int a = t[j, i];
				t[j, i] = t[j2, i2];
				t[j2, i2] = a;
				bool line = HasLine(t, 9);
				t[j2, i2] = t[j, i];
				t[j, i] = a;
				if (line == makesLine) return new int[] { i, j, i2, j2 };
			}
		return null;
	}

	static string PlayTurn(MainController mc, bool makesLine = true)
	{
		// When no swap of the asked kind exists, a swap of the other kind is played.
		int[] s = FindSwap(mc, makesLine) ?? FindSwap(mc, !makesLine);
		return Drag(s[0], s[1], s[2], s[3]);
	}

	static List<int[]> Minions(MainController mc, int rows = 9)
	{
		List<int[]> found = new List<int[]>();
		// Cells come back as {column, row}, scanned from the bottom row up and left to right.
		for (int j = 1; j <= rows; j++) for (int i = 1; i <= 7; i++) if (mc.items[j, i].itemType == Minion) found.Add(new int[] { i, j });
		return found;
	}

	/// <summary>Turns the item at (i, j) into a plain minion, as a new minion is made at the top.</summary>
	static Item MakeMinion(MainController mc, int i, int j)
	{
		Item item = mc.items[j, i];
		// Keeps the item's id and game object, so the cell keeps the same Item object and
		// references taken to it earlier now point at the minion.
		item.Initialize(item.ItemId, j, i, Minion, item.itemObject, mc.gameSaveData.currentLevel);
		return item;
	}

	/// <summary>
	/// Alpha is set to 255 and each channel is rounded to a byte, so a colour can be compared as
	/// whole numbers such as (35, 210, 10).
	/// </summary>
	static Color32 Color32Of(Color c) { return new Color32((byte)Mathf.RoundToInt(c.r * 255), (byte)Mathf.RoundToInt(c.g * 255), (byte)Mathf.RoundToInt(c.b * 255), 255); }

	[Fact]
	public void TheLevelIsSetUpFromTheSave()
	{
		string[,] levels = {
			{ "1", "Level 1: Destroy 3 minions" }, { "2", "Level 2: Destroy 5 minions" }, { "12", "Level 12: Hold on 9 turns" },
			{ "14", "Level 14: Collect 3" }, { "15", "Level 15: Destroy 3 super minions" }, { "20", "Level 20: Destroy a siege minion" },
			{ "71", "Level 71: Destroy 10 minions" }
		};
		for (int k = 0; k < levels.GetLength(0); k++)
		{
			MainController mc = Fight(int.Parse(levels[k, 0]));
			// Of these levels only the fourth, level 14, has a collect goal and so shows its icon;
			// every board must start with no line over all 20 rows and at least one minion.
			Assert.Equal(levels[k, 1], TextOf("textTask"));
			Assert.Equal(k == 3, Shown("itemsToCollectIcon"));
			Assert.False(HasLine(Types(mc), 20));
			Assert.NotEmpty(Minions(mc, 20));
		}
		// These counters are read from the last battle of the loop, level 71.
		Assert.Equal("Turn: 1", TextOf("textTurn"));
		Assert.Equal("0/3", TextOf("textAttack"));
		Assert.Equal("Mana: 0/3", TextOf("textMana"));
		Assert.Equal("10", TextOf("textTowerDurability"));
		for (int i = 0; i < 4; i++) Assert.False(Interactable("buttonSkill" + i));

		// The stub's systemLanguage maps zh-CN to simplified Chinese, so the mana label comes out
		// translated.
		CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
		Fight(11);
		Assert.Equal("法力: 0/3", TextOf("textMana"));
	}

	[Fact]
	public void TheCollectIconTakesTheFrameOfItsItem()
	{
		bool sawItem4 = false, sawRed = false;
		// Tries seeds on level 7 until one has given a Mana4 icon and one an icon named Attack...;
		// icons starting with Attack must show the red frame, and all others the blue one.
		for (int seed = 1; seed < 300 && !(sawItem4 && sawRed); seed++)
		{
			MainController mc = Fight(7, seed: seed);
			string sprite = mc.itemsToCollectIcon.sprite.name;
			bool red = sprite.StartsWith("Attack");
			Assert.Equal(red, Shown("ImageItemToCollectFrameRed"));
			Assert.Equal(!red, Shown("ImageItemToCollectFrameBlue"));
			sawItem4 |= sprite == "Mana4";
			sawRed |= red;
		}
		Assert.True(sawItem4 && sawRed);
	}

	[Fact]
	public void ElixirsApplyToTheLevel()
	{
		Fight(11, elixir: 1);
		// Elixir 1 starts the level with full attacks and mana, which unlocks the first three
		// skill buttons but not the fourth.
		Assert.Equal("3/3", TextOf("textAttack"));
		Assert.Equal("Mana: 3/3", TextOf("textMana"));
		Assert.True(Interactable("buttonSkill0") && Interactable("buttonSkill1") && Interactable("buttonSkill2"));
		Assert.False(Interactable("buttonSkill3"));

		MainController mc = Fight(11, elixir: 2);
		// With elixir 2, the first skill shows a cost of 2 and the champion data a cooldown of 3.
		Assert.Equal("2", TextOf("skillsMPs0"));
		Assert.Equal(3, mc.activeChampionData.skillsCD[0]);

		mc = Fight(11, elixir: 3);
		// With elixir 3, up to 20 turns are played until an attack is available, and a tap on a
		// minion must then take exactly 5 HP.
		for (int turn = 0; turn < 20 && TextOf("textAttack").StartsWith("0/"); turn++) PlayTurn(mc);
		int[] m = Minions(mc)[0];
		Item target = mc.items[m[1], m[0]];
		float hp = target.minionHP;
		Tap(m[0], m[1]);
		Assert.Equal(hp - 5f, target.minionHP);
	}

	[Fact]
	public void ASwapThatMakesALineScoresAndOneThatMakesNoneStillEndsTheTurn()
	{
		MainController mc = Fight(11);
		Assert.Contains("Turn: 1", TextOf("textTurn"));
		int[] m = Minions(mc)[0];
		int[] s = FindSwap(mc, true);
		// The neighbour is to the right unless the minion is in column 7 or a minion sits there,
		// and to the left otherwise. A swap that moves a minion does not end the turn, and neither
		// does a drag off the board.
		int ni = m[0] < 7 && mc.items[m[1], m[0] + 1].itemType != Minion ? m[0] + 1 : m[0] - 1;
		Drag(m[0], m[1], ni, m[1]);
		Drag(500, 500, 500, 420);
		Assert.Equal("Turn: 1", TextOf("textTurn"));

		Item a = mc.items[s[1], s[0]], b = mc.items[s[3], s[2]];
		Drag(s[0], s[1], s[2], s[3]);
		Assert.Equal("Turn: 2", TextOf("textTurn"));
		// One of the two swapped items was matched, so its object is gone. Afterwards no line is
		// left, and every item on all 20 rows must stand at its grid spot, 0.93 apart from
		// (-2.798, -2.24), with minions at z -1 and other items at 0.
		Assert.True(a.itemObject == null || b.itemObject == null);
		Assert.True(TextOf("textAttack") != "0/3" || TextOf("textMana") != "Mana: 0/3");
		Assert.False(HasLine(Types(mc), 9));
		for (int j = 1; j <= 20; j++)
			for (int i = 1; i <= 7; i++)
				Assert.True(mc.items[j, i].itemObject.transform.position == new Vector3(-2.798f + 0.93f * (i - 1), -2.24f + 0.93f * (j - 1), mc.items[j, i].itemType == Minion ? -1f : 0f));

		// A swap that makes no line still ends the turn, and the moved item keeps its object.
		s = FindSwap(mc, false);
		a = mc.items[s[1], s[0]];
		Drag(s[0], s[1], s[2], s[3]);
		Assert.Equal("Turn: 3", TextOf("textTurn"));
		Assert.True(a.itemObject != null);

		// A diagonal drag is not a swap, so the turn count stays at 3.
		Drag(s[0], s[1], s[0] + 1, s[1] + 1);
		Assert.Equal("Turn: 3", TextOf("textTurn"));
	}

	[Fact]
	public void MinionsStepTowardTheTowerHitItAndNewOnesComeIn()
	{
		MainController mc = Fight(11);
		// rows maps each minion of the lower nine rows to its row; first holds every minion on the
		// board, so newcomers can be told apart later.
		Dictionary<Item, int> rows = new Dictionary<Item, int>();
		foreach (int[] m in Minions(mc)) rows[mc.items[m[1], m[0]]] = m[1];
		HashSet<Item> first = new HashSet<Item>();
		foreach (int[] m in Minions(mc, 20)) first.Add(mc.items[m[1], m[0]]);
		PlayTurn(mc, false);
		foreach (int[] m in Minions(mc))
		{
			Item item = mc.items[m[1], m[0]];
			// After a turn, each tracked minion must be lower than before, or be waiting at row 1
			// or on top of another minion.
			if (rows.ContainsKey(item)) Assert.True(m[1] < rows[item] || m[1] == 1 || mc.items[m[1] - 1, m[0]].itemType == Minion);
		}

		// Up to 40 turns are played until a minion hits the tower. At durability 9 the counter
		// must turn (35, 210, 10), and in any case its green must no longer be the 255 of white.
		for (int turn = 0; turn < 40 && TextOf("textTowerDurability") == "10"; turn++) PlayTurn(mc);
		int durability = int.Parse(TextOf("textTowerDurability"));
		Assert.InRange(durability, 0, 9);
		Color32 colour = Color32Of(Find("textTowerDurability").GetComponent<Text>().color);
		if (durability == 9) Assert.Equal((35, 210, 10), (colour.r, colour.g, colour.b));
		Assert.NotEqual((byte)255, colour.g);
		bool newcomer = false;
		foreach (int[] m in Minions(mc, 20)) newcomer |= !first.Contains(mc.items[m[1], m[0]]);
		Assert.True(newcomer);
	}

	[Fact]
	public void MinionsStepUnlessFrozenStunnedOrBlocked()
	{
		MainController mc = null;
		List<int> free = new List<int>();
		// Seeds are tried until four columns have no minion in rows 1 to 8, so the minions placed
		// below meet no others.
		for (int seed = 1; free.Count < 4; seed++)
		{
			mc = Fight(11, seed: seed);
			free.Clear();
			for (int i = 1; i <= 7; i++)
			{
				bool clear = true;
				for (int j = 1; j <= 8; j++) clear &= mc.items[j, i].itemType != Minion;
				if (clear) free.Add(i);
			}
		}
		// In one column a minion sits at row 1 with another just above it. Three more sit at row 6
		// in other columns: one with effect 1, one with effect 4 and one with none.
		Item hitter = MakeMinion(mc, free[0], 1), blocked = MakeMinion(mc, free[0], 2);
		Item frozen = MakeMinion(mc, free[1], 6), stunned = MakeMinion(mc, free[2], 6), walker = MakeMinion(mc, free[3], 6);
		frozen.PutEffect(1, 2);
		stunned.PutEffect(4, 3);
		mc.actionState = 6;
		mc.turnState = 1;
		mc.ProcessMinionsMovement();
		// The row-1 minion hits the tower and is marked matched, taking one point of durability.
		// The minion above it stays, as do the frozen and stunned ones; only the free one steps
		// from row 6 to row 5.
		Assert.True(hitter.match);
		Assert.Equal("9", TextOf("textTowerDurability"));
		Assert.Same(blocked, mc.items[2, free[0]]);
		Assert.Same(frozen, mc.items[6, free[1]]);
		Assert.Same(stunned, mc.items[6, free[2]]);
		Assert.Same(walker, mc.items[5, free[3]]);
	}

	[Fact]
	public void TappingAMinionWithAttacksDamagesThenKillsIt()
	{
		MainController mc = Fight(1, elixir: 1);
		int[] m = Minions(mc)[0];
		Item minion = mc.items[m[1], m[0]];
		// The first tap leaves the minion at 2 HP and spends one attack; a tap on a cell that is
		// not a minion spends none.
		Tap(m[0], m[1]);
		Assert.Equal(2f, minion.minionHP);
		Assert.Equal("2/3", TextOf("textAttack"));
		int[] other = FindSwap(mc, false);
		Tap(other[0], other[1]);
		Assert.Equal("2/3", TextOf("textAttack"));

		// The second tap kills the minion: its object goes, the goal drops from 3 to 2 and a
		// second attack is spent, yet the turn stays at 1.
		Tap(m[0], m[1]);
		Assert.True(minion.itemObject == null);
		Assert.Equal(2, mc.minionsLeft);
		Assert.Equal("Level 1: Destroy 2 minions", TextOf("textTask"));
		Assert.Equal("1/3", TextOf("textAttack"));
		Assert.Equal("Turn: 1", TextOf("textTurn"));
	}

	/// <summary>
	/// Keyed by skill number from 1 to 18: the HP that a target at 1000 HP must lose to that skill,
	/// and the effect it must carry afterwards.
	/// </summary>
	static readonly Dictionary<int, int> targetDamage = new Dictionary<int, int> {
		{ 1, 15 }, { 3, 14 }, { 6, 45 }, { 7, 26 }, { 9, 50 }, { 10, 10 }, { 12, 30 }, { 13, 46 }, { 14, 47 }, { 16, 56 }, { 17, 32 }, { 18, 100 } };
	static readonly Dictionary<int, int> targetEffect = new Dictionary<int, int> { { 1, 1 }, { 3, 1 }, { 5, 3 }, { 6, 4 }, { 10, 5 }, { 17, 6 }, { 18, 4 } };

	[Fact]
	public void EachSkillIsPaidHitsAndItsAnimationEnds()
	{
		for (int skill = 1; skill <= 18; skill++)
		{
			// Skills run three to a champion: skill 10 is champion 3's first skill on button 1,
			// and skill 18 is champion 5's third.
			int champion = (skill - 1) / 3, local = (skill - 1) % 3 + 1;
			PlayerData data = Save;
			((ChampionInfo)data.champions[champion]).manaMax = 9;
			Save = data;
			MainController mc = Fight(11, champion, 1, new int[] { 1, 1, 1 });
			// Skills 9 and 17 hit a 5 x 5 area: fill it with minions.
			if (skill == 9 || skill == 17) for (int j = 3; j <= 7; j++) for (int i = 2; i <= 6; i++) MakeMinion(mc, i, j);
			float total = 0f;
			foreach (int[] m in Minions(mc))
			{
				Item item = mc.items[m[1], m[0]];
				// Every minion of the lower nine rows gets 1000 HP, so no hit kills and the loss
				// can be measured.
				item.minionHP = item.minionHPMax = 1000f;
				total += 1000f;
			}
			// For the area skills the target is (4, 5), the centre of the filled block; otherwise
			// it is the first minion found.
			int[] t = skill == 9 || skill == 17 ? new int[] { 4, 5 } : Minions(mc)[0];
			Item target = mc.items[t[1], t[0]];
			string output = Type("click buttonSkill" + local);
			// Skillshots wait for a tap on the target; other skills act on the click alone.
			if (mc.activeChampionData.isSkillshot[champion, local - 1] != 0) output += Tap(t[0], t[1]);
			output += Settle();

			Assert.DoesNotContain("[exception]", output);
			Assert.Equal("Mana: " + (9 - mc.activeChampionData.skillsMP[local - 1]) + "/9", TextOf("textMana"));
			Assert.Equal(mc.activeChampionData.skillsCD[local - 1].ToString(), TextOf("skillsCDs" + (local - 1)));
			Assert.False(Interactable("buttonSkill" + local));
			for (int a = 1; a < 4; a++) Assert.False(mc.animations[a].inProgress && !mc.animations[a].persistent);
			float left = 0f;
			foreach (int[] m in Minions(mc, 20)) if (mc.items[m[1], m[0]].minionHPMax == 1000f) left += mc.items[m[1], m[0]].minionHP;
			// Skills 4 and 5 are not required to deal damage.
			if (skill != 4 && skill != 5) Assert.True(left < total, "skill " + skill + " dealt no damage");
			if (targetDamage.ContainsKey(skill)) Assert.Equal(1000f - targetDamage[skill], target.minionHP);
			if (targetEffect.ContainsKey(skill)) Assert.True(target.HasEffect(targetEffect[skill]), "skill " + skill + " put no effect");
			// Skills whose animation stays on are not checked for leftover objects. For the
			// others, no clone of any animation prefab may remain after 150 frames.
			if (mc.animations[local].persistent) continue;
			Type("frames 150");
			foreach (GameObject prefab in mc.animationPrefabs)
				Assert.True(GameObject.Find(prefab.name + "(Clone)") == null, "skill " + skill + " left " + prefab.name);
		}
	}

	static Item Cast(MainController mc, int skill, int i, int j)
	{
		// The item is taken before the cast, so the caller can follow it after the skill moves it.
		// Skill numbers map to buttons as in the loop above, so 16 uses button 1.
		Item target = mc.items[j, i];
		Type("click buttonSkill" + ((skill - 1) % 3 + 1));
		Tap(i, j);
		return target;
	}

	static int Row(MainController mc, Item item)
	{
		// Finds the item by reference and returns 0 when it is no longer on the board.
		for (int j = 1; j <= 20; j++) for (int i = 1; i <= 7; i++) if (mc.items[j, i] == item) return j;
		return 0;
	}

	[Fact]
	public void SkillEffectsWorkOverTheTurns()
	{
		MainController mc = Fight(11, 3, 1, new int[] { 1, 1, 1 });
		int[] t = Minions(mc)[0];
		Item drained = mc.items[t[1], t[0]];
		drained.minionHP = drained.minionHPMax = 1000f;
		// Champion 3's first skill takes 10 HP on the cast and 10 more at the next turn.
		Cast(mc, 10, t[0], t[1]);
		Assert.Equal(990f, drained.minionHP);
		PlayTurn(mc, false);
		Assert.Equal(980f, drained.minionHP);

		mc = Fight(11, 1, 1, new int[] { 1, 1, 1 });
		List<int[]> minions = Minions(mc);
		Item cursed = mc.items[minions[0][1], minions[0][0]];
		Cast(mc, 5, minions[0][0], minions[0][1]);
		Assert.True(cursed.HasEffect(3));
		// Killing the minion that carries effect 3 must pass the effect on to another minion.
		mc.DamageMinion(minions[0][1], minions[0][0], 1000, 0);
		bool passedOn = false;
		foreach (int[] m in Minions(mc)) passedOn |= mc.items[m[1], m[0]] != cursed && mc.items[m[1], m[0]].HasEffect(3);
		Assert.True(passedOn);

		mc = Fight(11, 5, 1, new int[] { 1, 1, 1 });
		t = Minions(mc)[0];
		Item tossed = mc.items[t[1], t[0]];
		tossed.minionHP = tossed.minionHPMax = 1000f;
		// Champion 5's first skill takes 56 HP and throws the target five rows up, no higher than
		// row 9; from row 6 it lands on row 9.
		Cast(mc, 16, t[0], t[1]);
		Assert.Equal(944f, tossed.minionHP);
		Assert.Equal(System.Math.Min(t[1] + 5, 9), Row(mc, tossed));

		mc = Fight(11, 4, 1, new int[] { 1, 1, 1 });
		t = Minions(mc)[0];
		// The tap spends one attack first, so the test can see the skill's kills bring the count
		// back to 3/3.
		Tap(t[0], t[1]);
		Assert.Equal("2/3", TextOf("textAttack"));
		// The two new minions stand in the target's column three rows away: up from rows 5 and
		// below, down from higher rows. From row 2 they sit at rows 4 and 5, and the cast aims at
		// the upper one.
		int row = t[1] > 5 ? t[1] - 3 : t[1] + 3;
		Item below = MakeMinion(mc, t[0], row - 1), above = MakeMinion(mc, t[0], row);
		Cast(mc, 13, t[0], row);
		Assert.True(above.minionHP <= 0 && below.minionHP <= 0);
		Assert.Equal("3/3", TextOf("textAttack"));
	}

	[Fact]
	public void KillsCountTowardTheirGoalAndOnlyMinionsTakeDamage()
	{
		MainController mc = Fight(15);
		int[] super = null;
		// The last type-2 minion found on the whole board is killed; after settling, the goal must
		// show one fewer.
		foreach (int[] m in Minions(mc, 20)) if (mc.items[m[1], m[0]].minionType == 2) super = m;
		mc.DamageMinion(super[1], super[0], 1000, 0);
		Settle();
		Assert.Equal("Level 15: Destroy 2 super minions", TextOf("textTask"));

		mc = Fight(11);
		int[] s = FindSwap(mc, false);
		// Damage and an effect aimed at a cell that is not a minion leave it unmatched and without
		// the effect. A hit of 2 with effect 4 on a minion puts the effect on it.
		mc.DamageMinion(s[1], s[0], 1000, 1);
		Assert.False(mc.items[s[1], s[0]].match || mc.items[s[1], s[0]].HasEffect(1));
		int[] t = Minions(mc)[0];
		mc.DamageMinion(t[1], t[0], 2, 4);
		Assert.True(mc.items[t[1], t[0]].HasEffect(4));
		Assert.Equal(8, mc.minionsLeft);

		mc = Fight(20);
		int[] siege = null;
		foreach (int[] m in Minions(mc, 20)) if (mc.items[m[1], m[0]].minionType == 3) siege = m;
		// On level 20, killing the siege minion (type 3) wins the level.
		mc.DamageMinion(siege[1], siege[0], 1000, 0);
		Settle();
		Assert.True(Shown("panelResults") && Shown("resultImage0") && Shown("TextVictory0"));

		mc = Fight(84);
		string icon = mc.itemsToCollectIcon.sprite.name;
		int row = 1;
		while (!Craft(mc, new[] { new[] { 1, row }, new[] { 2, row }, new[] { 3, row } }, icon[icon.Length - 1] - '0')) row++;
		t = Minions(mc)[0];
		mc.DamageMinion(t[1], t[0], 1000, 0);
		Settle();
		Assert.Equal("Level 84: Collect 2", TextOf("textTask"));
	}

	/// <summary>Sets the cells to the type when that makes them the board's only line.</summary>
	static bool Craft(MainController mc, int[][] cells, int type)
	{
		// Works on a copy first. Every cell of the lower nine rows must lie in a line exactly when
		// it is one of the given cells, so a line grown to four by a neighbour, or a second line,
		// rejects the type and leaves the board untouched.
		int[,] t = Types(mc);
		foreach (int[] c in cells) t[c[1], c[0]] = type;
		for (int j = 1; j <= 9; j++)
			for (int i = 1; i <= 7; i++)
			{
				bool crafted = System.Array.Exists(cells, c => c[0] == i && c[1] == j);
				bool inLine = false;
				// k picks the three windows of three cells that contain the cell, across and up,
				// kept inside columns 1 to 7 and rows 1 to 9.
				for (int k = -2; k <= 0; k++)
				{
					inLine |= i + k >= 1 && i + k + 2 <= 7 && t[j, i + k] == t[j, i] && t[j, i + k + 1] == t[j, i] && t[j, i + k + 2] == t[j, i];
					inLine |= j + k >= 1 && j + k + 2 <= 9 && t[j + k, i] == t[j, i] && t[j + k + 1, i] == t[j, i] && t[j + k + 2, i] == t[j, i];
				}
				if (inLine != crafted) return false;
			}
		foreach (int[] c in cells)
		{
			Item item = type == Minion ? MakeMinion(mc, c[0], c[1]) : mc.items[c[1], c[0]];
			item.itemType = type;
			// resource is 1 for types up to 3 and 2 above; the next test expects the first to give
			// attacks and the second mana.
			item.resource = type <= 3 ? 1 : 2;
		}
		return true;
	}

	static void Match(MainController mc, int[][] cells, int first, int last)
	{
		// Tries types from first to last until one can be crafted, failing the test if none can;
		// setting actionState to 2 then lets the board take the line when it settles.
		int type = first;
		while (!Craft(mc, cells, type)) Assert.True(++type <= last);
		mc.actionState = 2;
		Settle();
	}

	[Fact]
	public void LinesGiveAttacksOrManaAndThreeMinionsMergeIntoASuperMinion()
	{
		MainController mc = Fight(11);
		// Three of a type from 0 to 3 must give three attacks; four of a type from 4 to 7 in a
		// column must give two mana.
		Match(mc, new[] { new[] { 1, 1 }, new[] { 2, 1 }, new[] { 3, 1 } }, 0, 3);
		Assert.Equal("3/3", TextOf("textAttack"));
		Assert.Equal("Mana: 0/3", TextOf("textMana"));

		mc = Fight(11);
		Match(mc, new[] { new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 3 }, new[] { 2, 4 } }, 4, 7);
		Assert.Equal("0/3", TextOf("textAttack"));
		Assert.Equal("Mana: 2/3", TextOf("textMana"));

		mc = Fight(11);
		// The three items are taken before the match. The outer two must lose their objects, and
		// the middle one must become a super minion with 35 HP and 4 damage.
		Item[] three = { mc.items[2, 4], mc.items[2, 5], mc.items[2, 6] };
		Match(mc, new[] { new[] { 4, 2 }, new[] { 5, 2 }, new[] { 6, 2 } }, Minion, Minion);
		Assert.True(three[0].itemObject == null && three[2].itemObject == null);
		Assert.Equal("SuperMinion", three[1].itemObject.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(35f, three[1].minionHPMax);
		Assert.Equal(4f, three[1].minionDamage);
	}

	[Fact]
	public void VictoryPaysGoldAndOpensTheNextLevel()
	{
		// Each round spends every attack on the minions of the lower nine rows and then plays a
		// swap, for up to 30 rounds.
		MainController mc = Fight(1, elixir: 1, aaLevel: 2);
		int gold = Gold(Save);
		for (int turn = 0; turn < 30 && !Shown("panelResults"); turn++)
		{
			foreach (int[] m in Minions(mc)) if (!TextOf("textAttack").StartsWith("0/") && !Shown("panelResults")) Tap(m[0], m[1]);
			if (!Shown("panelResults")) PlayTurn(mc);
		}
		Assert.True(Shown("TextVictory0") && Shown("resultImage0"));
		Assert.Equal("VICTORY", TextOf("TextVictory0"));
		// A tower still at 10 counts as flawless and earns 11 gold instead of 10. The save must
		// move to level 2, use up the elixir and add the gold.
		bool flawless = TextOf("textTowerDurability") == "10";
		Assert.Equal("Gold earned: " + (flawless ? 11 : 10), TextOf("textGold"));
		Assert.Equal(flawless ? "Perfect!" : "", TextOf("TextFlawless"));
		PlayerData saved = Save;
		Assert.Equal(2, saved.currentLevel);
		Assert.Equal(0, saved.activeElixir);
		Assert.Equal(gold + (flawless ? 11 : 10), Gold(saved));
		Assert.Contains("[scene] Leveling", Type("click EndContinueButton"));
	}

	[Fact]
	public void DefeatPaysNothingUnlessThirtyItemsWereMatched()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		MainController mc = Fight(11, elixir: 2);
		int gold = Gold(Save);
		// A minion with 10 damage on the bottom row breaks the whole tower in one turn, so the
		// level is lost: no gold is paid, and the level and elixir stay.
		MakeMinion(mc, 4, 1).minionDamage = 10f;
		PlayTurn(mc, false);
		Assert.True(Shown("TextDefeat1") && Shown("resultImage1"));
		Assert.Equal("ПОРАЖЕНИЕ", TextOf("TextDefeat1"));
		Assert.Equal("Получено золота: 0", TextOf("textGold"));
		Assert.Equal("0", TextOf("textTowerDurability"));
		Assert.Equal(11, Save.currentLevel);
		Assert.Equal(2, Save.activeElixir);
		Assert.Equal(gold, Gold(Save));

		// Seeds are tried until ten played turns leave no results panel, meaning the battle is
		// still on; a defeat after those turns must pay 1 gold.
		for (int seed = 1; seed == 1 || Shown("panelResults"); seed++)
		{
			mc = Fight(11, seed: seed);
			for (int turn = 0; turn < 10; turn++) PlayTurn(mc);
		}
		MakeMinion(mc, 4, 1).minionDamage = 10f;
		PlayTurn(mc, false);
		Assert.Equal("Получено золота: 1", TextOf("textGold"));
		Assert.Equal(gold + 1, Gold(Save));
	}

	[Fact]
	public void PauseStopsTimeUntilContinueAndItsButtonsLeave()
	{
		MainController mc = Fight(11);
		// Escape opens the pause panel and sets timeScale to 0, and swaps made meanwhile do not
		// count.
		Type("key Escape");
		Assert.True(Shown("panelExit"));
		Assert.Equal(0f, Time.timeScale);
		int[] s = FindSwap(mc, true);
		Drag(s[0], s[1], s[2], s[3]);
		Assert.Equal("Turn: 1", TextOf("textTurn"));
		Type("click ContinueButton");
		Assert.False(Shown("panelExit"));
		Assert.Equal(1f, Time.timeScale);

		// The portrait opens the same panel. Return loads the Leveling scene with timeScale back
		// at 1, and Exit quits the application.
		Type("click championPortrait");
		Assert.True(Shown("panelExit"));
		Assert.Contains("[scene] Leveling", Type("click ReturnButton"));
		Assert.Equal(1f, Time.timeScale);

		Fight(11);
		Type("key Escape");
		Assert.Contains("[application] quit", Type("click ExitButton"));
	}

	[Fact]
	public void HelpShowsOnLevelOneEveryOtherTurnUntilItsFifthPage()
	{
		MainController mc = Fight(1);
		// Page p appears once turnCount reaches 2p - 1, so at turns 1, 3, 5, 7 and 9; each
		// Continue hides its page.
		for (int page = 1; page <= 5; page++)
		{
			while (mc.turnCount < 2 * page - 1) PlayTurn(mc);
			Assert.True(Shown("Help" + page));
			Assert.Equal("Help", TextOf("TextHelp" + page + "Title"));
			Type("click Help" + page + "Continue");
			Assert.False(Shown("Help" + page));
		}
		Assert.Equal("Tap on champion portrait to open MENU.", TextOf("TextHelp5Text"));

		// Level 2 shows no help.
		Fight(2);
		Assert.False(Shown("Help1"));
	}
}
