/// <summary>
/// The game's texts by key. No language table ships with the game, so each key stands for its own
/// text.
/// </summary>
public class TelvevelLocalization
{
    public static TelvevelLocalization instance = new TelvevelLocalization();

    public string Get(string key)
    {
        return key;
    }
}
