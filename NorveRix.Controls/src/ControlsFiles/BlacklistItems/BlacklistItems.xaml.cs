/*
 * Hosts a WinUI pane that lists blacklisted files, registered through attributes as the
 * IBlacklistItems component under a fixed title and identifier. The injected BlacklistItemsContext
 * is handed to the base class and kept as Context. InitAsync passes the markup's file grid to the
 * base setup, DisposeAsync releases the context before the base, and resizing keeps the grid
 * slightly narrower than the pane.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using NorveRix.Controls.ControlsFiles.BlacklistItems;
using NorveRix.Controls.Interfaces.Files;
using NorveRix.Controls.Shared.UiBases;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.ControlsFiles.BlacklistItems;

/// <summary>
/// Provides the xaml views for blacklisted items control
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IBlacklistItems))]
[DisplayComponent("Blacklisted Files", ContentIdentifier, "File Management", 100, 100, typeof(IBlacklistItems))]
public sealed partial class BlacklistItems :
        FullShapingDisplayComponentBase, IBlacklistItems
{
        private const string InnerTitle = "Blacklisted Files";
        /// <summary>
        /// The same identifier feeds both the DisplayComponent attribute and the base constructor,
        /// so the two stay matched.
        /// </summary>
        private const string ContentIdentifier = "5bb5b6a6-7c0d-4fc2-8b79-1741079cfd0d";

        /// <summary>
        /// Creates an instance of <see cref="BlacklistItems"/>
        /// </summary>
        /// <param name="blacklistItemsContext">The injected <see cref="BlacklistItemsContext"/></param>
        public BlacklistItems(BlacklistItemsContext blacklistItemsContext)
                : base(ContentIdentifier, InnerTitle, blacklistItemsContext)
        {
                InitializeComponent();
                Context = blacklistItemsContext;
        }

        /// <inheritdoc />
        public BlacklistItemsContext Context { get; }

        /// <inheritdoc />
        public override async ValueTask DisposeAsync()
        {
                // ConfigureAwait(true) resumes on the captured UI context, and the context is
                // released before the base disposal runs.
                await Context.DisposeAsync()
                        .ConfigureAwait(true);

                await base.DisposeAsync()
                        .ConfigureAwait(true);
        }

        /// <inheritdoc />
        public override async Task InitAsync()
        {
                // Hands the grid declared in the markup to the base overload, which does the
                // initialisation.
                await InitAsync(BlacklistFileGrid)
                        .ConfigureAwait(true);
        }

        private void BlacklistItems_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
                // Leaves a 20-unit margin, so an 800-wide pane gives a 780-wide grid.
                BlacklistFileGrid.Width = e.NewSize.Width - 20;
        }
}
