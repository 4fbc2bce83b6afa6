/*
 * An EF Core context over the main program's SQLite database. It exposes the vmail, CQ frame,
 * broadcast and relay tables that Utils reads for watermarks.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using VARAC_Bot.Models;

namespace VARAC_Bot
{
    /// <summary>
    /// The main program's database, VarAC.db in the configured VarAC folder.
    /// </summary>
    internal class VaracDbContext : DbContext
    {
        public DbSet<VaracVmail> VaracVmails { get; set; } = null!;
        public DbSet<VaracCqframe> VaracCqframes { get; set; } = null!;
        public DbSet<VaracBroadcast> VaracBroadcasts { get; set; } = null!;
        public DbSet<VaracRelay> VaracRelays { get; set; } = null!;

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Config["VaracPath"] is read each time a context is configured, so LoadConfig must
            // have filled Config first; a missing key throws.
            string dataSource = Path.Combine(Utils.Config["VaracPath"], "VarAC.db");
            optionsBuilder.UseSqlite(new SqliteConnectionStringBuilder { DataSource = dataSource }.ToString());
        }
    }
}
