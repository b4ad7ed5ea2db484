/*
 * Scans one file asynchronously and returns its media details as a MediaItem.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IMediaInfoAssistant
{
    Task<MediaItem> ScanFileAsync(string filePath);
}
