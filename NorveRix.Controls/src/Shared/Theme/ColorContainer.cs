/*
 * Holds the background, inner border and outer border colors for one color name and theme, or a
 * single text color.
 */
using Microsoft.UI.Xaml;

using Windows.UI;

using System.Diagnostics.CodeAnalysis;

using NorveRix.Controls.Enumerations;

namespace NorveRix.Controls.Shared.Theme;

[ExcludeFromCodeCoverage]
public sealed class ColorContainer
{
	public ColorContainer(ColorName colorName, ApplicationTheme theme, Color background, Color innerBorder, Color outerBorder)
	{
		ColorName = colorName;
		Theme = theme;
		Background = background;
		InnerBorder = innerBorder;
		OuterBorder = outerBorder;
	}

	/// <summary>
	/// This constructor sets only TextColor. ColorName, Theme and the other three colors keep their
	/// default values.
	/// </summary>
	public ColorContainer(ColorName colorName, ApplicationTheme theme, Color textColor)
	{
		TextColor = textColor;
	}

	public Color Background { get; }

	public ColorName ColorName { get; }

	public Color InnerBorder { get; }

	public Color OuterBorder { get; }

	public Color TextColor { get; }

	public ApplicationTheme Theme { get; }
}
