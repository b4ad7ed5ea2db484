/*
 * Exposes one read-only fingerprint string; GetFingerprint is a property, not a method.
 */
using System.Collections.Concurrent;
using System.Management;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IComputerIdAssistant
{
    string GetFingerprint { get; }
}
