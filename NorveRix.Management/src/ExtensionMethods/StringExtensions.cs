using System.Text.RegularExpressions;
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.ExtensionMethods;

/// <summary>
///     Provides methods for <see cref="string" />
/// </summary>
public static class StringExtensions
{
    /// <summary>
    ///     Resolves the given text to a provider id for the specified <see cref="DataProviders" />
    /// </summary>
    /// <param name="stringToResolve">Specifies the String to resolve</param>
    /// <param name="provider">Specifies the provider to which the text belongs to</param>
    /// <returns><see cref="int" />?</returns>
    public static int? ResolveTextToProviderId(this string stringToResolve, DataProviders provider)
    {
        // e.g AniList => https://anilist.co/anime/1295/Yes_Precure_5_GoGo/
        // e.g AniDB => https://anidb.net/anime/17021
        // e.g AniDB => https://anidb.net/perl-bin/animedb.pl?show=anime&aid=16681
        // e.g MAL => https://myanimelist.net/anime/47342/
        var urlRegex = UrlPathBuilder.GetAnimeUrlRegexForProvider(provider);
        // Input must be either a provider link matching the URL pattern or a bare number of 1 to
        // 10 digits. Anything else, including null or empty, gives null.
        if (string.IsNullOrEmpty(stringToResolve) || !Regex.IsMatch(stringToResolve, urlRegex, RegexOptions.None, TimeSpan.FromMinutes(value: 1)) &&
            !Regex.IsMatch(stringToResolve, pattern: "^[0-9]{1,10}$", RegexOptions.None, TimeSpan.FromMinutes(value: 1)))
        {
            return null;
        }

        var digitsMatch = Regex.Match(stringToResolve, pattern: "[/=][0-9]+[/]{0,1}", RegexOptions.None, TimeSpan.FromMinutes(value: 1)).Value;
        digitsMatch = digitsMatch.Replace(oldValue: "/", newValue: "").Replace(oldValue: "=", newValue: "");
        // A bare number has no slash, so the whole string is taken as the id instead.
        if (string.IsNullOrEmpty(digitsMatch) &&
            Regex.IsMatch(stringToResolve, pattern: "^[0-9]{1,10}$", RegexOptions.None, TimeSpan.FromMinutes(value: 1)))
        {
            digitsMatch = Regex.Match(stringToResolve, pattern: "^[0-9]{1,10}$", RegexOptions.None, TimeSpan.FromMinutes(value: 1)).Value;
        }

        // Ten digits can exceed int range, for example 9999999999; TryParse then fails and null is
        // returned rather than throwing.
        return !int.TryParse(digitsMatch, out var id) ? null : id;
    }
}
