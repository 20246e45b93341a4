// Database stand-in glue, not part of the program: the EF configuration (named in App.config) that makes the
// MariaDB stand-in and its provider, MySql.Data(.Entity) 6.9.5, serve the program as SQL Server would.
// - MySql.Data 6.9.5 does not know the charset name "utf8mb3" that MariaDB 10.6+ reports for utf8 columns
//   ("Character set 'utf8mb3' is not supported"): it is mapped to MySql.Data's own "utf8" entry, once per process.
// - MySql.Data.Entity 6.9.5 writes string.Contains/StartsWith/EndsWith of a variable as LIKE '%p__linq__0%', the
//   parameter's name as text: the command is mended to LIKE CONCAT('%', @p__linq__0, '%') before it runs.
using System.Collections;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Interception;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace ZarzadzanieHotelem.Stubs
{
    public class MariaDbConfiguration : DbConfiguration
    {
        static MariaDbConfiguration()
        {
            var charSetMap = typeof(MySql.Data.MySqlClient.MySqlConnection).Assembly.GetType("MySql.Data.MySqlClient.CharSetMap");
            RuntimeHelpers.RunClassConstructor(charSetMap.TypeHandle);
            var mapping = (IDictionary)charSetMap.GetField("mapping", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (!mapping.Contains("utf8mb3"))
                mapping["utf8mb3"] = mapping["utf8"];
        }

        public MariaDbConfiguration()
        {
            AddInterceptor(new LikeParameterInterceptor());
        }

        private class LikeParameterInterceptor : DbCommandInterceptor
        {
            private static readonly Regex likeParameter = new Regex(@"LIKE '(%?)(p__linq__\d+)(%?)'");

            public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
            {
                command.CommandText = likeParameter.Replace(command.CommandText, "LIKE CONCAT('$1', @$2, '$3')");
            }
        }
    }
}
