/*
 * Defines a pane for the "Drives" display component, registered under IDriveViewer, which passes
 * its identifier and title to the base class and keeps the injected root manager as its context.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.Files;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.ControlsFiles.Drives;

[ExcludeFromCodeCoverage]
[DisplayComponent("Drives", "195c5290-0da6-43ae-b129-44100c17d9ce", "File Management", 100d, 100d, typeof(IDriveViewer))]
[AutomaticContainerRegistration(typeof(IDriveViewer))]
public sealed partial class DriveViewer : DisplayComponentBase, IDriveViewer
{
    private const string InnerTitle = "Drives";
    /// <summary>
    /// Matches the identifier given in the DisplayComponent attribute above.
    /// </summary>
    private const string ContentIdentifier = "195c5290-0da6-43ae-b129-44100c17d9ce";
    /// <summary>
    /// These explicit interface members forward the interface's size to the control's own Height
    /// and Width.
    /// </summary>
    double IDisplayComponent.Height { get => Height; set => Height = value; }
    double IDisplayComponent.Width { get => Width; set => Width = value; }

    public DriveViewer(IRootManager rootManager) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();
        Context = rootManager;
    }

    /// <summary>
    /// This property is read-only and set once, in the constructor.
    /// </summary>
    private IRootManager Context { get; }
}
