namespace NorveRix.Controls.ControlsFiles.ImportFlow.Feedback;

using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Managers;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

/// <summary> The <see cref="SourceDetails"/> is a <see cref="ImportDetailsBase"/> that shows the drive, folder and filename of the current import ticket. </summary>
[DisplayComponent("Source Details", "248a1b4c-47ea-46ea-bc20-81598a0020fe", "Import Flow Feedback", 100, 100, typeof(SourceDetails))]
[AutomaticContainerRegistration(typeof(SourceDetails))]
[ExcludeFromCodeCoverage]
public sealed partial class SourceDetails : ImportDetailsBase
{
    /// <summary>
    /// Passed to the base as the title and matches the display name in the DisplayComponent
    /// attribute, so change both together.
    /// </summary>
    private const string InnerTitle = "Source Details";
    /// <summary>
    /// Keep this equal to the GUID in the DisplayComponent attribute above, as the same value is
    /// given in both places.
    /// </summary>
    private const string ContentIdentifier = "248a1b4c-47ea-46ea-bc20-81598a0020fe";

    /// <summary> Initializes a new instance of the <see cref="SourceDetails"/> class. </summary>
    /// <param name="importFlowManager"> The <see cref="IImportFlowManager"/> injected with DI. </param>
    public SourceDetails(IImportFlowManager importFlowManager)
    : base(ContentIdentifier, InnerTitle, importFlowManager)
    {
        // Loads the XAML, whose one-way bindings read Ticket and show an empty string when it or
        // its path is null.
        InitializeComponent();
    }
}
