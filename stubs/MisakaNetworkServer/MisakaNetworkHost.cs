// Stand-in for the Misaka Network server and its sign-in service: starts the hub and the token endpoints in one web app, in a test's process or from Program.
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.SignalR;
using Microsoft.IdentityModel.Tokens;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Interfaces;
using MisakaNetwork.TransferModels.Unified;

namespace MisakaNetworkServer;

/// <summary>
///     The hub is at {Url}/UnifiedHub and takes the access tokens the sign-in endpoints at {Url}/ issue. The Update
///     methods change the data set and push the change to every connected client.
/// </summary>
public sealed class MisakaNetworkHost : IAsyncDisposable
{
    private readonly IHubContext<UnifiedHub, IUnifiedHubClient> _hub;

    private MisakaNetworkHost(WebApplication app, MisakaNetworkData data, SignInOptions signIn)
    {
        App = app;
        Data = data;
        SignIn = signIn;
        _hub = app.Services.GetRequiredService<IHubContext<UnifiedHub, IUnifiedHubClient>>();
        Url = app.Urls.First();
    }

    public WebApplication App { get; }

    public MisakaNetworkData Data { get; }

    public SignInOptions SignIn { get; }

    /// <summary>
    ///     The address the app listens on, with the port taken when 0 was asked for.
    /// </summary>
    public string Url { get; }

    public async ValueTask DisposeAsync()
    {
        await App.StopAsync().ConfigureAwait(false);
        await App.DisposeAsync().ConfigureAwait(false);
    }

    public static Task<MisakaNetworkHost> StartAsync(string dataFile, string url = "http://127.0.0.1:0", SignInOptions? signIn = null) =>
        StartAsync(MisakaNetworkData.Load(dataFile), url, signIn);

    public static async Task<MisakaNetworkHost> StartAsync(MisakaNetworkData data, string url = "http://127.0.0.1:0", SignInOptions? signIn = null)
    {
        signIn ??= new SignInOptions();
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            ApplicationName = typeof(MisakaNetworkHost).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.AddSingleton(data);
        // Keys only in memory, so nothing is written under the user's profile.
        builder.Services.AddDataProtection().UseEphemeralDataProtectionProvider();
        builder.Services.AddSignalR();
        builder.Services.AddAuthorization();
        builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
        {
            options.MapInboundClaims = false;
            options.TokenValidationParameters = new TokenValidationParameters
            {
                // The client reaches this app under whichever name its settings give, so only the signature and the
                // lifetime are checked.
                ValidateIssuer = false,
                ValidateAudience = false,
                IssuerSigningKey = signIn.SecurityKey
            };
            options.Events = new JwtBearerEvents
            {
                // WebSocket connections carry the token in the query string.
                OnMessageReceived = context =>
                {
                    var token = context.Request.Query["access_token"].ToString();
                    if (!string.IsNullOrEmpty(token))
                    {
                        context.Token = token;
                    }

                    return Task.CompletedTask;
                }
            };
        });

        var app = builder.Build();
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapHub<UnifiedHub>("/UnifiedHub");
        app.MapSignIn(signIn);
        await app.StartAsync().ConfigureAwait(false);
        return new MisakaNetworkHost(app, data, signIn);
    }

    public async Task UpdateAnimeAsync(UnifiedAnimeData anime)
    {
        Data.Store(Data.Anime, anime, x => x.Provider == anime.Provider && x.Id == anime.Id);
        await _hub.Clients.All.AnimeUpdate(anime).ConfigureAwait(false);
    }

    public async Task UpdateCharacterAsync(UnifiedCharacterData character)
    {
        Data.Store(Data.Characters, character, x => x.Provider == character.Provider && x.Id == character.Id);
        await _hub.Clients.All.CharacterUpdate(character).ConfigureAwait(false);
    }

    public async Task UpdateSeiyuuAsync(UnifiedSeiyuuData seiyuu)
    {
        Data.Store(Data.Seiyuu, seiyuu, x => x.Provider == seiyuu.Provider && x.Id == seiyuu.Id);
        await _hub.Clients.All.SeiyuuUpdate(seiyuu).ConfigureAwait(false);
    }

    public async Task UpdateTitlesAsync(AnidbAnimeTitles titles)
    {
        Data.Store(Data.Titles, titles, x => x.Id == titles.Id);
        await _hub.Clients.All.AnidbTitleUpdate(titles).ConfigureAwait(false);
    }
}
