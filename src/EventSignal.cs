/// <summary>
/// Names of EventAgregator events sent by more than one file.
/// </summary>
public static class EventSignal
{
    public const string SpeedSliderChange = "SpeedSliderChange";
    public const string BreakSliderChange = "BreakSliderChange";
    public const string PassengerTick = "PassengerTick";
    public const string PassangerExit = "PassangerExit";
    public const string CameraChanged = "CameraChanged";
    public const string QualityChanged = "QualityChanged";
}
