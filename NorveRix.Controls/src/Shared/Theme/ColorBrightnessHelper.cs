/*
 * Lightens or darkens the RGB channels of a color by a fractional factor, leaving alpha unchanged.
 */
using Windows.UI;

using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.Shared.Theme;

[ExcludeFromCodeCoverage]
public static class ColorBrightnessHelper
{
	public static Color ChangeBrightness(this Color color, float correctionFactor)
	{
		return ChangeColorBrightness(color, correctionFactor);
	}

	private static Color ChangeColorBrightness(Color color, float correctionFactor)
	{
		float red = color.R;
		float green = color.G;
		float blue = color.B;

		// A negative factor scales each channel by 1 + factor. A positive factor moves each
		// channel that fraction of the way toward 255. For example, 0.15 on 48 gives 48 + 207 *
		// 0.15 = 79.05, which the byte cast truncates to 79.
		if (correctionFactor < 0)
		{
			correctionFactor = 1 + correctionFactor;
			red *= correctionFactor;
			green *= correctionFactor;
			blue *= correctionFactor;
		}
		else
		{
			red = (255 - red) * correctionFactor + red;
			green = (255 - green) * correctionFactor + green;
			blue = (255 - blue) * correctionFactor + blue;
		}

		return Color.FromArgb(color.A, (byte)red, (byte)green, (byte)blue);
	}
}
