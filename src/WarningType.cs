/// <summary>
/// Warning numbers for WarningWindow.SetWarning(int), which callers pass as they are.
/// </summary>
public static class WarningType
{
    /// <summary>
    /// "StopTunnel": the train stands between stations.
    /// </summary>
    public const int WarningStopWrong = 4;
}
