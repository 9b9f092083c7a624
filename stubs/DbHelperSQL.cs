// Stand-in for the outside helper Maticsoft.DBUtility.DbHelperSQL, which is written for SQL Server:
// it runs the SQL on MariaDB through MySqlConnector, with the connection string from Web.config.
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Maticsoft.DBUtility
{
    public static class DbHelperSQL
    {
        public static DataSet Query(string SQLString, params MySqlParameter[] cmdParms)
        {
            using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
            {
                MySqlCommand cmd = new MySqlCommand(SQLString, connection);
                cmd.Parameters.AddRange(cmdParms);
                DataSet ds = new DataSet();
                new MySqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }
}
