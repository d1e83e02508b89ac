/*
 * Static helpers that run stored procedures for travel setup data. They cover generic loaders that
 * take the procedure name from the caller, a city and town lookup, and insert, update, check and
 * delete calls for a distance chart. Each method builds its parameters and sends them through
 * SqlHelper with the shared NH_CRMConnStr connection string. Each returns either a DataSet or the
 * integer from ExecuteNonQuery. There are no try blocks, so any database error reaches the caller
 * unchanged, and no state is held beyond the connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

public static class TravelDal
{
    /// <summary>
    /// Each data-access class reads this entry on its own; if the entry is missing, this class
    /// fails on first use in the same way.
    /// </summary>
    private static readonly string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    public static DataSet DataInitialize(string SPName)
    {
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, SPName);
    }
    public static DataSet DataInitialize(string SPName, string Flag)
    {
        SqlParameter[] param = new SqlParameter[1];
        param[0] = new SqlParameter("@category", SqlDbType.Char);
        param[0].Value = Flag;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, SPName, param);
    }
    public static DataSet DataInitialize(string SPName, string Flag, int hir_ID)
    {
        SqlParameter[] param = new SqlParameter[2];
        param[0] = new SqlParameter("@category", SqlDbType.Char);
        param[1] = new SqlParameter("@id", SqlDbType.Int);
        param[0].Value = Flag;
        param[1].Value = hir_ID;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, SPName, param);
    }

    /// <summary>
    /// Populate Citytown
    /// </summary>
    public static DataSet PopulateCTown(int terid, int teamid)
    {
        // terid and teamid are received by SPGetCitytown under the short names @tid and @tmid.
        SqlParameter[] Parm = new SqlParameter[2];
        Parm[0] = new SqlParameter("@tid", SqlDbType.Int);
        Parm[1] = new SqlParameter("@tmid", SqlDbType.Int);

        Parm[0].Value = terid;
        Parm[1].Value = teamid;



        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGetCitytown", Parm);
    }


    /// <summary>
    /// Sends one city or town row of a territory's distance chart to DISTANCECHART_INS_UPDATE. FLAG
    /// is sent as TinyInt (0 to 255). TERRITORY_ID, CITY_TOWN_ID, HQ_OS_ID and teamid are SmallInt,
    /// so each must fit in -32768 to 32767.
    /// </summary>
    public static int DistanceChart_Insertion_Updation(int TERRITORY_ID, int CITY_TOWN_ID, string CITY_TOWN, string TYPE,
                                                       int HQ_OS_ID, int DISTANCE, int USER_ID, int FLAG, int HillStaion, bool Metro, int teamid)
    {
        SqlParameter[] Parm = new SqlParameter[11];
        Parm[0] = new SqlParameter("@TERRITORY_ID", SqlDbType.SmallInt);
        Parm[1] = new SqlParameter("@CITY_TOWN_ID", SqlDbType.SmallInt);
        Parm[2] = new SqlParameter("@CITY_TOWN", SqlDbType.VarChar, 50);
        Parm[3] = new SqlParameter("@TYPE", SqlDbType.VarChar, 5);
        Parm[4] = new SqlParameter("@HQ_OS_ID", SqlDbType.SmallInt);
        Parm[5] = new SqlParameter("@DISTANCE", SqlDbType.Int);
        Parm[6] = new SqlParameter("@USER_ID", SqlDbType.Int);
        Parm[7] = new SqlParameter("@FLAG", SqlDbType.TinyInt);
        Parm[8] = new SqlParameter("@Hill_Station", SqlDbType.Bit);
        Parm[9] = new SqlParameter("@Metro", SqlDbType.Bit);
        Parm[10] = new SqlParameter("@TeamId", SqlDbType.SmallInt);

        Parm[0].Value = TERRITORY_ID;
        Parm[1].Value = CITY_TOWN_ID;
        Parm[2].Value = CITY_TOWN;
        Parm[3].Value = TYPE;
        Parm[4].Value = HQ_OS_ID;

        // Zero is the no-distance sentinel: DISTANCE = 0 sends a null Value, while 12 is sent as
        // 12. A real zero distance therefore cannot be told apart from no distance here.
        if (DISTANCE == 0)
        {
            Parm[5].Value = null;
        }
        else
        {
            Parm[5].Value = DISTANCE;
        }



        Parm[6].Value = USER_ID;
        Parm[7].Value = FLAG;

        // HillStaion follows the same rule into a Bit parameter: 0 gives a null Value and any
        // other value is sent as the int. Metro is a bool and is always sent.
        if (HillStaion == 0)
        {
            Parm[8].Value = null;
        }
        else
        {
            Parm[8].Value = HillStaion;
        }

        Parm[9].Value = Metro;
        Parm[10].Value = teamid;
        return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "DISTANCECHART_INS_UPDATE", Parm);
    }


    /// <summary>
    /// Only the city or town id is sent, as SmallInt; the territory is not part of this lookup.
    /// </summary>
    public static DataSet DistanceChart_DayWiseCheck(int CITY_TOWN_ID)
    {
        SqlParameter[] Parm = new SqlParameter[1];
        Parm[0] = new SqlParameter("@CITY_TOWN_ID", SqlDbType.SmallInt);

        Parm[0].Value = CITY_TOWN_ID;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "Distance_DayWise_Check", Parm);
    }



    /// <summary>
    /// Keyed on both territory id and city or town id, both as SmallInt. Returns the count that
    /// ExecuteNonQuery reports.
    /// </summary>
    public static int DistanceChart_Delete(int TERRITORY_ID, int CITY_TOWN_ID)
    {
        SqlParameter[] Parm = new SqlParameter[2];
        Parm[0] = new SqlParameter("@TERRITORY_ID", SqlDbType.SmallInt);
        Parm[1] = new SqlParameter("@CITY_TOWN_ID", SqlDbType.SmallInt);

        Parm[0].Value = TERRITORY_ID;
        Parm[1].Value = CITY_TOWN_ID;

        return SqlHelper.ExecuteNonQuery(ConString, CommandType.StoredProcedure, "DISTANCECHART_DELETE", Parm);
    }

    public static DataSet CityChecked(int TERRITORY_ID, string category, string param)
    {
        SqlParameter[] Parm = new SqlParameter[3];
        Parm[0] = new SqlParameter("@territory_id", SqlDbType.SmallInt);
        Parm[1] = new SqlParameter("@category", SqlDbType.Char, 1);
        Parm[2] = new SqlParameter("@arg", SqlDbType.VarChar, 50);

        Parm[0].Value = TERRITORY_ID;
        Parm[1].Value = category;
        Parm[2].Value = param;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "CityChecked", Parm);
    }
}
