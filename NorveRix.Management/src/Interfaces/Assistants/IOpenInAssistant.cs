/*
 * Exposes the OpenInDetails list through a getter only, but List<T> itself stays mutable.
 */
using System.Collections.Generic;
using NorveRix.Models.OpenIn;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IOpenInAssistant
{
    List<OpenInDetails> OpenDetails { get; }
}
