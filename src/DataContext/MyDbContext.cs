using Microsoft.EntityFrameworkCore;
using BcRead.Models;

namespace BcRead.DataContext
{
    public class MyDbContext : DbContext
    {
        public DbSet<Code_Com> Code_Com { get; set; }
        public DbSet<Code_Item> Code_Item { get; set; }
        public DbSet<Code_Sawon> Code_Sawon { get; set; }
        public DbSet<Inven_Mast> Inven_Mast { get; set; }
        public DbSet<Inven_Temp> Inven_Temp { get; set; }

        /// <summary>
        /// ConnectionStrings:BcRead, handed over by Startup.
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// Asked of the server once, on the first context, instead of on every one.
        /// </summary>
        private static ServerVersion _serverVersion;

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // ConnectionString must be set before the first context. ??= keeps the version
            // detected the first time for the life of the process, even if ConnectionString
            // changes later.
            optionsBuilder.UseMySql(ConnectionString, _serverVersion ??= ServerVersion.AutoDetect(ConnectionString));
        }
    }
}
