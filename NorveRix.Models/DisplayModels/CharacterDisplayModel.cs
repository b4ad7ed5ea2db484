using System.ComponentModel;
using Microsoft.UI.Xaml.Media;
using NorveRix.Models.Character;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A character as the views show it, with its image and, once loaded, its voice actors.
/// </summary>
public sealed class CharacterDisplayModel : ICacheEntry, INotifyPropertyChanged
{
    public CharacterDisplayModel(DomainCharacter domainCharacter)
    {
        DomainCharacter = domainCharacter;
    }

    public DomainCharacter DomainCharacter { get; }

    public int Id => DomainCharacter.Id;

    public ImageSource? ImageData { get; set; }

    /// <summary>
    ///     Set once the image manager handed over the character's image.
    /// </summary>
    public bool ImageUpdated { get; private set; }

    public List<SeiyuuDisplayModel> Seiyuu { get; private set; } = [];

    public bool SeiyuuLoaded { get; private set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    public void SetSeiyuu(List<SeiyuuDisplayModel> seiyuu)
    {
        Seiyuu = seiyuu;
        SeiyuuLoaded = true;
    }

    public void UpdateImage(ImageSource? image)
    {
        ImageData = image;
        ImageUpdated = true;
    }
}
