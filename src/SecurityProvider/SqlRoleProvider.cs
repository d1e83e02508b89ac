/*
 * A RoleProvider whose only stored state is the application name. Every role query answers false
 * or null, and the methods that add, create or remove roles or users do nothing, so no SQL is run
 * and callers must handle null arrays.
 */
using System.Web.Security;
using System.Data.SqlClient;
using Common;

namespace SecurityProvider
{
    public class SqlRoleProvider : RoleProvider
    {
        public override string ApplicationName
        {
            get { return this.m_sAppName; }
            set { this.m_sAppName = value; }
        }

        #region local Members
        private string m_sAppName;
        #endregion

        #region RoleProvider Implementation

        public override void AddUsersToRoles(string[] UserNames, string[] RoleNames)
        {
        }

        public override void CreateRole(string RoleName)
        {			
		}

        public override bool DeleteRole(string RoleName, bool ThrowOnPopulatedRole)
        {
            return false;
        }

        public override string[] FindUsersInRole(string RoleName, string UserNameToMatch)
        {
            return null;
        }

        public override string[] GetAllRoles()
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty array, so a caller iterating the result must check for
        /// null first.
        /// </summary>
        public override string[] GetRolesForUser(string UserName)
        {
            return null;
        }

        public override string[] GetUsersInRole(string RoleName)
        {
            return null;
        }

        public override bool IsUserInRole(string UserName, string RoleName)
        {
            return false;
        }

        public override void RemoveUsersFromRoles(string[] UserNames, string[] RoleNames)
        {
        }

        public override bool RoleExists(string RoleName)
        {
            return false;
        }

        #endregion
    }
}
