namespace com.elrinia.bases.display.character
{
    /// <summary>
    /// The escorted spirit of a convoy (ElfVo); ElfAiController walks it.
    /// </summary>
    public class ElfDisplay : ActionDisplay
    {
    }
}
