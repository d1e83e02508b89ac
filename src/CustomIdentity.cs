/*
 * Holds one user's account, company and ticket details as a serializable IIdentity, so the object
 * can be stored and rebuilt whole. The long constructor sets every field except m_sCurrMenuId in
 * one step, while the parameterless one leaves defaults for the property setters to fill.
 * IsAuthenticated and IsLoggedIn share one flag, and Name and LoginName share the login name.
 * IsExpired compares the stored expiration with the local clock on each read.
 */
using System;
using System.Security.Principal;

[Serializable]
public class CustomIdentity : IIdentity
{
    private string m_sCurrMenuId;

    private DateTime m_dtExpiration;
    private DateTime m_dtIssueDate;
    private bool m_bAuthenticated;
    private bool m_bPersist;
    private string m_sRoles;
    private int m_iUserId;
    private string m_sLoginName;
    private string m_sUserFullName;
    private string m_sUserTypeCode;
    private int m_iUserReferenceId;
    private string m_sDesignation;
    private int m_iCompanyID;
    private string m_sCompanyName;
    private string m_sCompanyContactPerson;
    private string m_sAreaRange;
    /// <summary>
    /// Leaves all fields at their defaults: not authenticated, ids of 0, null strings and
    /// DateTime.MinValue dates, so IsExpired reads true until Expiration is set.
    /// </summary>
    public CustomIdentity()
    { }

    /// <summary>
    /// Parameterized constructor.
    /// </summary>
    /// <param name="pUserId">User ID</param>
    /// <param name="pAuthenticated">Whether authenticated or not.</param>
    /// <param name="pLoginName">Login Name</param>
    /// <param name="pUserFullName">User full name</param>
    /// <param name="pUserTypeCode">User type code (NL/NF/ND/CT etc.)</param>
    /// <param name="pUserReferenceId">References </param>
    /// <param name="pRoles">Roles</param>
    /// <param name="pIssueDate">Issue date of the ticket.</param>
    /// <param name="pExpiration">Expiration date of the ticket.</param>
    /// <param name="pPersist">Whether to persist or not.</param>
    /// <param name="pDesig">User's designation</param>
    /// <param name="pCompanyId">User's comapny id</param>
    /// <param name="pCompanyName">User's company name</param>
    /// <param name="pContactPerson">User's comapny contact person name</param>
    /// <param name="sAreaRange">User's area range</param>
    public CustomIdentity(string pUserId, bool pAuthenticated, string pLoginName, string pUserFullName, string pUserTypeCode, int pUserReferenceId, string pRoles, DateTime pIssueDate, DateTime pExpiration, bool pPersist, string pDesig, int pCompanyId, string pCompanyName, string pContactPerson, string sAreaRange)
    {
        // The id arrives as text and is parsed here. A null string yields 0, non-numeric text
        // throws FormatException, and a value beyond the int range throws OverflowException,
        // before any field is set.
        m_iUserId = Convert.ToInt32(pUserId);
        m_bAuthenticated = pAuthenticated;
        m_sLoginName = pLoginName;
        m_sUserFullName = pUserFullName;
        m_sUserTypeCode = pUserTypeCode;
        m_iUserReferenceId = pUserReferenceId;
        m_sRoles = pRoles;
        m_dtIssueDate = pIssueDate;
        m_dtExpiration = pExpiration;
        m_bPersist = pPersist;
        m_sDesignation = pDesig;
        m_iCompanyID = pCompanyId;
        m_sCompanyName = pCompanyName;
        m_sCompanyContactPerson = pContactPerson;
        m_sAreaRange = sAreaRange;
    }
    public string AuthenticationType
    {
        get
        {
            // A fixed label returned for every instance, whatever the other fields hold.
            return "Custom";
        }
    }

    public bool IsAuthenticated
    {
        get
        {
            return m_bAuthenticated;
        }
    }

    public string Name
    {
        get
        {
            // IIdentity.Name returns the login name, so changes made through LoginName show here
            // too.
            return m_sLoginName;
        }
    }

    public bool IsLoggedIn
    {
        get
        {
            return m_bAuthenticated;
        }
        // Writes the same flag that IsAuthenticated reads, so setting false here also makes
        // IsAuthenticated false.
        set
        {
            m_bAuthenticated = value;
        }
    }

    public string LoginName
    {
        get
        {
            return m_sLoginName;
        }
        set
        {
            m_sLoginName = value;
        }
    }

    public string AreaRange
    {
        get
        {
            return m_sAreaRange;
        }
        set
        {
            m_sAreaRange = value;
        }
    }

    public string UserFullName
    {
        get
        {
            return m_sUserFullName;
        }
        set
        {
            m_sUserFullName = value;
        }
    }
  

    public string UserEmpCode
    {
        get
        {
            // Backed by the field the constructor fills from pUserTypeCode, so this returns the
            // user type code passed there.
            return m_sUserTypeCode;
        }
        set
        {
            m_sUserTypeCode = value;
        }
    }

    public int UserReportingToId
    {
        get
        {
            // Backed by the field the constructor fills from pUserReferenceId.
            return m_iUserReferenceId;
        }
        set
        {
            m_iUserReferenceId = value;
        }
    }

    public string CompanyName
    {
        get
        {
            return m_sCompanyName;
        }
        set
        {
            m_sCompanyName = value;
        }
    }

    public int CompanyID
    {
        get
        {
            return m_iCompanyID;
        }
        set
        {
            m_iCompanyID = value;
        }
    }
    public string CompanyContactPerson
    {
        get
        {
            return m_sCompanyContactPerson;
        }
        set
        {
            m_sCompanyContactPerson = value;
        }
    }

    public bool IsPersistent
    {
        get
        {
            return m_bPersist;
        }
        set
        {
            m_bPersist = value;
        }
    }

    public DateTime IssueDate
    {
        get
        {
            return m_dtIssueDate;
        }
        set
        {
            m_dtIssueDate = value;
        }
    }

    public string UserRoles
    {
        get
        {
            // Roles are kept here as one unsplit string, while CustomPrincipal.IsInRole checks its
            // own list rather than this value.
            return m_sRoles;
        }
        set
        {
            m_sRoles = value;
        }
    }

    public string Designation
    {
        get
        {
            return m_sDesignation;
        }
        set
        {
            m_sDesignation = value;
        }
    }
    public int UserID
    {
        get
        {
            return m_iUserId;
        }
        set
        {
            m_iUserId = value;
        }
    }


    public DateTime Expiration
    {
        get
        {
            return m_dtExpiration;
        }
        set
        {
            m_dtExpiration = value;
        }
    }
    public bool IsExpired
    {
        get
        {
            // Uses a strict comparison with local time. With Expiration at 10:00, a read at 10:01
            // gives true, while a read at exactly 10:00 gives false.
            return (m_dtExpiration < DateTime.Now);
        }
    }

}
