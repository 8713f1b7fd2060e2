/// <summary>
/// Warnings by the number WarningWindow.SetWarning takes: BadStop is "WrongStopStation".
/// </summary>
public enum TransitionsType
{
    BadStop = 2
}
