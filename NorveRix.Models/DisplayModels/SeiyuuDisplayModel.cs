using System.ComponentModel;
using Microsoft.UI.Xaml.Media;
using NorveRix.Models.Seiyuu;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A voice actor as the views show them, with their image.
/// </summary>
public sealed class SeiyuuDisplayModel : ICacheEntry, INotifyPropertyChanged
{
    public SeiyuuDisplayModel(DomainSeiyuu domainSeiyuu)
    {
        DomainSeiyuu = domainSeiyuu;
    }

    public DomainSeiyuu DomainSeiyuu { get; }

    public int Id => DomainSeiyuu.Id;

    public ImageSource? ImageData { get; set; }

    /// <summary>
    ///     Set once the image manager handed over the voice actor's image.
    /// </summary>
    public bool ImageUpdated { get; private set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    public void UpdateImage(ImageSource? image)
    {
        ImageData = image;
        ImageUpdated = true;
    }
}
