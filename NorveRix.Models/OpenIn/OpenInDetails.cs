namespace NorveRix.Models.OpenIn;

/// <summary>
///     A site a search text or an id can be opened on.
/// </summary>
public sealed class OpenInDetails
{
    private readonly Action<string> _openAction;

    public OpenInDetails(string header, string icon, Action<string> openAction)
    {
        Header = header;
        Icon = icon;
        _openAction = openAction;
    }

    public string Header { get; }

    /// <summary>
    ///     File name of the site's icon.
    /// </summary>
    public string Icon { get; }

    public void Open(string searchString)
    {
        _openAction(searchString);
    }
}
