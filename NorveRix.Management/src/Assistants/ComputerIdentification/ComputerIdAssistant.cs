/*
 * Builds an eight-character machine fingerprint from WMI processor and baseboard properties. The
 * fingerprint is computed on first read and then cached.
 */
using System.Management;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.ComputerIdentification;

[AutomaticContainerRegistration(typeof(IComputerIdAssistant), Reuse = ServiceReuse.Singleton)]
public sealed class ComputerIdAssistant : IComputerIdAssistant
{
    private string _id = string.Empty;

    public string GetFingerprint
    {
        get
        {
            // An empty string hashes to "00000000", which is not empty, so the cache holds even on
            // machines where every WMI lookup fails.
            if (string.IsNullOrEmpty(_id))
                _id = PadString(CpuId() + BaseId());

            return _id;
        }
    }

    private static string BaseId()
    {
        var id = Identifier(ManagementStaticString.BaseBoard, ManagementStaticString.Model)
               + Identifier(ManagementStaticString.BaseBoard, ManagementStaticString.Manufacturer)
               + Identifier(ManagementStaticString.BaseBoard, ManagementStaticString.Name)
               + Identifier(ManagementStaticString.BaseBoard, ManagementStaticString.SerialNumber);

        return id;
    }

    /// <summary>
    /// Tries UniqueId, then ProcessorId. If both are empty, it falls back to Name (or Manufacturer
    /// when Name is empty) with MaxClockSpeed appended.
    /// </summary>
    private static string CpuId()
    {
        var cpuString = Identifier(ManagementStaticString.Processor, ManagementStaticString.UniqueId);

        if (!string.IsNullOrEmpty(cpuString))
            return cpuString;

        cpuString = Identifier(ManagementStaticString.Processor, ManagementStaticString.ProcessorId);

        if (!string.IsNullOrEmpty(cpuString))
            return cpuString;

        cpuString = Identifier(ManagementStaticString.Processor, ManagementStaticString.Name);

        if (string.IsNullOrEmpty(cpuString))
            cpuString = Identifier(ManagementStaticString.Processor, ManagementStaticString.Manufacturer);

        cpuString += Identifier(ManagementStaticString.Processor, ManagementStaticString.MaxClockSpeed);

        return cpuString;
    }

    private static string Identifier(string wmiClass, string wmiProperty)
    {
        // The array lets the Where lambda see the value found so far, so enumeration stops once a
        // non-empty value is set. Returns "" when no instance has a non-null value.
        var result = new[] { "" };

        foreach (var managementBaseObject in new ManagementClass(wmiClass).GetInstances()
                                                                          .Cast<ManagementBaseObject>()
                                                                          .Where(_ => string.IsNullOrEmpty(result[0])))
        {
            var value = managementBaseObject[wmiProperty]?.ToString();

            if (value != null)
            {
                result[0] = value;

                break;
            }
        }

        return result[0];
    }

    /// <summary>
    /// Computes a position-weighted sum of the character codes, appends zeros and keeps the first
    /// eight characters. For example, "AB" gives 65×1 + 66×2 = 197, which becomes "19700000000" and
    /// then "19700000".
    /// </summary>
    private static string PadString(string text)
    {
        var result = 0;
        var count  = 0;

        foreach (var c in text)
        {
            count++;
            result += c * count;
        }

        return $"{result}00000000".Substring(0, 8);
    }
}
