using System.ComponentModel;
using Microsoft.UI.Xaml.Media;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.ContextMenu;
using NorveRix.Models.DragAndDrop;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.User;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     An anime as the views show it: its data, the user's data, mappings, characters, files, watch sessions and
///     image, the parts beyond the anime loaded when first needed.
/// </summary>
public sealed class AnimeDisplayModel : ICacheEntry, INotifyPropertyChanged, IIntegerDragItem
{
    public AnimeDisplayModel(DomainAnime domainAnime)
    {
        DomainAnime = domainAnime;
        UserData = new UserData(domainAnime.Id, domainAnime.Provider) { IsPlaceholder = true };
    }

    public List<CharacterDisplayModel> Characters { get; private set; } = [];

    public bool CharactersLoaded { get; private set; }

    /// <summary>
    ///     The anime's poster menu; null where no context menu methods were at hand.
    /// </summary>
    public AnimeContextMenu? ContextMenu { get; set; }

    public DomainAnime DomainAnime { get; }

    public string EntryType => nameof(DataTypes.Anime);

    public FileCollection? FileCollection { get; set; }

    public int Id => DomainAnime.Id;

    public int Identifier => Id;

    public ImageSource? ImageData { get; set; }

    /// <summary>
    ///     Set once the image manager handed over the anime's image.
    /// </summary>
    public bool ImageUpdated { get; private set; }

    public List<AnimeMappingDisplayModel> Mappings { get; } = [];

    /// <summary>
    ///     A placeholder until the user's data for the anime is loaded.
    /// </summary>
    public UserData UserData { get; set; }

    public bool WatchSessionLoaded => WatchSessions is not null;

    public WatchSessionDisplayModel? WatchSessions { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    public void SetCharacters(List<CharacterDisplayModel> characters)
    {
        Characters = characters;
        CharactersLoaded = true;
    }

    public void UpdateImage(ImageSource? image)
    {
        ImageData = image;
        ImageUpdated = true;
    }

    /// <summary>
    ///     Takes stored mappings of the anime: a mapping it holds is replaced, any other is added.
    /// </summary>
    public void UpdateMappings(List<DomainAnimeMapping> mappings)
    {
        foreach (var mapping in mappings)
        {
            var existing = Mappings.Find(x => x.Id == mapping.Id);
            if (existing is null)
            {
                Mappings.Add(new AnimeMappingDisplayModel(mapping));
            }
            else
            {
                existing.DomainAnimeMapping = mapping;
            }
        }
    }
}
