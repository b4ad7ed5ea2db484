/*
 * Creates an ISocketAssistant through a parameterless Create call.
 */
using NorveRix.Management.Interfaces.Assistants;

namespace NorveRix.Management.Interfaces.Factories;

public interface ISocketFactory
{
    ISocketAssistant Create();
}
