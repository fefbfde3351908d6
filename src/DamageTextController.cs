using UnityEngine;

/// <summary>
/// Damage number over a hit tank or blockhouse; gold ammo hits show in yellow.
/// </summary>
public class DamageTextController : BattleTextController
{
    public void Show(int damage)
    {
        Show(damage, 0, false);
    }

    public void Show(int damage, uint hitPosition, bool useGoldAmmo)
    {
        StartShow("-" + damage);
        if (mText != null)
        {
            mText.color = useGoldAmmo ? Color.yellow : Color.white;
        }
    }
}
