public class OptionsModel
{
    /// <summary>
    /// These defaults hold until the options actions change them.
    /// </summary>
    public float volume = 1;

    public bool isSoundFXEnabled = true;

    public bool isVibrateEnabled = true;
}
