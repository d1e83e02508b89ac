/*
 * Static data-access wrappers for territory, day-wise activity, travel claim and area-hierarchy
 * data. Each method builds SqlParameter objects from its arguments and runs one named stored
 * procedure through SqlHelper with the shared connection string. The first three methods return an
 * IDataReader and the rest a DataSet, including the inserts, edits and deletes, so any result of a
 * write is whatever rows its procedure selects. No state is kept between calls apart from the
 * connection string, so the methods can be called in any order. Several writes turn sentinel
 * inputs (-1 or an empty string) into a null parameter value before the call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Data.Sql;
using System.Data.SqlTypes;

public class TerritoryDal
{
    /// <summary>
    /// Read once, on first use of the class. If the NH_CRMConnStr entry is absent, the indexer
    /// yields null and ToString throws inside the static initializer, so every later use of the
    /// class fails with TypeInitializationException and never reaches the database.
    /// </summary>
    private static readonly string ConString = ConfigurationManager.ConnectionStrings["NH_CRMConnStr"].ToString();

    /// <summary>
    /// Runs spGetTerritoryName for one employee and hands back a live reader. The reader stays
    /// bound to its database connection until the caller closes or disposes it.
    /// </summary>
    public static IDataReader TerritoryName(int EMPLOYEE_ID)
    {
        // The catch only rethrows with throw;, so any exception from the helper reaches the caller
        // with its original stack trace. Many of the methods below follow the same pattern.
        try
        {
            // Int with size 4 matches the four-byte C# int, so every employee id fits.
            SqlParameter prmEMPLOYEE_ID = new SqlParameter("@EMPLOYEE_ID", SqlDbType.Int, 4);
            prmEMPLOYEE_ID.Value = EMPLOYEE_ID;
            return SqlHelper.ExecuteReader(ConString, CommandType.StoredProcedure, "spGetTerritoryName", prmEMPLOYEE_ID);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Same shape as TerritoryName but keyed by user id and running getDoctorCountSP. It returns a
    /// reader rather than a scalar, so how the count is laid out in the rows is decided by the
    /// procedure.
    /// </summary>
    public static IDataReader doctorCount(int userId)
    {
        try
        {
            SqlParameter prmuserId = new SqlParameter("@userId", SqlDbType.Int, 4);
            prmuserId.Value = userId;
            return SqlHelper.ExecuteReader(ConString, CommandType.StoredProcedure, "getDoctorCountSP", prmuserId);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Identical to doctorCount except for the procedure, getChemistCountSP; the caller must close
    /// the returned reader in the same way.
    /// </summary>
    public static IDataReader chemistCount(int userId)
    {
        try
        {
            SqlParameter prmuserId = new SqlParameter("@userId", SqlDbType.Int, 4);
            prmuserId.Value = userId;
            return SqlHelper.ExecuteReader(ConString, CommandType.StoredProcedure, "getChemistCountSP", prmuserId);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Unlike the reader methods above, the returned DataSet holds its rows in memory and needs no
    /// open connection afterwards.
    /// </summary>
    public static DataSet getStatusTravelClaims(int year, int empId)
    {
        try
        {
            SqlParameter[] parGetStatusTravelClaims ={
			                                           new SqlParameter("@year",SqlDbType.Int,4),
			                                           new SqlParameter("@empId",SqlDbType.Int,4)
		                                           };

            // Values are set by index, so each index must stay aligned with the array above: 0 is
            // @year and 1 is @empId.
            parGetStatusTravelClaims[0].Value = year;
            parGetStatusTravelClaims[1].Value = empId;

            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "StatusTravelClaimsSP", parGetStatusTravelClaims);

        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Single employee id, sent as Int, to spGetTerritoryDesignation.
    /// </summary>
    public static DataSet getTerritoryDesignation(int empId)
    {
        try
        {
            SqlParameter[] parGetTerritoryDesignation ={
			                                           new SqlParameter("@empId",SqlDbType.Int,4)
		                                           };

            parGetTerritoryDesignation[0].Value = empId;

            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetTerritoryDesignation", parGetTerritoryDesignation);

        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Looks up places by territory id through spGetPlaceOfWork.
    /// </summary>
    public static DataSet getPlaceOfWork(int territoryId)
    {
        try
        {
            SqlParameter prmterritoryId = new SqlParameter("@territoryId", SqlDbType.Int, 4);
            prmterritoryId.Value = territoryId;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetPlaceOfWork", prmterritoryId);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Runs spGetPlaceOfWork with the same single parameter as getPlaceOfWork, so both methods
    /// return the same data for a given territory id.
    /// </summary>
    public static DataSet getPlace(int territoryId)
    {
        try
        {
            SqlParameter prmterritoryId = new SqlParameter("@territoryId", SqlDbType.Int, 4);
            prmterritoryId.Value = territoryId;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetPlaceOfWork", prmterritoryId);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Keyed by a city or town id rather than a territory id, through spGetType.
    /// </summary>
    public static DataSet getType(int cityTownId)
    {
        try
        {
            SqlParameter prmcityTownId = new SqlParameter("@cityTownId", SqlDbType.Int, 4);
            prmcityTownId.Value = cityTownId;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spGetType", prmcityTownId);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Inserts one day-wise entry via spInsertDay. Several arguments are narrowed: territoryId,
    /// year and place are sent as SmallInt (-32768 to 32767), and day, sv, rv, p, bb and chemist
    /// are sent as TinyInt (0 to 255). An int outside those ranges cannot be represented in its
    /// parameter, even though the C# signature accepts it.
    /// </summary>
    public static DataSet addDay(int userId, int territoryId, int year, int day, int place, int sv, int rv, int p, int bb, int chemist, decimal current, decimal expected)
    {
        try
        {
            SqlParameter[] parAddDay = {
			                               new SqlParameter("@userId", SqlDbType.Int, 4),
			                               new SqlParameter("@territoryId", SqlDbType.SmallInt, 2),
			                               new SqlParameter("@year", SqlDbType.SmallInt, 2),
			                               new SqlParameter("@day", SqlDbType.TinyInt, 1),
			                               new SqlParameter("@place", SqlDbType.SmallInt, 2),
			                               new SqlParameter("@sv", SqlDbType.TinyInt, 1),
			                               new SqlParameter("@rv", SqlDbType.TinyInt, 1),
			                               new SqlParameter("@p", SqlDbType.TinyInt, 1),
			                               new SqlParameter("@bb", SqlDbType.TinyInt, 1),
			                               new SqlParameter("@chemist", SqlDbType.TinyInt, 1),
			                               new SqlParameter("@current", SqlDbType.Decimal, 9),
			                               new SqlParameter("@expected", SqlDbType.Decimal, 9)
			                           };

            // Values are assigned by position, so each index here must match the declaration order
            // above.
            parAddDay[0].Value = userId;
            parAddDay[1].Value = territoryId;
            parAddDay[2].Value = year;
            parAddDay[3].Value = day;
            parAddDay[4].Value = place;
            parAddDay[5].Value = sv;
            parAddDay[6].Value = rv;

            // -1 is the sentinel for no value. With p = -1, @p gets a null Value instead of -1,
            // which TinyInt could not hold anyway. Any other p, for example 3, is sent as is.
            if (p == -1)
            {
                parAddDay[7].Value = null;
            }
            else
            {
                parAddDay[7].Value = p;
            }

            // The same -1 rule applies to bb. sv, rv and chemist have no sentinel and are always
            // sent as given.
            if (bb == -1)
            {
                parAddDay[8].Value = null;
            }
            else
            {
                parAddDay[8].Value = bb;
            }

            parAddDay[9].Value = chemist;
            parAddDay[10].Value = current;
            parAddDay[11].Value = expected;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spInsertDay", parAddDay);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Counterpart of addDay for an existing entry, which is identified by daywiseid. userId,
    /// territoryId and year are not passed, so this call offers no way to change them. The same
    /// TinyInt and SmallInt ranges and the same -1 rule for p and bb apply.
    /// </summary>
    public static DataSet editDay(int daywiseid, int day, int place, int sv, int rv, int p, int bb, int chemist, decimal current, decimal expected)
    {
        try
        {
            SqlParameter[] parEditDay = {
			                                new SqlParameter("@daywiseid", SqlDbType.Int, 4),
			                                new SqlParameter("@day", SqlDbType.TinyInt, 1),
			                                new SqlParameter("@place", SqlDbType.SmallInt, 2),
			                                new SqlParameter("@sv", SqlDbType.TinyInt, 1),
			                                new SqlParameter("@rv", SqlDbType.TinyInt, 1),
			                                new SqlParameter("@p", SqlDbType.TinyInt, 1),
			                                new SqlParameter("@bb", SqlDbType.TinyInt, 1),
			                                new SqlParameter("@chemist", SqlDbType.TinyInt, 1),
			                                new SqlParameter("@current", SqlDbType.Decimal, 9),
			                                new SqlParameter("@expected", SqlDbType.Decimal, 9)
			                            };

            // Indexes here are two lower than in addDay (p is 5 here, 7 there), so code copied
            // between the two methods must be renumbered.
            parEditDay[0].Value = daywiseid;
            parEditDay[1].Value = day;
            parEditDay[2].Value = place;
            parEditDay[3].Value = sv;
            parEditDay[4].Value = rv;

            // p = -1 leaves @p with a null Value, as in addDay.
            if (p == -1)
            {
                parEditDay[5].Value = null;
            }
            else
            {
                parEditDay[5].Value = p;
            }

            if (bb == -1)
            {
                parEditDay[6].Value = null;
            }
            else
            {
                parEditDay[6].Value = bb;
            }

            parEditDay[7].Value = chemist;
            parEditDay[8].Value = current;
            parEditDay[9].Value = expected;
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "spEditDay", parEditDay);
        }
        catch
        {
            throw;
        }
    }


    /// <summary>
    /// Sends a user's one-way distance and amount for a year to InsertTravelClaims. year and
    /// oneWayDist are SmallInt here, while getStatusTravelClaims and viewFareChart send year as
    /// Int, so both values must stay within -32768 to 32767 for this call.
    /// </summary>
    public static DataSet saveTravelClaims(int userId, int year, int oneWayDist, decimal oneWay)
    {
        try
        {
            SqlParameter[] parsaveTravelClaims = { new SqlParameter("@userId", SqlDbType.Int, 4),
			                                       new SqlParameter("@year",SqlDbType.SmallInt,2),
			                                       new SqlParameter("@oneWayDist",SqlDbType.SmallInt,2),
			                                       new SqlParameter("@oneWay",SqlDbType.Decimal,9)
			                                       
		                                      };
            parsaveTravelClaims[0].Value = userId;
            parsaveTravelClaims[1].Value = year;
            parsaveTravelClaims[2].Value = oneWayDist;
            parsaveTravelClaims[3].Value = oneWay;

            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "InsertTravelClaims", parsaveTravelClaims);
        }

        catch
        {

            throw;

        }
    }


    /// <summary>
    /// Both user id and year are sent as four-byte Int to viewFareChartSP.
    /// </summary>
    public static DataSet viewFareChart(int userId, int year)
    {
        try
        {
            SqlParameter[] parviewFareChart ={
			                                     new SqlParameter("@userId",SqlDbType.Int,4),
			                                     new SqlParameter("@year",SqlDbType.Int,4)
		                                     };

            parviewFareChart[0].Value = userId;
            parviewFareChart[1].Value = year;

            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "viewFareChartSP", parviewFareChart);

        }

        catch
        {

            throw;

        }
    }
    #region

    public static DataSet PopulateTerritoryGroup(int Region_id)
    {
        SqlParameter[] param2 = new SqlParameter[1];
        param2[0] = new SqlParameter("@Area_id", SqlDbType.Int, 4);
        param2[0].Value = Region_id;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGETTERRITORYGROUP", param2);
    }

    public static DataSet PopulateTerritory(int Region_id, int Territory_group_id)
    {
        SqlParameter[] param2 = new SqlParameter[2];
        param2[0] = new SqlParameter("@Area_id", SqlDbType.Int, 4);
        param2[0].Value = Region_id;
        param2[1] = new SqlParameter("Territory_group_id", SqlDbType.Int, 4);
        param2[1].Value = Territory_group_id;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPTERRITORY", param2);
    }

    public static DataSet PopulateIndividualTerritory(int Region_id)
    {
        SqlParameter[] param2 = new SqlParameter[2];
        param2[0] = new SqlParameter("@Area_id", SqlDbType.Int, 4);
        param2[0].Value = Region_id;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGETIndividualTERRITORY", param2);
    }

    public static DataSet GetTerritoryCode(int Territory_id)
    {
        SqlParameter[] param2 = new SqlParameter[1];
        param2[0] = new SqlParameter("@Territory_id", SqlDbType.Int, 4);
        param2[0].Value = Territory_id;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "TERRITORYCODE_SP", param2);
    }
    public static DataSet PopulateAreaReclassify(int Region_id)
    {
        SqlParameter[] param2 = new SqlParameter[1];
        param2[0] = new SqlParameter("@RID", SqlDbType.Int, 4);
        param2[0].Value = Region_id;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "POPULATEAREARECLASSIFY", param2);
    }
    #endregion

    #region Save Methods
    /// <summary>
    /// Writes territory group and territory fields in one call to INSERTTERRITORY. tg_flag and
    /// t_flag are passed through untouched, and what they select is decided inside the procedure.
    /// Only the three group fields have sentinels: territory_name and territory_code are sent as
    /// given, even when empty.
    /// </summary>
    public static DataSet SaveTerritory(int territory_group_id, string territory_group, string territory_group_code, int area_id,
                                        int created_by, int territory_id, string territory_name, string territory_code, int tg_flag, int t_flag)
    {
        SqlParameter[] param = new SqlParameter[10];
        param[0] = new SqlParameter("@territory_group_id", SqlDbType.Int, 4);
        param[1] = new SqlParameter("@territory_group", SqlDbType.VarChar, 100);
        param[2] = new SqlParameter("@territory_group_code", SqlDbType.VarChar, 10);
        param[3] = new SqlParameter("@area_id", SqlDbType.Int, 4);
        param[4] = new SqlParameter("@created_by", SqlDbType.Int, 4);
        param[5] = new SqlParameter("@territory_id", SqlDbType.Int, 4);
        param[6] = new SqlParameter("@territory_name", SqlDbType.VarChar, 100);
        param[7] = new SqlParameter("@territory_code", SqlDbType.VarChar, 10);
        param[8] = new SqlParameter("@tg_flag", SqlDbType.Int, 4);
        param[9] = new SqlParameter("@t_flag", SqlDbType.Int, 4);

        // Comparing the string form to "-1" is equivalent to territory_group_id == -1. That value
        // sends a null group id; any other id, including 0, is sent as is.
        if (territory_group_id.ToString() == "-1")
        {
            param[0].Value = null;
        }
        else
        {
            param[0].Value = territory_group_id;
        }
        // An empty territory_group means no name and becomes null. A null string is not covered:
        // calling ToString on it throws NullReferenceException before anything reaches the
        // database.
        if (territory_group.ToString() == "")
        {
            param[1].Value = null;
        }
        else
        {
            param[1].Value = territory_group;
        }
        // The same empty-string rule applies to the group code, whose VarChar parameter is sized
        // at ten characters.
        if (territory_group_code.ToString() == "")
        {
            param[2].Value = null;
        }
        else
        {
            param[2].Value = territory_group_code;
        }
        param[3].Value = area_id;
        param[4].Value = created_by;
        param[5].Value = territory_id;
        param[6].Value = territory_name;
        param[7].Value = territory_code;
        param[8].Value = tg_flag;
        param[9].Value = t_flag;

        // Parameter building sits outside the try, so a NullReferenceException from the checks
        // above reaches the caller just as a database error would.
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "INSERTTERRITORY", param);
        }
        catch
        {
            throw;
        }
    }



    /// <summary>
    /// Sends a territory id with a group id, area id and name to INSERTTERRITORYRECLASSIFY. Unlike
    /// SaveTerritory, all five values are sent exactly as given with no sentinel checks, so a null
    /// name is handed on here rather than throwing.
    /// </summary>
    public static DataSet SaveTerritoryReclassify(int territory_group_id_Reclassify, int area_id_Reclassify, string territory_name_Reclassify, int created_by, int territory_id)
    {
        SqlParameter[] param = new SqlParameter[5];
        param[0] = new SqlParameter("@territory_group_id_Reclassify", SqlDbType.Int, 4);
        param[1] = new SqlParameter("@area_id_Reclassify", SqlDbType.Int, 4);
        param[2] = new SqlParameter("@territory_name_Reclassify", SqlDbType.VarChar, 100);
        param[3] = new SqlParameter("@created_by", SqlDbType.Int, 4);
        param[4] = new SqlParameter("@territory_id", SqlDbType.Int, 4);

        param[0].Value = territory_group_id_Reclassify;
        param[1].Value = area_id_Reclassify;
        param[2].Value = territory_name_Reclassify;
        param[3].Value = created_by;
        param[4].Value = territory_id;

        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "INSERTTERRITORYRECLASSIFY", param);
        }
        catch
        {
            throw;
        }
    }



    /// <summary>
    /// Group-level counterpart: area id, group name, user id and group id go to
    /// INSERTTERRITORYGROUPRECLASSIFY, again with no sentinel handling.
    /// </summary>
    public static DataSet SaveTerritoryGroupReclassify(int area_id_Reclassify, string territory_group_name_Reclassify, int created_by, int territory_group_id)
    {
        SqlParameter[] param = new SqlParameter[4];
        param[0] = new SqlParameter("@area_id_Reclassify", SqlDbType.Int, 4);
        param[1] = new SqlParameter("@territory_group_name_Reclassify", SqlDbType.VarChar, 100);
        param[2] = new SqlParameter("@created_by", SqlDbType.Int, 4);
        param[3] = new SqlParameter("@territory_group_id", SqlDbType.Int, 4);

        param[0].Value = area_id_Reclassify;
        param[1].Value = territory_group_name_Reclassify;
        param[2].Value = created_by;
        param[3].Value = territory_group_id;

        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "INSERTTERRITORYGROUPRECLASSIFY", param);
        }
        catch
        {
            throw;
        }
    }
    #endregion

    #region Delete Methods
    /// <summary>
    /// Runs DELETETERRITORY and returns a DataSet, so any outcome the caller sees comes from rows
    /// the procedure selects, not from an affected-row count.
    /// </summary>
    public static DataSet DeleteTerritory(int territory_id_delete)
    {
        SqlParameter[] param = new SqlParameter[1];
        param[0] = new SqlParameter("@territory_id_delete", SqlDbType.Int, 4);
        param[0].Value = territory_id_delete;
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DELETETERRITORY", param);
        }
        catch
        {
            throw;
        }
    }



    /// <summary>
    /// Same pattern for a territory group id, through DELETETERRITORYGROUP.
    /// </summary>
    public static DataSet DeleteTerritoryGroup(int territory_group_id_delete)
    {
        SqlParameter[] param = new SqlParameter[1];
        param[0] = new SqlParameter("@territory_group_id_delete", SqlDbType.Int, 4);
        param[0].Value = territory_group_id_delete;
        try
        {
            return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "DELETETERRITORYGROUP", param);
        }
        catch
        {
            throw;
        }
    }
    #endregion
    // Area Hierarchy 


    public static DataSet findArea(int ZONEID, int RegionId)
    {
        // ZONEID is bound to @category and RegionId to @region_id, so the zone id reaches
        // SPGETEMPAREA under the category name.
        SqlParameter[] param2 = new SqlParameter[2];
        param2[0] = new SqlParameter("@category", SqlDbType.Int, 4);
        param2[0].Value = ZONEID;
        param2[1] = new SqlParameter("@region_id", SqlDbType.Int, 4);
        param2[1].Value = RegionId;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGETEMPAREA", param2);

    }
    public static DataSet RegionArea(int ZONEID)
    {
        SqlParameter param2 = new SqlParameter("@category", SqlDbType.Int, 4);
        param2.Value = ZONEID;

        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, "SPGETREGION", param2);

    }
    public static DataSet ZoneName(int Cid)
    {
        string name = "sp_LoadZone";
        SqlParameter[] param = new SqlParameter[2];
        param[0] = new SqlParameter("@CID", SqlDbType.VarChar, 50);
        param[0].Value = Cid;
        return SqlHelper.ExecuteDataset(ConString, CommandType.StoredProcedure, name, param);
    }
}
