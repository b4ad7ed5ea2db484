namespace NorveRix.Models.Enumerations;

/// <summary>
///     Messages the managers and repositories report with.
/// </summary>
public static class ManagementStaticString
{
    public const string InvalidProvider = "The provider is not supported here";

    public const string DomainBatchStorageModel = "DomainBatchStorageModel";

    // The WMI classes and properties the computer id is made of.
    public const string BaseBoard = "Win32_BaseBoard";
    public const string Processor = "Win32_Processor";
    public const string Manufacturer = "Manufacturer";
    public const string MaxClockSpeed = "MaxClockSpeed";
    public const string Model = "Model";
    public const string Name = "Name";
    public const string ProcessorId = "ProcessorId";
    public const string SerialNumber = "SerialNumber";
    public const string UniqueId = "UniqueId";
}
