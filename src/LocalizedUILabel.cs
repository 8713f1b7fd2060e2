/// <summary>
/// A UILabel whose text is localized ("[key] ...", Localizator.Localize) when it starts.
/// </summary>
public class LocalizedUILabel : UILabel
{
    void Start()
    {
        text = Localizator.Localize(text);
    }
}
