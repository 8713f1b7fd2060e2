/// <summary>
/// Lighting settings, stored by name (Stats.GetLightingMode).
/// </summary>
public enum LighteningModes
{
    Basic,
    Dynamic
}
