/*
 * Provides a WinUI pane that displays seiyuu data by passing its identifier, title and context to
 * the base component, initializing that base with the SeiyuuGrid, and resizing the grid whenever
 * the pane's size changes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.SeiyuuView;
using NorveRix.Controls.Shared.UiBases;
using Microsoft.UI.Xaml;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.SeiyuuView;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(ISeiyuuView))]
[DisplayComponent("Seiyuu", ContentIdentifier, "Characters & Seiyuu", 100, 100, typeof(ISeiyuuView))]
public sealed partial class SeiyuuView : CustomDataDisplayComponentBase, ISeiyuuView
{
    #region Private Constants

    /// <summary>
    /// The same identifier feeds both the DisplayComponent attribute and the base constructor, so
    /// the two stay linked.
    /// </summary>
    private const string ContentIdentifier = "ffd83702-285d-4c85-9d51-267acf83517e";

    private const string InnerTitle = "Seiyuu";

    #endregion Private Constants

    #region Public Constructors

    /// <summary>
    ///     Initializes a new instance of the <see cref="SeiyuuView"/> class.
    /// </summary>
    public SeiyuuView(SeiyuuViewContext seiyuuViewContext)
        : base(ContentIdentifier, InnerTitle, seiyuuViewContext)
    {
        // This creates the named XAML elements, so SeiyuuGrid exists only after it runs.
        InitializeComponent();
        Context = seiyuuViewContext;
    }

    #endregion Public Constructors

    public SeiyuuViewContext Context { get; }

    #region Public Methods

    /// <inheritdoc/>
    public override async Task InitAsync()
    {
        await InitAsync(SeiyuuGrid).ConfigureAwait(false);
    }

    #endregion Public Methods

    #region Private Methods

    private void SeiyuuView_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Leaves a 20-unit margin; for example, a pane 500 wide gives a grid 480 wide.
        SeiyuuGrid.Width = e.NewSize.Width - 20;
    }
    
    #endregion Private Methods
}
