/*
 * Wraps System.Diagnostics.Process behind a singleton interface, so process lookup and launch can
 * be substituted; Start builds start info from a path and one argument string.
 */
using System.Diagnostics;
using NorveRix.Management.Interfaces.Wrappers;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Wrappers;

[AutomaticContainerRegistration(typeof(IProcessWrapper), ServiceReuse.Singleton)]
public class ProcessWrapper : IProcessWrapper
{
    public Process[] GetProcessesByName(string processName)
    {
        return Process.GetProcessesByName(processName);
    }

    public Process Start(string filePath, string parameters, bool createWindow)
    {
        // createWindow is inverted into CreateNoWindow, so passing true lets the process show a
        // window.
        var startInfo = new ProcessStartInfo(filePath, parameters)
        {
            CreateNoWindow = !createWindow
        };
        return Process.Start(startInfo);
    }
}
