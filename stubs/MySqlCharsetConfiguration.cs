// Database stand-in glue, not part of the program: MySql.Data 6.9.5 (the EF6 provider used with the
// MariaDB stand-in) does not know the charset name "utf8mb3" that MariaDB 10.6+ reports for utf8
// columns, and fails with "Character set 'utf8mb3' is not supported". This EF configuration, named in
// App.config, maps "utf8mb3" to MySql.Data's own "utf8" entry once per process, before any connection.
using System.Collections;
using System.Data.Entity;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ZarzadzanieHotelem.Stubs
{
    public class MySqlCharsetConfiguration : DbConfiguration
    {
        static MySqlCharsetConfiguration()
        {
            var charSetMap = typeof(MySql.Data.MySqlClient.MySqlConnection).Assembly.GetType("MySql.Data.MySqlClient.CharSetMap");
            RuntimeHelpers.RunClassConstructor(charSetMap.TypeHandle);
            var mapping = (IDictionary)charSetMap.GetField("mapping", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (!mapping.Contains("utf8mb3"))
                mapping["utf8mb3"] = mapping["utf8"];
        }
    }
}
