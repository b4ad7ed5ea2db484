/*
 * Builds, once in the constructor, a fixed list of OpenInDetails entries. Each entry pairs a
 * display name and an icon file with an action that turns a search string into a site URL and
 * hands it to IStaticMethodWrapper.StartProcess. Callers read OpenDetails and invoke an entry's
 * action, and the list keeps the order in which ConstructItems adds the entries.
 */
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.Enumerations;
using NorveRix.Models.OpenIn;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.GenericHelpers;

namespace NorveRix.Management.Assistants.OpenIn;

[AutomaticContainerRegistration(typeof(IOpenInAssistant), ServiceReuse.Singleton)]
public sealed class OpenInAssistant : IOpenInAssistant
{
    private readonly IStaticMethodWrapper _staticMethodWrapper;

    public OpenInAssistant(IStaticMethodWrapper staticMethodWrapper)
    {
        _staticMethodWrapper = staticMethodWrapper;

        // The list must exist before ConstructItems adds to it.
        OpenDetails = [];

        ConstructItems();
    }

    public List<OpenInDetails> OpenDetails { get; }

    private void ConstructItems()
    {
        OpenDetails.Add(new OpenInDetails("MyAnimeList", "mal.png", OpenMalSearch));
        OpenDetails.Add(new OpenInDetails("AniDB", "anidb.png", OpenAnidbSearch));
        OpenDetails.Add(new OpenInDetails("AniList", "aniList.png", OpenAniListSearch));
        OpenDetails.Add(new OpenInDetails("Accelerator", "accelerator.png", OpenAcceleratorSearch));
        OpenDetails.Add(new OpenInDetails("NyaaTorrents", "nyaa.png",
            s => OpenInBrowser(UrlPathBuilder.GetNyaaSearchUrl(s))));
        OpenDetails.Add(new OpenInDetails("TokyoToshokan", "tt.png",
            s => OpenInBrowser(UrlPathBuilder.GetTokyoToshokanSearchUrl(s))));
        OpenDetails.Add(new OpenInDetails("BakaBT", "bakabt.png",
            s => OpenInBrowser(UrlPathBuilder.GetBakaBtSearchUrl(s))));
    }

    private void OpenAcceleratorSearch(string searchString)
    {
        // Searches across all subgroups by passing StaticStrings.AllSubgroups as the subgroup
        // parameter.
        var link = UrlPathBuilder.GetAcceleratorSearchUrl(StaticStrings.AllSubgroups, searchString);

        OpenInBrowser(link);
    }

    private void OpenAnidbSearch(string searchString)
    {
        // A search string that parses as a whole number is taken as an ID and opens the entry
        // page, so "1535" gives GetAnidbIdUrl(1535), while "1535 x" or any other text falls back
        // to the search URL. OpenAniListSearch and OpenMalSearch follow the same rule.
        var link = int.TryParse(searchString, out var id)
            ? UrlPathBuilder.GetAnidbIdUrl(id)
            : UrlPathBuilder.GetAnidbSearchUrl(searchString);

        OpenInBrowser(link);
    }

    private void OpenAniListSearch(string searchString)
    {
        var link = int.TryParse(searchString, out var id)
            ? UrlPathBuilder.GetAniListIdUrl(id)
            : UrlPathBuilder.GetAniListSearchUrl(searchString);

        OpenInBrowser(link);
    }

    private void OpenInBrowser(string uriToStart)
    {
        _staticMethodWrapper.StartProcess(uriToStart);
    }

    private void OpenMalSearch(string searchString)
    {
        var link = int.TryParse(searchString, out var id)
            ? UrlPathBuilder.GetMalIdUrl(id)
            : UrlPathBuilder.GetMalSearchUrl(searchString);

        OpenInBrowser(link);
    }
}
