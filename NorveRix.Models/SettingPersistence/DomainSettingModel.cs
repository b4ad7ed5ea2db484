using System.Text.Json;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.SettingPersistence;

/// <summary>
///     A setting stored under a key, its value kept as JSON.
/// </summary>
public sealed class DomainSettingModel : IDatabaseEntity
{
    public DomainSettingModel()
    {
    }

    public DomainSettingModel(string key)
    {
        Key = key;
    }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public string Key { get; set; } = string.Empty;

    /// <summary>
    ///     The setting as JSON.
    /// </summary>
    public string Value { get; set; } = string.Empty;

    /// <summary>
    ///     Reads the setting from its JSON; an empty value gives null.
    /// </summary>
    public T? GetValue<T>()
    {
        return string.IsNullOrEmpty(Value) ? default : JsonSerializer.Deserialize<T>(Value);
    }

    /// <summary>
    ///     Stores the setting as JSON.
    /// </summary>
    public void SetValue<T>(T value)
    {
        Value = JsonSerializer.Serialize(value);
    }
}
