using System.Text.Json.Serialization;
using NorveRix.Controls;
using Xunit;

namespace NorveRix.Tests;

/// <summary>
///     001's jobs through the contexts its panes bind to, as the start's container builds them.
/// </summary>
public partial class ControlsTests
{
    [Fact]
    public async Task EveryContextResolvesFromTheStart()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var contexts = typeof(PropertyChangedNotificationInterceptor).Assembly.GetTypes()
            .Where(x => x.Name.EndsWith("Context", StringComparison.Ordinal) && x is { IsClass: true, IsAbstract: false }
                                                                          && !x.IsSubclassOf(typeof(JsonSerializerContext)))
            .ToList();
        Assert.True(contexts.Count > 15);
        Assert.All(contexts, x => Assert.IsType(x, container.Resolve(x)));
    }
}
