/*
 * Hosts a user-files grid as a display pane. The constructor hands the base its identifier, title
 * and context, and InitAsync gives the base the grid. Selection changes in the grid are pushed
 * into the context, and resizing keeps the grid narrower than the pane.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using NorveRix.Controls.Interfaces.Files;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Controls.Shared;
using System.Collections.Generic;
using NorveRix.Models.Files;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.ControlsFiles.UserFiles;

[AutomaticContainerRegistration(typeof(IUserFiles))]
[DisplayComponent("User Files", "089625a3-9971-4488-ad5a-841332f81587", "File Management", width: 100d, height: 100d, typeof(IUserFiles))]
[ExcludeFromCodeCoverage]
public sealed partial class UserFiles : FullShapingDisplayComponentBase, IUserFiles
{
    private const string InnerTitle = "User Files";
    /// <summary>
    /// Matches the identifier in the DisplayComponent attribute above.
    /// </summary>
    private const string ContentIdentifier = "089625a3-9971-4488-ad5a-841332f81587";

    public UserFiles(UserFilesContext userFilesContext) : base(ContentIdentifier, InnerTitle, userFilesContext)
    {
        this.InitializeComponent();
        
        Context = userFilesContext;
    }

    public UserFilesContext Context { get; }

    public override async ValueTask DisposeAsync()
    {
        // The context is disposed before the base, so the base's own cleanup runs last.
        await Context.DisposeAsync().ConfigureAwait(true);
        await base.DisposeAsync().ConfigureAwait(true);
    }

    public override async Task InitAsync()
    {
        await base.InitAsync(FileGrid).ConfigureAwait(true);
    }

    private void FileCollectionOnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The cast assumes every selected row is a DomainUserFileModel, and the whole current
        // selection is sent, not just the change.
        List<DomainUserFileModel> list = this.FileGrid.SelectedItems.Cast<DomainUserFileModel>().ToList();
        Context.SetSelectedItems(list);
    }

    /// <summary>
    /// For a 500 px wide pane, the grid becomes 480 px wide.
    /// </summary>
    private void UserFiles_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // -20 because surrounded by grid container band that is 10 px padding on each side
        FileGrid.Width = e.NewSize.Width - 20;
    }
}
