/// <summary>
/// Six effect categories, numbered 0 to 5 in declared order.
/// </summary>
public enum EffectType {
	Head,
	Glass,
	Nose,
	Mouth,
	Other,
	Weapon
}
