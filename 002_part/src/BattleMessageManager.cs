/// <summary>
/// Sub-types of the battle list menu (Make_BattleIM, menu types 35 to 37).
/// </summary>
public static class BattleMessageManager {
	public const short BATTLE_MAGIC = 0;
	public const short BATTLE_ITEM = 1;
	public const short BATTLE_TACTICS = 2;
}
