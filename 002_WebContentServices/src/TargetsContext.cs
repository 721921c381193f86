using Microsoft.EntityFrameworkCore;

namespace Web.ContentServices
{
    /// <summary>
    /// The SQLite catalogue of published targets; its schema comes from the migrations.
    /// </summary>
    public class TargetsContext : DbContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetsContext"/> class.
        /// </summary>
        /// <param name="options">The options set up in Startup (UseSqlite).</param>
        public TargetsContext(DbContextOptions<TargetsContext> options) : base(options)
        {
        }

        /// <summary>
        /// Gets or sets the rows of the Index table, one per target index.
        /// </summary>
        public DbSet<Index> Indices { get; set; }
    }
}
