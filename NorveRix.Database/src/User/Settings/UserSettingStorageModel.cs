/*
 * A persisted setting row keyed by a string, with the setting value held verbatim as text. Id, Key
 * and Json have private setters, so they change only through Update. Key, not Id, is the identity
 * check.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Models.SettingPersistence;

using System;
using System.ComponentModel.DataAnnotations;

namespace NorveRix.Database.User.Settings;

public class UserSettingStorageModel : IStorageModel<DomainSettingModel>
{
    public UserSettingStorageModel()
    {
        Id = 0;
        Key = string.Empty;
        Json = string.Empty;
    }

    public UserSettingStorageModel(DomainSettingModel domainSettings) : this()
    {
        Update(domainSettings);
    }

    public int Id { get; private set; }
    public DateTime? IsDeleted { get; set; }
    public string Json { get; private set; }

    /// <summary>
    /// A length limit of 250 characters on the key, declared through a data annotation.
    /// </summary>
    [MaxLength(250)]
    public string Key { get; private set; }

    public DomainSettingModel GetReadmodel()
    {
        return new DomainSettingModel
        {
            Key = Key,
            Id = Id,
            Value = Json,
            IsDeleted = IsDeleted
        };
    }

    public void Update(DomainSettingModel data)
    {
        // A row with an empty Key accepts any Key; after that, only data with the identical Key
        // may update it.
        if ((Key != string.Empty) && (data.Key != Key))
        {
            throw new InvalidOperationException($"Cannot update setting with Key {Key} with data with a Key {data.Key}");
        }
        // The Id is taken only while the row still has 0. Row 7 given data Id 9 keeps 7 without
        // error.
        if ((Id == 0) && (data.Id != 0))
        {
            Id = data.Id;
        }
        Key = data.Key;
        IsDeleted = data.IsDeleted;
        // The domain Value is stored as is, with no serialization.
        Json = data.Value;
    }
}
