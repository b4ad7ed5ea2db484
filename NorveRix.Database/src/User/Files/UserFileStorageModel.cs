/*
 * A persisted user file row that converts to and from the domain file model. The parameterless
 * constructor fills the string columns with empty values. The model-taking constructor then copies
 * a domain model in through Update, and GetReadmodel copies the columns back out. The linked known
 * file, when loaded, is converted through its own GetReadmodel.
 */
using NorveRix.Database.User.Roots;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;

namespace NorveRix.Database.User.Files;

public class UserFileStorageModel : Interfaces.IProviderStorageModel<DomainUserFileModel>, Interfaces.IStorageModel<DomainUserFileModel>
{
    public UserFileStorageModel() : base()
    {
        Ed2K = string.Empty;
        FileCrc = string.Empty;
        XxHash = string.Empty;
        Filename = string.Empty;
        Fingerprint = string.Empty;
        Folder = string.Empty;
        Json = "{}";
        UpdateMethod = string.Empty;
    }

    /// <summary>
    /// Chaining to the parameterless constructor means any column Update does not assign keeps its
    /// empty default instead of null.
    /// </summary>
    public UserFileStorageModel(DomainUserFileModel model) : this()
    {
        Update(model);
    }

    
    public bool CrcVerified { get; set; }
    
    public string Ed2K { get; set; }
    
    public string FileCrc { get; set; }
    
    public string Filename { get; set; }
    
    public string Fingerprint { get; set; }
    
    public string Folder { get; set; }
    
    public DateTime HashCalculationDate { get; set; }
    public int Id { get; set; }
    
    public DateTime? ImportCompleted { get; set; }
    
    public bool IntentionalDuplicate { get; set; }
    public DateTime? IsDeleted { get; set; }
    public bool IsPlaceholder { get; set; }
    public string Json { get; set; }
    public UserKnownFileStorageModel? KnownFile { get; set; }
    public int KnownFileId { get; set; }
    public DateTime LastUpdate { get; set; }
    public UserRootStorageModel? Root { get; set; }
    public int RootId { get; set; }
    public long Size { get; set; }
    
    public string UpdateMethod { get; set; }
    public string XxHash { get; set; }
  

    /// <summary>
    /// Builds a new domain model from the columns. Provider is always DataProviders.User. KnownFile
    /// is converted only if the navigation was loaded; otherwise it is null. The Root navigation is
    /// not carried over, only RootId.
    /// </summary>
    public DomainUserFileModel GetReadmodel()
    {
        var readModel = new DomainUserFileModel
        {
            Id = this.Id,
            Filename = this.Filename,
            Fingerprint = this.Fingerprint,
            Folder = this.Folder,
            HashCalculationDate = HashCalculationDate,
            LastUpdate = LastUpdate,
            IsPlaceholder = IsPlaceholder,
            CrcVerified = CrcVerified,
            Ed2K = Ed2K,
            IsDeleted = IsDeleted,
            Size = Size,
            KnownFileId = KnownFileId,
            Provider = DataProviders.User,
            FileCrc = FileCrc,
            ImportCompleted = ImportCompleted,
            IntentionalDuplicate = IntentionalDuplicate,
            RootId = RootId,
            UpdateMethod = UpdateMethod,
            KnownFile = KnownFile?.GetReadmodel(),
            XxHash = XxHash
        };

        return readModel;
    }

    public void Update(DomainUserFileModel data)
    {
        // A row with Id 0 accepts any incoming Id. Once set, the Id must match exactly: row 5 with
        // data Id 7 throws, and so does row 5 with data Id 0.
        if (Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update entry with {Id} with a readmodel with Id {data.Id}");
        }

        Id = data.Id;
        Filename = data.Filename;
        Fingerprint = data.Fingerprint;
        Folder = data.Folder;
        HashCalculationDate = data.HashCalculationDate;
        LastUpdate = data.LastUpdate;
        IsPlaceholder = data.IsPlaceholder;
        CrcVerified = data.CrcVerified;
        Ed2K = data.Ed2K;        
        IsDeleted = data.IsDeleted;
        Size = data.Size;
        // Only the foreign key is copied; the KnownFile and Root navigations are left as they
        // were.
        KnownFileId = data.KnownFileId;
        FileCrc = data.FileCrc;
        ImportCompleted = data.ImportCompleted;
        IntentionalDuplicate = data.IntentionalDuplicate;
        RootId = data.RootId;
        UpdateMethod = data.UpdateMethod;
        XxHash = data.XxHash;
    }    
}
