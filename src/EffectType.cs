/// <summary>
/// Kinds of effect; only AddProjectile exists, with value 0.
/// </summary>
public enum EffectType
{
    AddProjectile
}
