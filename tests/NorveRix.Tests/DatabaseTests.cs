/*
 * Starts a container through TestStart on a new folder and checks that every entity type of the
 * model has its table in the SQLite database. It then stores a setting with one context and reads
 * it back with a second.
 */
using Microsoft.EntityFrameworkCore;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Settings;
using NorveRix.Models.SettingPersistence;
using Xunit;

namespace NorveRix.Tests;

public class DatabaseTests
{
    [Fact]
    public async Task StartCreatesTheSchemaAndASettingRoundTrips()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var factory = container.Resolve<IHyperContextFactory>();

        using (var context = factory.CreateHyperContext())
        {
            // EF Core maps a query for a scalar type to a column named Value, hence the alias.
            var tables = context.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table'").ToList();
            Assert.All(context.Model.GetEntityTypes(), x => Assert.Contains(x.GetTableName(), tables));

            context.UserSettingStorage.Add(new UserSettingStorageModel(new DomainSettingModel("Theme") { Value = "\"Dark\"" }));
            await context.SaveChangesAsync();
        }

        // A fresh context reads the row from the database rather than from the first context's
        // tracked entities.
        using (var context = factory.CreateHyperContext())
        {
            var setting = (await context.UserSettingStorage.SingleAsync(x => x.Key == "Theme")).GetReadmodel();
            Assert.Equal("Dark", setting.GetValue<string>());
            Assert.NotEqual(0, setting.Id);
        }
    }
}
