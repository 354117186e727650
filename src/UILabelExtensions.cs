using System.Runtime.CompilerServices;

/// <summary>
/// Fills a label's localized template with parameters. The template (a localization key or the
/// text itself) is kept apart from the shown text, so the label can be filled again; text set on
/// the label since the last fill becomes the new template.
/// </summary>
public static class UILabelExtensions
{
    // Per label: [0] the template, [1] the text last shown.
    static readonly ConditionalWeakTable<UILabel, string[]> templates = new ConditionalWeakTable<UILabel, string[]>();

    public static void SetLocalizationParameters(this UILabel label, params object[] args)
    {
        string[] state = templates.GetValue(label, l => new string[2]);
        if (state[1] == null || label.text != state[1])
        {
            state[0] = label.text ?? string.Empty;
        }
        state[1] = string.Format(Localization.instance.Get(state[0]), args);
        label.text = state[1];
    }
}
