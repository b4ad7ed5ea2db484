/*
 * Defines a pane that the container registers automatically and lists under the import flow
 * feedback group; it hands its fixed identifier, title and import flow manager to
 * ImportDetailsBase.
 */
namespace NorveRix.Controls.ControlsFiles.ImportFlow.Feedback;

using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Shared;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

/// <summary>
/// The Processing Details control.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(ProcessingDetails))]
[DisplayComponent(InnerTitle, ContentIdentifier, "Import Flow Feedback", 100, 100, typeof(ProcessingDetails))]
public sealed partial class ProcessingDetails : ImportDetailsBase
{
    /// <summary>
    /// This is a const because attribute arguments must be compile-time constants; the same value
    /// also goes to the base constructor and Title.
    /// </summary>
    private const string InnerTitle = "Processing Details";
    private const string ContentIdentifier = "32220542-d72a-416e-bf65-fe3580a32fec";

    /// <summary>
    ///     Initializes a new instance of the <see cref="ProcessingDetails" /> class.
    /// </summary>
    /// <param name="importFlowManager">The ImportFlowManager.</param>
    public ProcessingDetails(IImportFlowManager importFlowManager) : base(ContentIdentifier, InnerTitle, importFlowManager)
    {
        // Loads the XAML-defined content before the pane's Title is set.
        InitializeComponent();
        Title = InnerTitle;
    }
}
