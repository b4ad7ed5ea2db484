#pragma warning disable CA1707, CS8981, IDE1006

using NorveRix.Database.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace NorveRix.Database.Migrations
{
    [DbContext(typeof(HyperContext))]
    [Migration("20241129224546_FreshStart")]
    public partial class FreshStart : Migration
    {
    }
}
