/// <summary>
/// Damage number of a critical hit.
/// </summary>
public class CriticalTextController : BattleTextController
{
    public void Show(int damage)
    {
        StartShow("-" + damage);
    }
}
