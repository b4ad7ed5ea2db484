/*
 * Pairs a watch status with background, border and outer border brushes. The constructor creates
 * each SolidColorBrush once, so every read of a property returns the same brush object.
 */
using Microsoft.UI.Xaml.Media;

using Windows.UI;

using System.Diagnostics.CodeAnalysis;

using NorveRix.Models.Enumerations;

namespace NorveRix.Controls.Shared.Theme;

[ExcludeFromCodeCoverage]
public sealed class WatchingColorModel
{
	public WatchingColorModel(WatchStatus status, Color background, Color border, Color outerBorder)
	{
		Status = status;
		Background = new SolidColorBrush(background);
		Border = new SolidColorBrush(border);
		OuterBorder = new SolidColorBrush(outerBorder);
	}

	public SolidColorBrush Background { get; }

	public SolidColorBrush Border { get; }

	public SolidColorBrush OuterBorder { get; }

	public WatchStatus Status { get; }
}
