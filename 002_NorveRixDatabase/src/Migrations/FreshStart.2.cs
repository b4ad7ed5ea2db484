using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace NorveRix.Database.Migrations
{
    [DbContext(typeof(global::NorveRix.Database.Context.HyperContext))]
    [Migration("20241129224546_FreshStart")]
    public partial class FreshStart : Migration
    {
        /// <summary>
        /// EF Core creates migrations through a parameterless constructor, so this one must stay
        /// public and take no arguments.
        /// </summary>
        public FreshStart()
        {
        }
    }
}
