namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Comparing doubles that come out of arithmetic.
/// </summary>
public static class DoubleExtensions
{
    private const double Tolerance = 1e-9;

    /// <summary>
    ///     True when the two values differ by less than a billionth.
    /// </summary>
    public static bool IsEqual(this double value, double other)
    {
        return Math.Abs(value - other) < Tolerance;
    }
}
