using System.Diagnostics;

namespace NorveRix.Management.Interfaces.Wrappers;

/// <summary>
/// Provides an abstraction over process management operations to facilitate testability and improve code maintainability.
/// </summary>
public interface IProcessWrapper
{
    /// <summary>
    /// Each Process returned is IDisposable, so the caller must dispose it.
    /// </summary>
    Process[] GetProcessesByName(string processName);
    /// <summary>
    /// The createWindow flag decides whether the started process gets a console window.
    /// </summary>
    Process Start(string filePath, string parameters, bool createWindow);
}
