using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using VARAC_Bot.Models;

namespace VARAC_Bot
{
    /// <summary>
    /// The bot's own database beside the program, holding the last handled time of each event.
    /// </summary>
    internal class VaracBotDbContext : DbContext
    {
        public DbSet<VaracBotLastEvent> LastEvents { get; set; } = null!;

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            string dataSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VARAC_Bot.db");
            optionsBuilder.UseSqlite(new SqliteConnectionStringBuilder { DataSource = dataSource }.ToString());
        }
    }
}
