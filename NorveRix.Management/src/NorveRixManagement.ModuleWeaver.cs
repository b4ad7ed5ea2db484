/// <summary>
/// Holds the Fody and PropertyChanged weaver versions as internal constants.
/// </summary>
class NorveRixManagement_ProcessedByFody
{
    internal const string FodyVersion = "6.6.4.0";
    internal const string PropertyChanged = "4.1.0.0";
}
