/*
 * Builds a fixed table, keyed by color name and theme, of background and border colors, and looks
 * colors up in it. The static constructor fills the table once, before first use. GetColor then
 * returns one of the three stored colors for a name, theme and brush type.
 */
using Microsoft.UI.Xaml;

using Windows.UI;

using System.Diagnostics.CodeAnalysis;

using NorveRix.Controls.Enumerations;

namespace NorveRix.Controls.Shared.Theme;

[ExcludeFromCodeCoverage]
public static class ColorDictionary
{
	/// <summary>
	/// The table must be created before both populate calls run. A name and theme pair added twice
	/// would make Dictionary.Add throw.
	/// </summary>
	static ColorDictionary()
	{
		ColorContainerDictionary = [];

		PopulateDarkWatchStatusColors();
		PopulateLightWatchStatusColors();
	}

	/// <summary>
	/// KeyValuePair serves as a composite key. Its struct equality compares both the name and the
	/// theme.
	/// </summary>
	private static Dictionary<KeyValuePair<ColorName, ApplicationTheme>, ColorContainer> ColorContainerDictionary { get; }

	public static Color GetColor(ColorName name, ApplicationTheme theme, BrushType type)
	{
		// Only the six names filled in for each theme exist, so any other ColorName makes the
		// indexer throw KeyNotFoundException.
		var container = ColorContainerDictionary[new(name, theme)];

		// TextColor cannot be reached through this switch. Any BrushType other than the three
		// listed throws ArgumentOutOfRangeException.
		var color = type switch
		{
			BrushType.Background => container.Background,
			BrushType.InnerBorder => container.InnerBorder,
			BrushType.OuterBorder => container.OuterBorder,
			_ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
		};

		return color;
	}

	private static void AddColorsToDictionary(ColorName colorName, ApplicationTheme theme, Color background, Color innerBorder, Color outerBorder)
	{
		ColorContainerDictionary.Add(new(colorName, theme), new(
			colorName,
			theme,
			background,
			innerBorder,
			outerBorder));
	}

	/// <summary>
	/// Dark theme borders are derived from the background: inner border at +0.15 and outer border
	/// at +0.2. For Default (48, 54, 57), that gives an inner border of (79, 84, 86) and an outer
	/// border of (89, 94, 96).
	/// </summary>
	private static void PopulateDarkWatchStatusColors()
	{
		var backgroundColors = new Dictionary<ColorName, Color>
			{
				{ ColorName.Active, Color.FromArgb(255, 129, 120, 52).ChangeBrightness(-0.1f) },
				{ ColorName.Completed, Color.FromArgb(255, 44, 77, 22).ChangeBrightness(-0.2f) },
				{ ColorName.Pause, Color.FromArgb(255, 64, 31, 57) },
				{ ColorName.Dropped, Color.FromArgb(255, 80, 23, 37) },
				{ ColorName.Default, Color.FromArgb(255, 48, 54, 57) },
				{ ColorName.Planned, Color.FromArgb(255, 27, 49, 54) },
			};

		foreach (var kvp in backgroundColors)
			AddColorsToDictionary(kvp.Key, ApplicationTheme.Dark, kvp.Value, kvp.Value.ChangeBrightness(0.15f), kvp.Value.ChangeBrightness(0.2f));
	}

	/// <summary>
	/// Light theme colors are given literally rather than derived. Literals such as 096 are plain
	/// decimal 96, since C# has no octal literals.
	/// </summary>
	private static void PopulateLightWatchStatusColors()
	{
		AddColorsToDictionary(ColorName.Active,    ApplicationTheme.Light, Color.FromArgb(255, 255, 250, 215), Color.FromArgb(255, 255, 246, 178), Color.FromArgb(255, 216, 200, 88));
		AddColorsToDictionary(ColorName.Completed, ApplicationTheme.Light, Color.FromArgb(255, 223, 246, 207), Color.FromArgb(255, 193, 236, 165), Color.FromArgb(255, 122, 190, 77));
		AddColorsToDictionary(ColorName.Pause,     ApplicationTheme.Light, Color.FromArgb(255, 211, 199, 232), Color.FromArgb(255, 169, 149, 205), Color.FromArgb(255, 096, 068, 148));
		AddColorsToDictionary(ColorName.Dropped,   ApplicationTheme.Light, Color.FromArgb(255, 249, 209, 219), Color.FromArgb(255, 241, 169, 187), Color.FromArgb(255, 197, 080, 109));
		AddColorsToDictionary(ColorName.Default,   ApplicationTheme.Light, Color.FromArgb(255, 236, 236, 236), Color.FromArgb(255, 214, 214, 214), Color.FromArgb(255, 174, 174, 174));
		AddColorsToDictionary(ColorName.Planned,   ApplicationTheme.Light, Color.FromArgb(255, 199, 207, 231), Color.FromArgb(255, 150, 162, 204), Color.FromArgb(255, 069, 087, 146));
	}
}
