/*
 * Maintains an on-disk Lucene index of item titles and genres, split into 2 to 5 character
 * lowercase n-grams, and searches it by breaking the search text into the same n-grams and then
 * filtering the hits by string similarity. Subclasses supply the items through the abstract
 * loaders, while this base class handles rebuilds, batch and queued single adds, optimization and
 * searches. One single-permit semaphore serializes every index operation, including the background
 * queue consumer started in the constructor. Statistics live in properties, are copied to and from
 * an IndexOptions setting, and decide whether a rebuild runs at start-up or an optimization is
 * due.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Lucene.Net.Analysis.NGram;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Serilog;
using VaraniumSharp.Concurrency;
using VaraniumSharp.Interfaces.Wrappers;

namespace NorveRix.Management.Managers.Indexing.Base;

/// <summary>
/// Derived classes pass an index name, which names both the index subfolder and the persisted
/// "{name} Options" setting, and implement the five loaders below.
/// </summary>
public abstract class IndexManagerBase : INotifyPropertyChanged, IAsyncDisposable
{
    /// <summary>
    /// Field names and values written into every Lucene document; the search code reads documents
    /// back by these same names, so changing one makes older indexes unreadable to the search.
    /// </summary>
    private const string TitleText = "Title";
    private const string GenreSearchType = "Genre";
    private const string FieldNameForId = "ID";
    private const string FieldNameForFullTitle = "FullTitle";
    /// <summary>
    /// IDs queued by AddToIndex and taken one at a time by ProcessQueueAsync.
    /// </summary>
    private readonly BlockingCollection<int> _addQueue = [];
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFeedbackManager _feedbackManager;
    private readonly IFileWrapper _fileWrapper;
    private readonly string _iconName;
    private readonly string _indexDirectory;
    private readonly ILogger _logger;
    private readonly IPerformanceManager _performanceManager;
    private readonly ISettingManager _settingManager;
    /// <summary>
    /// Held by every public index operation and by the queue consumer. It is not reentrant, so code
    /// that already holds it must release it before calling another method that waits on it.
    /// </summary>
    private readonly SemaphoreSlim _slimSemaphore = new(1);
    /// <summary>
    /// Persisted copy of the statistics. It is filled by LoadSettings and refreshed only in
    /// UpdateSettingsAsync, so between saves it can lag behind the live properties.
    /// </summary>
    private IndexOptions? _indexOptions;

    private bool backgroundProcessing;

    private bool canOptimize;

    private bool canRebuild;

    /// <summary>
    /// Raised on every call to ChangeBackgroundProcessingState, even when the value does not
    /// change, unlike PropertyChanged for BackgroundProcessing.
    /// </summary>
    public event EventHandler<bool>? BackgroundProcessingStateChanged;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Used by a rebuild at High or Extreme performance levels, where every item is loaded before
    /// writing.
    /// </summary>
    protected abstract Task<List<IndexItem>> GetAllItemsToIndexAsync();

    /// <summary>
    /// A null result, or an item with an empty title, is logged and skipped by AddItemToIndexAsync.
    /// </summary>
    protected abstract Task<IndexItem?> GetDetailsForIdAsync(int id);

    /// <summary>
    /// Used by a rebuild at lower performance levels, where each ID is fetched and written
    /// separately.
    /// </summary>
    protected abstract Task<List<int>> GetIdsOfEntriesToIndexAsync();

    /// <summary>
    /// A null result counts as zero items, so the batch add does nothing but log.
    /// </summary>
    protected abstract Task<List<IndexItem>?> GetItemsToIndexByIdAsync(List<int> ids);

    /// <summary>
    /// Handles one-character searches, which the n-gram search cannot serve because its shortest
    /// gram is two characters.
    /// </summary>
    protected abstract Task<List<int>> SingleLetterSearchAsync(string searchTerm);

    /// <summary>
    /// The fields must all be set before LoadSettings runs, because it may start a rebuild in the
    /// background that uses them.
    /// </summary>
    protected IndexManagerBase(
        ILogger logger,
        IFeedbackManager feedbackManager,
        ISettingManager settingManager,
        IPerformanceManager performanceManager,
        IDirectoryWrapper directoryWrapper,
        IFileWrapper fileWrapper,
        DataPathHelper dataPathHelper,
        string indexName)
    {
        _logger = logger;
        _feedbackManager = feedbackManager;
        _settingManager = settingManager;
        _performanceManager = performanceManager;
        _directoryWrapper = directoryWrapper;
        _fileWrapper = fileWrapper;
        IndexName = indexName;

        // Must be true before the consumer starts, because ProcessQueueAsync loops while it holds.
        CanProcessQueue = true;
        _indexDirectory = Path.Combine(dataPathHelper.IndexStoragePath, indexName);

        _iconName = "Index.png";
        LastAddedEntry = string.Empty;
        LastSearch = string.Empty;

        SetButtonState(true);
        LoadSettings();

        // Starts the queue consumer without awaiting it; it runs for the whole lifetime of the
        // instance.
        _ = Task.Run(ProcessQueueAsync);
    }

    public bool BackgroundProcessing
    {
        get => backgroundProcessing;
        private set
        {
            if (backgroundProcessing == value) return;

            backgroundProcessing = value;
            OnPropertyChanged();
        }
    }

    public bool CanOptimize
    {
        get => canOptimize;
        private set
        {
            if (canOptimize == value) return;

            canOptimize = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Set once in the constructor and never changed, so the queue loop ends only when Take throws.
    /// </summary>
    private bool CanProcessQueue { get; }

    public bool CanRebuild
    {
        get => canRebuild;
        private set
        {
            if (canRebuild == value) return;

            canRebuild = value;
            OnPropertyChanged();
        }
    }

    public string IndexName { get; }

    /// <summary>
    /// Counts n-gram documents written rather than items, since each title or genre adds one
    /// document per gram.
    /// </summary>
    public long ItemsAddedSinceLastOptimization { get; private set; }

    public string LastAddedEntry { get; private set; }

    public DateTime LastIndexOptimization { get; private set; }

    public DateTime LastItemAddedDate { get; private set; }

    public TimeSpan LastOptimizationDuration { get; private set; }

    public DateTime LastRebuild { get; private set; }

    public TimeSpan LastRebuildDuration { get; private set; }

    public string LastSearch { get; private set; }

    public TimeSpan LastSearchDuration { get; private set; }

    public int LastSearchResults { get; private set; }

    public IndexStatus Status { get; private set; }

    /// <summary>
    /// Queues a single item for addition to the index
    /// </summary>
    /// <param name="animeId">The ID of the item to add</param>
    public void AddToIndex(int animeId)
    {
        // Returns right away; the item is written later by ProcessQueueAsync when the semaphore is
        // free. Once the object is disposed, Add throws.
        _addQueue.Add(animeId);
    }

    public async Task BatchAddToIndexAsync(List<int> animeIds)
    {
        // DateTime.MinValue means no rebuild has ever finished. A full rebuild already indexes
        // every item, so the requested IDs are not added separately.
        if (LastRebuild == DateTime.MinValue)
        {
            _logger.Information("Index has not been built yet, so will be built rather than adding a batch");
            await RebuildIndexAsync().ConfigureAwait(false);
            return;
        }

        // Acquired only after the rebuild check, because RebuildIndexAsync takes the same
        // semaphore itself.
        await _slimSemaphore.WaitAsync().ConfigureAwait(false);

        try
        {
            ChangeBackgroundProcessingState(true);
            SetButtonState(false);
            Status = IndexStatus.Adding;

            List<IndexItem>? itemsToIndex = null;
            List<int>? ids = null;

            // High and Extreme levels load every item up front and write them through one
            // IndexWriter. Lower levels carry only IDs and fetch and write each item on its own,
            // keeping fewer items in memory at once.
            if (_performanceManager.PerformanceLevel is PerformanceLevels.High or PerformanceLevels.Extreme)
            {
                itemsToIndex = await GetItemsToIndexByIdAsync(animeIds).ConfigureAwait(false);
            }
            else
            {
                ids = animeIds;
            }

            // Exactly one of the two lists is set, depending on the performance level; a null list
            // from the loader gives zero.
            var itemCount = itemsToIndex?.Count ?? ids?.Count ?? 0;

            var feedbackControl =
                _feedbackManager.CreateProgressFeedbackEntry($"Batch adding to {IndexName} index",
                    $"Batch adding to {IndexName} index", _iconName, itemCount);
            // The success flag is ignored here because an empty batch needs no further handling.
            _ = await BatchAddEntriesToIndexAsync(itemsToIndex, ids, itemCount, feedbackControl).ConfigureAwait(false);

            _feedbackManager.RemoveEntry(feedbackControl);
        }
        finally
        {
            ChangeBackgroundProcessingState(false);
            SetButtonState(true);
            _slimSemaphore.Release();
        }
    }

    /// <summary>
    /// Only releases the queue and the semaphore; Lucene directories and writers are opened and
    /// disposed inside each operation.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        DisposeAsync(true);
        GC.SuppressFinalize(this);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Merges the index down to a single segment. Runs under the semaphore, so a caller that holds
    /// it must release it before calling.
    /// </summary>
    public async Task OptimizeIndexAsync()
    {
        await _slimSemaphore.WaitAsync().ConfigureAwait(false);

        try
        {
            var stopWatch = Stopwatch.StartNew();
            SetButtonState(false);
            Status = IndexStatus.Optimizing;

            var feedbackControl =
                _feedbackManager.CreateIndeterminateProgressFeedbackEntry("Optimizing Index",
                    $"Optimizing {_indexOptions} index", _iconName);

            ChangeBackgroundProcessingState(true);

            _logger.Information("Index optimization started");

            // A missing directory is only logged; the statistics are still saved in the finally
            // block.
            if (_directoryWrapper.Exists(_indexDirectory))
            {
                try
                {
                    using var dir = FSDirectory.Open(_indexDirectory);
                    var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
                    analyzer.MaxTokenLength = 1250;
                    var indexConfig = new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer);

                    using var writer = new IndexWriter(dir, indexConfig);
                    // Merges all segments into one, which can take a long time on a large index.
                    writer.ForceMerge(1);

                    // Only updated when the merge succeeds, so a failed optimization leaves the
                    // counter in place and RebuildOrOptimizeIndexAsync will try again.
                    LastIndexOptimization = DateTime.Now;
                    ItemsAddedSinceLastOptimization = 0;

                    stopWatch.Stop();
                    LastOptimizationDuration = stopWatch.Elapsed;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error occurred while optimizing the Index");
                }
            }
            else
            {
                _logger.Warning("Index directory {IndexDirectory} doesn't exist", _indexDirectory);
            }

            _feedbackManager.RemoveEntry(feedbackControl);
        }
        finally
        {
            SetButtonState(true);
            ChangeBackgroundProcessingState(false);
            Status = IndexStatus.Idle;
            await UpdateSettingsAsync(false).ConfigureAwait(false);
            _slimSemaphore.Release();
        }
    }

    /// <summary>
    /// Deletes the index files and writes every item again, then runs an optimization once the
    /// semaphore has been released.
    /// </summary>
    public async Task RebuildIndexAsync()
    {
        await _slimSemaphore.WaitAsync().ConfigureAwait(false);

        try
        {
            // Saves ReindexingRequired = true before any file is touched. If the process stops
            // part way, LoadSettings sees the flag on the next start and rebuilds again. The
            // finally block clears it.
            await UpdateSettingsAsync(true);
            var stopWatch = Stopwatch.StartNew();
            ChangeBackgroundProcessingState(true);
            SetButtonState(false);
            Status = IndexStatus.Building;

            List<IndexItem>? itemsToIndex = null;
            List<int>? itemIdsToIndex = null;

            if (_performanceManager.PerformanceLevel is PerformanceLevels.High or PerformanceLevels.Extreme)
            {
                itemsToIndex = await GetAllItemsToIndexAsync().ConfigureAwait(false);
            }
            else
            {
                itemIdsToIndex = await GetIdsOfEntriesToIndexAsync().ConfigureAwait(false);
            }

            var itemCount = itemsToIndex?.Count ?? itemIdsToIndex?.Count ?? 0;

            var feedbackControl =
                _feedbackManager.CreateProgressFeedbackEntry($"Rebuilding {IndexName} index",
                    $"Rebuilding {IndexName} index", _iconName, itemCount);

            // Must run before writing, because AddItemToIndexDocument skips any title already in
            // the committed index; without clearing, every existing title would be skipped.
            ClearIndex();
            // With zero items this returns early: LastRebuild stays unchanged, the finally block
            // still saves the settings, and no optimization follows.
            if (!await BatchAddEntriesToIndexAsync(itemsToIndex, itemIdsToIndex, itemCount, feedbackControl)
                .ConfigureAwait(false))
            {
                return;
            }

            LastRebuild = DateTime.Now;

            stopWatch.Stop();
            LastRebuildDuration = stopWatch.Elapsed;

            _feedbackManager.RemoveEntry(feedbackControl);
        }
        finally
        {
            Status = IndexStatus.Idle;
            await UpdateSettingsAsync(false).ConfigureAwait(false);
            SetButtonState(true);
            _slimSemaphore.Release();
        }

        // Runs outside the try/finally because OptimizeIndexAsync waits on the same semaphore,
        // which would deadlock if it were still held.
        await StaTask.Run(async () => await OptimizeIndexAsync().ConfigureAwait(false)).ConfigureAwait(false);
    }

    /// <summary>
    /// Rebuilds when the index folder is missing; otherwise optimizes only when enough n-gram
    /// documents have been added.
    /// </summary>
    public async Task RebuildOrOptimizeIndexAsync()
    {
        if (!_directoryWrapper.Exists(_indexDirectory))
        {
            await RebuildIndexAsync().ConfigureAwait(false);
        }
        else
        {
            // Reads the persisted count, not the live property. For example, 25000 skips the
            // optimization and 25001 runs it.
            if (_indexOptions!.ItemsAddedSinceLastOptimization <= 25000)
            {
                _logger.Information("Not optimizing Index as item add threshold has not been reached");
                return;
            }

            await StaTask.Run(async () => await OptimizeIndexAsync().ConfigureAwait(false)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Always a title search; the genre path of SearchForItemAsync is not reachable from here.
    /// </summary>
    public async Task<List<int>> SearchForItemsByTitleAsync(string searchString)
    {
        return await SearchForItemAsync(searchString, false);
    }

    /// <summary>
    /// Writes all items through one IndexWriter and commits once at the end. The writer is created
    /// before the try, so a LockObtainFailedException from its constructor reaches the caller,
    /// which handles the retry.
    /// </summary>
    private void AddItemsToIndex(List<IndexItem> items, ProgressFeedback feedbackControl)
    {
        _directoryWrapper.CreateDirectory(_indexDirectory);
        using var dir = FSDirectory.Open(_indexDirectory);
        var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
        var indexConfig = new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer);
        analyzer.MaxTokenLength = 1250;
        // The writer takes the index write lock, so another open writer on the same folder makes
        // this constructor throw LockObtainFailedException.
        var indexer = new IndexWriter(dir, indexConfig);

        var itemCounter = 0;

        try
        {
            // itemCounter counts items for the progress display, while totalResultsAdded counts
            // documents; a title such as "naruto" adds 5+4+3+2 = 14 grams of lengths 2 to 5.
            foreach (var itemToIndex in items)
            {
                int totalResultsAdded = 0;
                ++itemCounter;
                totalResultsAdded += AddItemToIndexDocument(ref indexer, itemToIndex.Title, itemToIndex.Id.ToString(),
                    TitleText); // Show Name
                totalResultsAdded += itemToIndex.AlternativeTitles.Sum(title =>
                    AddItemToIndexDocument(ref indexer, title, itemToIndex.Id.ToString(), TitleText)); // Alternative Titles
                totalResultsAdded += itemToIndex.Genres.Sum(genre =>
                    AddItemToIndexDocument(ref indexer, genre, itemToIndex.Id.ToString(), GenreSearchType)); // Genre Tags

                ItemsAddedSinceLastOptimization += totalResultsAdded;
                LastAddedEntry = itemToIndex.Title;
                LastItemAddedDate = DateTime.Now;
                feedbackControl?.UpdateProcessedItems(itemCounter);
            }

            // Nothing written in this run is visible to readers, including ItemExistsInIndex,
            // until this commit.
            indexer.Commit();
        }
        finally
        {
            indexer.Dispose();
        }
    }

    /// <summary>
    /// Retries the whole item list after RetryTimeout whenever the write lock cannot be obtained.
    /// Other exceptions are not caught and reach the caller.
    /// </summary>
    private async Task AddItemsToIndexWithExceptionHandlingAsync(List<IndexItem> items, ProgressFeedback feedbackControl,
        int retries)
    {
        var shouldRetry = false;
        // With the default MaximumRetries of 5, calls with retries 0 to 4 leave 5 down to 1
        // remaining and retry, and the call with retries 5 leaves 0 and gives up. That makes at
        // most 6 attempts with 5 waits.
        var remainingRetries = _indexOptions!.MaximumRetries - retries;

        try
        {
            AddItemsToIndex(items, feedbackControl);
        }
        catch (LockObtainFailedException ex)
        {
            // The recursive call happens after the catch block, so the delay and the next attempt
            // run outside the exception handler.
            if (remainingRetries > 0)
            {
                _logger.Warning(ex,
                    "Could not obtain Lock to write items to the Index. This call will be retried another {RemainingRetries} times",
                    remainingRetries);
                shouldRetry = true;
                await Task.Delay(_indexOptions.RetryTimeout);
            }
            else
            {
                _logger.Error(ex,
                    "Could not obtain Lock to write items to the Index after {MaximumRetries}. No further attempts will be made",
                    _indexOptions.MaximumRetries);
            }
        }

        if (shouldRetry)
        {
            await AddItemsToIndexWithExceptionHandlingAsync(items, feedbackControl, retries + 1).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Indexes one item with its own writer and commit. Batch callers pass updateSettings false so
    /// settings are not saved after every item, while the queue consumer passes true.
    /// </summary>
    private async Task AddItemToIndexAsync(int animeId, bool updateSettings)
    {
        long itemsAdded = 0;

        var itemToIndex = await GetDetailsForIdAsync(animeId).ConfigureAwait(false);
        // An empty title is treated as missing, because the item's n-gram and duplicate checks
        // need a main title.
        if (itemToIndex is null || string.IsNullOrEmpty(itemToIndex.Title))
        {
            _logger.Error("Could not locate details for {AniDbId} to add to the index", animeId);
            return;
        }

        // The directory is created first so FSDirectory.Open and the writer can start a new index
        // on first use.
        _directoryWrapper.CreateDirectory(_indexDirectory);
        using var luceneDir = FSDirectory.Open(_indexDirectory);

        var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
        var indexConfig = new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer);
        analyzer.MaxTokenLength = 1250;
        // Created outside the try, so a lock failure here reaches the caller before anything is
        // written.
        var indexer = new IndexWriter(luceneDir, indexConfig);

        try
        {
            itemsAdded +=
                AddItemToIndexDocument(ref indexer, itemToIndex.Title, itemToIndex.Id.ToString(), TitleText); // Show Name
            itemsAdded += itemToIndex.AlternativeTitles.Sum(title =>
                AddItemToIndexDocument(ref indexer, title, itemToIndex.Id.ToString(), TitleText)); // Alternative Titles
            itemsAdded += itemToIndex.Genres.Sum(genre =>
                AddItemToIndexDocument(ref indexer, genre, itemToIndex.Id.ToString(), GenreSearchType)); // Genre Tags

            indexer.Commit();
        }
        finally
        {
            indexer.Dispose();
        }

        ItemsAddedSinceLastOptimization += itemsAdded;
        LastAddedEntry = itemToIndex.Title;
        LastItemAddedDate = DateTime.Now;

        if (updateSettings)
        {
            await UpdateSettingsAsync(false).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Writes one document per n-gram of indexValue and returns how many it wrote, or 0 when the
    /// same full text is already in the committed index.
    /// </summary>
    private int AddItemToIndexDocument(ref IndexWriter indexer, string indexValue, string animeId, string type)
    {
        var fullTitle = indexValue;

        // The check matches the exact text, regardless of ID, so a title already indexed for one
        // item is skipped for any other item that has the same title or genre text. Text written
        // by the current writer but not yet committed is not seen.
        if (ItemExistsInIndex(fullTitle))
        {
            return 0;
        }

        var resultsAdded = 0;
        // Lowercased with the invariant culture so grams match the search side, which lowercases
        // the same way; grams are 2 to 5 characters long.
        using var ng = new NGramTokenizer(LuceneVersion.LUCENE_48,
            new StringReader(indexValue.ToLower(CultureInfo.InvariantCulture)), 2, 5);
        ng.Reset();
        while (ng.IncrementToken())
        {
            var token = ng.GetAttribute<Lucene.Net.Analysis.TokenAttributes.ICharTermAttribute>();

            // ID and the original, unlowercased full text are stored in every gram document, so
            // each search hit can be mapped back to its item and filtered by NarrowSearch.
            var document = new Document
            {
                new TextField(FieldNameForId, animeId, Field.Store.YES),
                new TextField(type, token!.ToString(), Field.Store.YES),
                new StringField(FieldNameForFullTitle, fullTitle, Field.Store.YES)
            };

            indexer.AddDocument(document);
            resultsAdded++;
        }

        return resultsAdded;
    }

    /// <summary>
    /// Returns false only when there is nothing to add, after clearing the busy state and removing
    /// the progress entry. Otherwise it returns true, even if single items failed and were only
    /// logged.
    /// </summary>
    private async Task<bool> BatchAddEntriesToIndexAsync(List<IndexItem>? items, List<int>? ids, int totalShows,
        ProgressFeedback feedbackControl)
    {
        if (totalShows == 0)
        {
            _logger.Information("There are no items available to add to the index");
            ChangeBackgroundProcessingState(false);
            _feedbackManager.RemoveEntry(feedbackControl);
            return false;
        }

        // The performance level must match the caller's choice, because the caller filled only the
        // list that matches that level.
        if (_performanceManager.PerformanceLevel is PerformanceLevels.High or PerformanceLevels.Extreme)
        {
            await AddItemsToIndexWithExceptionHandlingAsync(items ?? [], feedbackControl, 0).ConfigureAwait(false);
        }
        else
        {
            var counter = 0;
            // Each ID opens, commits and disposes its own writer, so only one item is held in
            // memory at a time.
            var idQueue = new Queue<int>(ids ?? Enumerable.Empty<int>());
            while (idQueue.TryDequeue(out var show))
            {
                try
                {
                    counter++;
                    await AddItemToIndexAsync(show, false).ConfigureAwait(false);
                }
                catch (LockObtainFailedException ex)
                {
                    _logger.Warning(ex,
                        "Could not obtain Lock to write to the Index. Item was added back to the queue for retry");
                    // Re-queued at the end so other IDs are tried first; counter still advances
                    // for each attempt.
                    idQueue.Enqueue(show);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Failed to add {ItemToIndex} to Index", show);
                }

                feedbackControl.UpdateProcessedItems(counter);
            }
        }

        return true;
    }

    /// <summary>
    /// Sets the bindable property and raises the event for any listeners that subscribe to the
    /// event rather than to PropertyChanged.
    /// </summary>
    private void ChangeBackgroundProcessingState(bool state)
    {
        BackgroundProcessing = state;
        BackgroundProcessingStateChanged?.Invoke(this, state);
    }

    /// <summary>
    /// Deletes the files found in the index folder but keeps the folder; the next writer then
    /// creates a new, empty index.
    /// </summary>
    private void ClearIndex()
    {
        if (_directoryWrapper.Exists(_indexDirectory))
        {
            var files = _directoryWrapper.EnumerateFiles(_indexDirectory);
            foreach (var file in files)
            {
                _fileWrapper.DeleteFile(file);
            }

            _logger.Information("Cleared Index files from {IndexDirectory}", _indexDirectory);
        }
    }

    /// <summary>
    /// Only the managed path does any work; the queue is disposed here, and this also ends the
    /// consumer loop.
    /// </summary>
    private void DisposeAsync(bool disposing)
    {
        if (!disposing) return;

        _addQueue.Dispose();
        _slimSemaphore.Dispose();
    }

    /// <summary>
    /// Returns item IDs whose stored grams match grams of the search text and whose full text
    /// passes NarrowSearch. A missing index gives an empty list, and a Lucene error keeps whatever
    /// was collected before it.
    /// </summary>
    private List<int> DoSearch(string searchString, string searchType)
    {
        // Keeps the original text because searchString is overwritten with each escaped gram
        // below, while NarrowSearch needs the whole term.
        var fullTitle = searchString;
        var directory = _indexDirectory;
        if (!_directoryWrapper.Exists(directory))
        {
            _logger.Warning("No index location set or directory {IndexDirectory} doesn't exists", directory);
            return [];
        }

        var results = new List<Result>();

        try
        {
            using var luceneDir = FSDirectory.Open(_indexDirectory);
            using var reader = DirectoryReader.Open(luceneDir);

            var searcher = new IndexSearcher(reader);
            // Uses the same 2 to 5 gram split and lowercasing as indexing, so "abc" queries ab,
            // abc and bc.
            var ng = new NGramTokenizer(LuceneVersion.LUCENE_48,
                new StringReader(searchString.ToLower(CultureInfo.InvariantCulture)), 2, 5);
            ng.Reset();
            while (ng.IncrementToken())
            {
                var token = ng.GetAttribute<Lucene.Net.Analysis.TokenAttributes.ICharTermAttribute>();
                var queryParserForType = new QueryParser(LuceneVersion.LUCENE_48, searchType,
                    new StandardAnalyzer(LuceneVersion.LUCENE_48));

                // Escaping stops characters in the search text from being read as query syntax by
                // the parser.
                searchString = QueryParserBase.Escape(token.ToString()!);
                var query = queryParserForType.Parse(searchString);
                var collector = TopScoreDocCollector.Create(1000, true);

                searcher.Search(query, collector);
                // Keeps up to 1000 top hits per gram and drops those scoring below 1.
                var array = collector.GetTopDocs().ScoreDocs.Where(t => t.Score >= 1).ToArray();
                var hits = array.Select(x => x.Doc).ToList();

                foreach (var doc in hits.Select(hit => searcher.Doc(hit)))
                {
                    var addMe = new Result
                    {
                        AnimeId = int.Parse(doc.Get(FieldNameForId)), FullTitle = doc.Get(FieldNameForFullTitle),
                        Title = doc.Get(searchType)
                    };

                    // Removes duplicates by item and matched gram, so one item can still appear
                    // once for each distinct gram it matched.
                    if (results.Find(t => t.AnimeId == addMe.AnimeId && t.Title == addMe.Title) is null)
                    {
                        results.Add(addMe);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error occurred while searching the index");
        }

        // Filters against the whole original term. NarrowSearch may return one item more than
        // once; SearchForItemAsync removes the duplicates later.
        return NarrowSearch(results, fullTitle).Select(t => t.AnimeId).ToList();
    }

    /// <summary>
    /// Looks for a Lucene commit file (segments.gen or segments_N), so a folder that exists but is
    /// empty or was just cleared counts as no index.
    /// </summary>
    private static bool IsIndexExists(string indexPath)
    {
        var indexDirInfo = new DirectoryInfo(indexPath);
        if (!indexDirInfo.Exists)
        {
            return false;
        }

        return indexDirInfo.GetFiles().Any(x => x.Name is "segments.gen" || x.Name.StartsWith("segments_"));
    }

    /// <summary>
    ///     Checks if the given <paramref name="fullTitle" /> exists in the Lucene index.
    /// </summary>
    /// <param name="fullTitle">The full title of the anime to check.</param>
    /// <returns><see langword="true" /> if the <paramref name="fullTitle" /> exists else <see langword="false" />.</returns>
    private bool ItemExistsInIndex(string fullTitle)
    {
        try
        {
            if (!IsIndexExists(_indexDirectory))
            {
                return false;
            }

            using var luceneDir = FSDirectory.Open(_indexDirectory);
            using var reader = DirectoryReader.Open(luceneDir);
            // FullTitle is indexed whole, so only the same full title matches, not a word of a
            // longer one.
            var term = new Term(FieldNameForFullTitle, fullTitle);
            // FullTitle is a StringField, so it is indexed as one untokenized term and DocFreq
            // counts only documents whose full text is identical, including its case.
            return reader.DocFreq(term) > 0;
        }
        catch (IndexNotFoundException)
        {
            return false;
        }
    }

    /// <summary>
    /// Missing settings mean a first run, so defaults are created with ReindexingRequired set and a
    /// rebuild starts below.
    /// </summary>
    private void LoadSettings()
    {
        var settingName = $"{IndexName} Options";

        _indexOptions = _settingManager.LoadSettings<IndexOptions>(settingName) ?? new IndexOptions(settingName)
        {
            ReindexingRequired = true,
            ItemsAddedSinceLastOptimization = 0,
            LastIndexOptimization = DateTime.MinValue,
            LastAddedEntry = string.Empty,
            LastSearch = string.Empty,
            LastSearchResults = 0,
            LastItemAddedDate = DateTime.MinValue,
            LastRebuildDuration = TimeSpan.Zero,
            LastOptimizationDuration = TimeSpan.Zero,
            LastSearchDuration = TimeSpan.Zero,
            LastRebuild = DateTime.MinValue,
            Status = IndexStatus.Idle,
            MaximumRetries = 5,
            RetryTimeout = TimeSpan.FromSeconds(30)
        };

        LastIndexOptimization = _indexOptions.LastIndexOptimization;
        ItemsAddedSinceLastOptimization = _indexOptions.ItemsAddedSinceLastOptimization;
        LastAddedEntry = _indexOptions.LastAddedEntry;
        LastSearch = _indexOptions.LastSearch;
        LastSearchResults = _indexOptions.LastSearchResults;
        LastItemAddedDate = _indexOptions.LastItemAddedDate;
        LastRebuildDuration = _indexOptions.LastRebuildDuration;
        LastOptimizationDuration = _indexOptions.LastOptimizationDuration;
        LastSearchDuration = _indexOptions.LastSearchDuration;
        LastRebuild = _indexOptions.LastRebuild;
        Status = _indexOptions.Status;

        // The rebuild runs in the background without being awaited, so the constructor returns
        // while it is still waiting for or holding the semaphore.
        if (_indexOptions.ReindexingRequired)
        {
            _logger.Information("Index rebuild is required - Rebuilding the Index");
            _ = Task.Run(RebuildIndexAsync);
        }
    }

    /// <summary>
    /// Keeps a result when its lowercased full text is more than 50 by EstimateStringMatchAccuracy,
    /// or when the longest common substring is as long as the whole search term.
    /// </summary>
    private ConcurrentBag<Result> NarrowSearch(IEnumerable<Result> results, string searchTerm)
    {
        var newResultSet = new ConcurrentBag<Result>();
        var lookupTerm = searchTerm.ToLower(CultureInfo.InvariantCulture);

        Parallel.ForEach(results, result =>
        {
            try
            {
                var fullTitle = result.FullTitle.ToLower(CultureInfo.InvariantCulture);
                var accuracy = fullTitle.EstimateStringMatchAccuracy(lookupTerm);
                var longestSubString = fullTitle.LongestCommonSubstring(lookupTerm);

                // For example, the term "naruto" against "naruto shippuden" has a longest common
                // substring of 6, equal to the term length, so it is kept whatever its accuracy.
                if (accuracy <= 50 && longestSubString != lookupTerm.Length)
                {
                    return;
                }

                // Title now holds the full text rather than the matched gram. Because results are
                // added in parallel, the bag has no defined order.
                var addMe = new Result { AnimeId = result.AnimeId, Title = result.FullTitle };
                newResultSet.Add(addMe);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occurred while lookup up details");
            }
        });

        return newResultSet;
    }

    /// <summary>
    /// Runs for the object's lifetime. Take blocks a pool thread while the queue is empty, and
    /// after the queue is disposed Take throws, which ends the loop.
    /// </summary>
    private async Task ProcessQueueAsync()
    {
        while (CanProcessQueue)
        {
            // Taken outside the try, so an exception from Take ends the loop instead of being
            // logged.
            var item = _addQueue.Take();

            try
            {
                await _slimSemaphore.WaitAsync().ConfigureAwait(false);
                Status = IndexStatus.Adding;
                await AddItemToIndexAsync(item, true).ConfigureAwait(false);
            }
            catch (LockObtainFailedException ex)
            {
                // The ID is put back at the end of the queue and tried again on a later pass, with
                // no retry limit.
                _addQueue.Add(item);
                _logger.Warning(ex,
                    "Could not obtain Lock to write to the Index. Item was added back to the queue for retry");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to add {ItemToIndex} to Index", item);
            }
            finally
            {
                Status = IndexStatus.Idle;
                _slimSemaphore.Release();
            }
        }
    }

    /// <summary>
    /// Serializes searches with indexing and records the term, result count and duration, which are
    /// saved in the finally block even when the search throws.
    /// </summary>
    private async Task<List<int>> SearchForItemAsync(string searchTerm, bool searchGenre)
    {
        await _slimSemaphore.WaitAsync().ConfigureAwait(false);

        try
        {
            var stopWatch = Stopwatch.StartNew();
            Status = IndexStatus.Searching;
            SetButtonState(false);
            LastSearch = searchTerm;

            _logger.Debug("Starting search for {SearchTerm}. Is genre search: {SearchGenre}", searchTerm, searchGenre);
            List<int> searchResults;

            // One character produces no 2 to 5 character grams, so this case goes to the subclass.
            // An empty term goes to DoSearch and returns nothing.
            if (searchTerm.Length == 1)
            {
                searchResults = await SingleLetterSearchAsync(searchTerm).ConfigureAwait(false);
            }
            else
            {
                var searchType = searchGenre ? GenreSearchType : TitleText;
                searchResults = DoSearch(searchTerm, searchType);
            }

            // Deduplicates IDs, since both the gram hits and NarrowSearch can return the same item
            // more than once.
            var totalResults = searchResults.Distinct().ToList();
            LastSearchResults = totalResults.Count;

            stopWatch.Stop();
            LastSearchDuration = stopWatch.Elapsed;

            return totalResults;
        }
        finally
        {
            // Saved before Status is reset, so the persisted status is still Searching;
            // LoadSettings restores that value on the next start.
            await UpdateSettingsAsync(false).ConfigureAwait(false);
            Status = IndexStatus.Idle;
            SetButtonState(true);
            _slimSemaphore.Release();
        }
    }

    /// <summary>
    /// Optimize and rebuild are enabled and disabled together while an operation holds the index.
    /// </summary>
    private void SetButtonState(bool enabled)
    {
        CanOptimize = enabled;
        CanRebuild = enabled;
    }

    /// <summary>
    /// Copies every live statistic into the persisted options and saves them. Pass true only when
    /// an interrupted operation should force a rebuild on the next start.
    /// </summary>
    private async Task UpdateSettingsAsync(bool reindexRequired)
    {
        _indexOptions!.ReindexingRequired = reindexRequired;
        _indexOptions.LastIndexOptimization = LastIndexOptimization;
        _indexOptions.ItemsAddedSinceLastOptimization = ItemsAddedSinceLastOptimization;
        _indexOptions.LastAddedEntry = LastAddedEntry;
        _indexOptions.LastSearch = LastSearch;
        _indexOptions.LastSearchResults = LastSearchResults;
        _indexOptions.LastItemAddedDate = LastItemAddedDate;
        _indexOptions.LastRebuildDuration = LastRebuildDuration;
        _indexOptions.LastOptimizationDuration = LastOptimizationDuration;
        _indexOptions.LastSearchDuration = LastSearchDuration;
        _indexOptions.LastRebuild = LastRebuild;
        _indexOptions.Status = Status;

        // Saved under the setting name that LoadSettings reads.
        var settingModel = new DomainSettingModel(_indexOptions.SettingName);
        settingModel.SetValue(_indexOptions);
        await _settingManager.SaveSettingsAsync(settingModel).ConfigureAwait(false);
    }

    /// <summary>
    /// Called by the property setters only after a real change of value.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChangedNotificationInterceptor.Intercept(this,
            () => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)), propertyName);
    }

    /// <summary>
    /// A hit during search: Title holds the matched gram in DoSearch and the full text in
    /// NarrowSearch.
    /// </summary>
    private sealed class Result
    {
        public Result()
        {
            FullTitle = string.Empty;
            Title = string.Empty;
        }

        public int AnimeId { get; init; }

        public string FullTitle { get; init; }

        public string Title { get; init; }
    }
}
