using System.Collections.Generic;
using NorveRix.Models.Blacklist;

namespace NorveRix.Controls.ControlsFiles.Blacklist;

/// <summary>
/// The JSON file the blacklist is exported to and imported from.
/// </summary>
public sealed class BlacklistExport
{
    public List<DomainBlacklistModel> BlacklistEntries { get; set; } = [];
}
