/// <summary>
/// Pooled object kinds numbered in declaration order, from None 0 to DestroyTankEffectSimple 29;
/// members added at the end keep the existing numbers unchanged.
/// </summary>
public enum PoolObjectType
{
	None,
	HitEffect,
	Bullet,
	FireEffect,
	DestroyEffectFire,
	DestroyEffectWood,
	DestroyEffectSmoke,
	Parachute,
	AirPlane,
	TreeDownEffect,
	KillEffect,
	BuffInvincible,
	DestroyTankEffect,
	BattleAlertIconSprite,
	DropItemEffect,
	FallDownTree,
	FallDownTree13,
	FallDownTree16,
	DestroyEffectWater,
	ObjDestroy,
	TreeDownLeafEffect,
	DodgeText,
	CriticalText,
	DamageText,
	BuffOnFire,
	BuffHeadIcon,
	NotifyHitMan,
	HitEffectSimple,
	FireEffectSimple,
	DestroyTankEffectSimple,
}
