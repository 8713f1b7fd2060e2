/// <summary>
/// The two key binding sets of KeyboardSettings.
/// </summary>
public enum KeyboardSettingsType
{
    Default,
    Alternative
}
