using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace belratec.DB
{
    /// <summary>
    /// Database-first context over rec.sqlite; the model comes from the embedded DB.RecModel parts
    /// named by the RecEntities connection string.
    /// </summary>
    public class RecEntities : DbContext
    {
        public RecEntities() : base("name=RecEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<BString> BString { get; set; }
        public virtual DbSet<BRound> BRound { get; set; }
        public virtual DbSet<BRecIm> BRecIm { get; set; }
        public virtual DbSet<BRecVa> BRecVa { get; set; }
    }

    /// <summary>
    /// Hands EF the SQLite EF6 provider factory for SQLite connections, which the netstandard
    /// SQLite build does not expose itself.
    /// </summary>
    public class RecConfiguration : DbConfiguration
    {
        public RecConfiguration()
        {
            SetProviderFactoryResolver(new SQLiteFactoryResolver());
        }

        private class SQLiteFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection)
                {
                    return System.Data.SQLite.EF6.SQLiteProviderFactory.Instance;
                }
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
