/*
 * Holds a fixed lookup table that turns an interface text, keyed by its English wording, into that
 * text in English, Russian or Chinese. A caller picks the entry by key and then the language by
 * array index. The table covers menus, options, the game reset dialog, champion stats and names,
 * shop and boost descriptions, skill descriptions, turn and result screens, help pages and level
 * goals. Some texts carry tokens such as *D*, *D05* and *N*. Each token appears in every
 * translation of its entry, so one replacement on the looked-up string works whichever language
 * was chosen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain class, not a MonoBehaviour, with no constructor logic. Each new instance builds its own
/// copy of the table when the field initializer runs. A duplicate key in the initializer would make
/// that construction throw ArgumentException, so every key below must stay distinct.
/// </summary>
public class SceneTexts
{
	/// <summary>
	/// Each array holds index 0 English, 1 Russian and 2 Chinese, and index 0 always equals the
	/// key. For example, texts["Play"][1] returns the Russian entry and texts["Play"][0] returns
	/// "Play". Keys use the default case-sensitive comparer, so "Defeat" and "DEFEAT" are separate
	/// entries. Looking up an absent key with the indexer throws KeyNotFoundException. Using an
	/// index above 2 throws IndexOutOfRangeException. The field is public and not readonly, so
	/// callers can replace or edit entries at runtime.
	/// </summary>
	public Dictionary<string,string[]> texts = new Dictionary<string, string[]>()
	{
		{"Play",new string[]{ "Play", "Играть", "开始游戏" }},
		{"Options",new string[]{ "Options", "Настройки", "选项" }},
		{"Exit",new string[]{ "Exit", "Выход", "退出" }},
		{"Music",new string[]{ "Music", "Музыка", "音乐" }},
		{"Sounds",new string[]{ "Sounds", "Звуки", "声音" }},
		{"On",new string[]{ "On", "Вкл", "开" }},
		{"Off",new string[]{ "Off", "Выкл", "关" }},
		{"Reset Game",new string[]{ "Reset Game", "Сброс игры", "重置游戏" }},
		{"The game was reset",new string[]{ "The game was reset", "Игра была сброшена", "游戏已重置" }},
		{"Yes",new string[]{ "Yes", "Да", "是" }},
		{"No",new string[]{ "No", "Нет", "否" }},
		{"All game progress except purchased coins will be lost with reset!",new string[]{ "All game progress except purchased coins will be lost with reset!", "Весь игровой процесс, кроме купленных монет будет сброшен!", "除已购买的金币外所有游戏进程将重置！" }},
		{"Are you sure you want to reset the game?",new string[]{ "Are you sure you want to reset the game?", "Вы уверены, что хотите сбросить игру?", "您确定要重置游戏吗？" }},
		{"Return",new string[]{ "Return", "Возврат", "返回" }},
		{"SELECT CHAMPION",new string[]{ "SELECT CHAMPION", "ВЫБОР ЧЕМПИОНА", "选择英雄:" }},
		{"Attack Damage:",new string[]{ "Attack Damage:", "Урон атак:", "攻击伤害:" }},
		{"Attacks Pool:",new string[]{ "Attacks Pool:", "Максимум атак:", "攻击力:" }},
		{"Mana Pool:",new string[]{ "Mana Pool:", "Максимум маны:", "法力值:" }},
		{"Start Mana:",new string[]{ "Start Mana:", "Начальная мана:", "起始法力值:" }},
		{"Menu",new string[]{ "Menu", "Меню", "菜单" }},
		{"Shop",new string[]{ "Shop", "Магазин", "商店" }},
		{"Level",new string[]{ "Level", "Уровень", "等级" }},
		{"MAX",new string[]{ "MAX", "МАКС", "最大值" }},
		{"Cost:",new string[]{ "Cost:", "Цена:", "价格:" }},
		{"Activate",new string[]{ "Activate", "Активировать", "使用" }},
		{"Close",new string[]{ "Close", "Закрыть", "关闭" }},
		{"Has effect ONLY in next level!",new string[]{ "Has effect ONLY in next level!", "Действует ТОЛЬКО в следующем уровне!", "仅在下一关卡有效!" }},
		{"Elixir of Iron",new string[]{ "Elixir of Iron", "Эликсир стали", "钢铁合剂" }},
		{"Start level with maximum available mana and attacks.",new string[]{ "Start level with maximum available mana and attacks.", "Начинаете уровень с максимальным запасом маны и атак.", "立即获得最大攻击力和法力值。" }},
		{"Elixir of Sorcery",new string[]{ "Elixir of Sorcery", "Эликсир волшебства", "巫术合剂" }},
		{"All skills cost one mana less and have cooldown decreased by one.",new string[]{ "All skills cost one mana less and have cooldown decreased by one.", "Расход маны и перезарядка для всех навыков уменьшена на 1.", "所有技能法力消耗和冷却时间减1。" }},
		{"Elixir of Wrath",new string[]{ "Elixir of Wrath", "Эликсир гнева", "愤怒合剂" }},
		{"Increase attacks damage by 50%.",new string[]{ "Increase attacks damage by 50%.", "Урон атак увеличен на 50%.", "攻击伤害增加50%。" }},
		{"Next level:",new string[]{ "Next level:", "Уровень:", "下一级:" }},
		{"Ashe",new string[]{ "Ashe", "Эш", "艾希" }},
		{"Malzahar",new string[]{ "Malzahar", "Мальзахар", "玛尔扎哈" }},
		{"Pantheon",new string[]{ "Pantheon", "Пантеон", "潘森" }},
		{"Fiddlesticks",new string[]{ "Fiddlesticks", "Фиддлстикс", "费德提克" }},
		{"Lucian",new string[]{ "Lucian", "Люциан", "卢锡安" }},
		{"Sion",new string[]{ "Sion", "Сион", "赛恩" }},
		{"Katarina",new string[]{ "Katarina", "Катарина", "卡特琳娜" }},
		{"Deal *D* damage to minion and freeze it for 2 turns.",new string[]{ "Deal *D* damage to minion and freeze it for 2 turns.", "Наносит *D* урона миньону и замораживает его на 2 хода.", "使小兵受到 *D* 点伤害并冰冻2回合。" }},
		{"Deal *D* damage to 3 random minions.",new string[]{ "Deal *D* damage to 3 random minions.", "Наносит *D* урона трем случайным миньонам.", "使3个随机小兵受到 *D* 点伤害。" }},
		{"Deal *D* damage to all minions on three lines and freeze them for 2 turns.",new string[]{ "Deal *D* damage to all minions on three lines and freeze them for 2 turns.", "Наносит *D* урона всем миньонам на трех линиях и замораживает их на 2 хода.", "使3条线所有小兵受到 *D* 点伤害并冰冻2回合。" }},
		{"Mark selected horizontal line for 3 turns, every minion step in will suffer *D* damage.",new string[]{ "Mark selected horizontal line for 3 turns, every minion step in will suffer *D* damage.", "Миньоны, проходящие через выбранную линию, в течение 3 ходов будут получать *D* урона.", "选择一条线，使3回合内所有小兵受到*D*点伤害。" }},
		{"Deal *D* damage to minion every turn for 3 turns, if the target dies during this time, the curse goes onto a random minion.",new string[]{ "Deal *D* damage to minion every turn for 3 turns, if the target dies during this time, the curse goes onto a random minion.", "Выбранный миньон получает *D* урона каждый ход в течение 3 ходов, если он умирает, то поражается другой случайный миньон.", "选择一个小兵，使他在3回合内受到*D*点伤害，如果小兵在此期间被杀死，则随机消灭其他小兵。" }},
		{"Deal *D* damage to minion and stun it for 3 turns.",new string[]{ "Deal *D* damage to minion and stun it for 3 turns.", "Наносит *D* урона и оглушает миньона на 3 хода.", "使小兵受到*D*点伤害并眩晕3回合。" }},
		{"Deal *D* damage to minion, the damage is doubled if the target have not full health.",new string[]{ "Deal *D* damage to minion, the damage is doubled if the target have not full health.", "Наносит *D* урона миньону, если его здоровье было не полным, урон удваивается.", "使小兵受到*D*点伤害，如果该小兵不是满血，则伤害翻倍。" }},
		{"Deal *D* damage to 3 minions closest to the tower, the damage is doubled if the target have not full health.",new string[]{ "Deal *D* damage to 3 minions closest to the tower, the damage is doubled if the target have not full health.", "Наносит *D* урона трем ближайшим к стене миньонам, если их здоровье было не полным, урон удваивается.", "使靠近围墙的3个小兵受到*D*点伤害，如果小兵不是满血，则伤害翻倍。" }},
		{"Deal *D* damage in target point and 1/2 of that damage in radius 2 around it.",new string[]{ "Deal *D* damage in target point and 1/2 of that damage in radius 2 around it.", "Наносит *D* урона в выбранной точке и 1/2 этого урона в радиусе двух клеток вокруг.", "使目标地区受到*D*点伤害并在其周围的两个格子里受到一半伤害。" }},
		{"Deal *D* damage to minion every turn during 7 turns.",new string[]{ "Deal *D* damage to minion every turn during 7 turns.", "Наносит *D* урона миньону в каждый ход в течение 7 ходов.", "7回合内每个回合小兵受到 *D*点伤害。" }},
		{"Deal *D* damage to 5 random minions.",new string[]{ "Deal *D* damage to 5 random minions.", "Наносит *D* урона 5 случайным миньонам.", "使5个随机小兵受到*D*点伤害。" }},
		{"Deal *D* damage in target area every turn during 3 turns.",new string[]{ "Deal *D* damage in target area every turn during 3 turns.", "Наносит *D* урона в выбранной области каждый ход в течение 3 ходов.", "3回合内使目标地区小兵每个回合受到*D*点伤害。" }},
		{"Deal *D* damage in line of four cells starting at the target minion. If skill damage two or more minions Lucian gains an attack point.",new string[]{ "Deal *D* damage in line of four cells starting at the target minion. If skill damage two or more minions Lucian gains an attack point.", "Наносит *D* урона на линии из 4 клеток, начиная с выбранного миньона. Если задеты два и более миньона, Люциан получает доп. атаку.", "使一条线内4个格子的目标小兵受到*D*点伤害。如果两个或以上小兵受到伤害，则卢锡安获得一次攻击机会。" }},
		{"Deal *D* damage in cross shaped area. If skill damage two or more minions Lucian gains an attack point.",new string[]{ "Deal *D* damage in cross shaped area. If skill damage two or more minions Lucian gains an attack point.", "Наносит *D* урона в крестообразной области. Если задеты два и более миньона, Люциан получает доп. атаку.", "使交叉区域受到*D*点伤害，如果两个或以上小兵受到伤害，则卢锡安获得一次攻击机会。" }},
		{"Fires 10 shots at selected vertical line each dealing *D* damage to the first enemy it collide with.",new string[]{ "Fires 10 shots at selected vertical line each dealing *D* damage to the first enemy it collide with.", "Выпускает 10 выстрелов вдоль выбранной линии, каждый из которых наносит *D* урона.", "选择一条线开火10次，此条线上所有小兵受到*D*点伤害。" }},
		{"Toss a minion 5 cells back (2 for super and siege minions) dealing *D* damage to it and all minions it collide with.",new string[]{ "Toss a minion 5 cells back (2 for super and siege minions) dealing *D* damage to it and all minions it collide with.", "Швыряет миньона на 5 клеток назад (супер и осадных миньонов - на 2 клетки), нанося *D* урона ему и всем задетым им миньонам.", "将小兵推后5格（如果是超级小兵和围攻小兵则退2格），对它及因为它推后所碰撞到的所有小兵们造成*D*点伤害。" }},
		{"Deal *D* damage to all minions in the target area and stun them for 2 turns.",new string[]{ "Deal *D* damage to all minions in the target area and stun them for 2 turns.", "Наносит *D* урона всем миньонам в выбранной области и оглушает их на 2 хода.", "对目标区域内的所有小兵造成*D*点伤害并使其昏迷2回合。" }},
		{"Sion charges into selected minion, damaging all minions on his way for *D05* damage, then smash the target for *D* damage and 3 turns stun.",new string[]{ "Sion charges into selected minion, damaging all minions on his way for *D05* damage, then smash the target for *D* damage and 3 turns stun.", "Сион разгоняется, нанося *D05* урона всем миньонам по пути, а затем врезается в цель нанося ей *D* урона и оглушая на 3 хода.", "赛恩冲向选定的小兵，造成路线上所有小兵*D05*点伤害，然后粉碎目标并造成*D*点伤害和3回合眩晕。" }},
		{"You have:",new string[]{ "You have:", "У вас:", "您有:" }},
		{"Buy",new string[]{ "Buy", "Купить", "购买" }},
		{"Owned",new string[]{ "Owned", "Куплен", "已购买" }},
		{"Coming soon",new string[]{ "Coming soon", "Скоро появится", "敬请期待" }},
		{"Turn:",new string[]{ "Turn:", "Ход:", "回合:" }},
		{"Mana:",new string[]{ "Mana:", "Мана:", "法力:" }},
		{"Mana",new string[]{ "Mana", "Мана", "法力" }},
		{"Defeat",new string[]{ "Defeat", "Поражение", "失败" }},
		{"Victory",new string[]{ "Victory", "Победа", "胜利" }},
		{"DEFEAT",new string[]{ "DEFEAT", "ПОРАЖЕНИЕ", "失败" }},
		{"VICTORY",new string[]{ "VICTORY", "ПОБЕДА", "胜利" }},
		{"Perfect!",new string[]{ "Perfect!", "Безупречно!", "完美" }},
		{"Gold earned:",new string[]{ "Gold earned:", "Получено золота:", "获得金币:" }},
		{"Continue",new string[]{ "Continue", "Продолжить", "继续" }},
		{"Help",new string[]{ "Help", "Помощь", "帮助" }},
		{"Attack",new string[]{ "Attack", "Атака", "攻击" }},
		{"Attack x3",new string[]{ "Attack x3", "Атака x3", "攻击 x3"}},
		{"Swap ANY two items to make lines of 3 or more of same type.",new string[]{ "Swap ANY two items to make lines of 3 or more of same type.", "Перемещайте соседние предметы, чтобы собирать линии из 3х и более одинаковых.", "移动相邻的物体，使一条线上3个或以上相同。" }},
		{"Complete lines of items gives you a mana or an attack resource.",new string[]{ "Complete lines of items gives you a mana or an attack resource.", "Составленные линии приносят вам ману или возможность атаковать.", "合成一线您会获得法力值或者攻击机会。" }},
		{"Stop minions before they get to the wall! Destroy them with champion skills and attacks.",new string[]{ "Stop minions before they get to the wall! Destroy them with champion skills and attacks.", "Не дайте миньонам добраться до стены. Уничтожайте их с помощью атак и навыков.", "阻止小兵接近围墙，用英雄技能消灭他们。" }},
		{"Tap on champion portrait to open MENU.",new string[]{ "Tap on champion portrait to open MENU.", "Нажатие на портрете чемпиона откроет МЕНЮ.", "点击英雄打开菜单。" }},
		{"Destroy *N* minions",new string[]{ "Destroy *N* minions", "Уничтожьте *N* миньонов", "消灭*N*个小兵" }},
		{"Hold on *N* turns",new string[]{ "Hold on *N* turns", "Продержитесь *N* ходов", "坚持*N*个回合" }},
		{"Destroy *N* super minions",new string[]{ "Destroy *N* super minions", "Уничтожьте *N* супер миньонов", "消灭*N*个超级小兵" }},
		{"Destroy a siege minion",new string[]{ "Destroy a siege minion", "Уничтожьте осадного миньона", "消灭一个攻城小兵" }},
		{"Collect *N*",new string[]{ "Collect *N*", "Соберите *N*", "收集*N* " }}
	};	
}
