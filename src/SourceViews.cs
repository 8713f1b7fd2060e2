/// <summary>
/// Menu camera views as sent to AnalyticsGame.SelectViewMenu (2 is the train info view).
/// </summary>
public enum SourceViews
{
    Front,
    Main
}
