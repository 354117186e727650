/// <summary>
/// A character that attacks on its own timer: attackSpeed attacks per second of game time.
/// </summary>
public class AttackerCharacterEntity : CharacterEntity
{
	public float nextAttackTime;

	public void UpdateNextAttackTime()
	{
		nextAttackTime = Singleton<MiniGameRealTime>.instance.time + 1f / attackSpeed;
	}
}
