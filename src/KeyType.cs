/// <summary>
/// The cab actions a key can be bound to (KeyboardSettings). None: no key, mouse only.
/// </summary>
public enum KeyType
{
    None,
    Camera1,
    Camera2,
    Camera3,
    Camera4,
    Autopilot,
    SpeedUp,
    SpeedDown,
    BreakDown,
    BreakUp,
    CabineLight,
    OutLight,
    BreakStop,
    Horn,
    OpenCloseDoors,
    Informator,
    Condicioner,
    SignalDoors,
    WiFi,
    Radio,
    Monitor1,
    Monitor2,
    Monitor3,
    Monitor4
}
