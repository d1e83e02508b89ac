/*
 * Pairs an identity with a list of role names, so role checks go through IsInRole.
 */
using System;
using System.Collections;
using System.Security.Principal;

/// <summary>
/// Summary description for CustomPrincipal
/// </summary>
[Serializable]
public class CustomPrincipal:IPrincipal
{
    private IIdentity m_Identity;
    private ArrayList m_alRoles;

    public CustomPrincipal()
    { }

    public CustomPrincipal(IIdentity pIdentity, ArrayList pRoles)
    {
        m_Identity = pIdentity;
        m_alRoles = pRoles;
    }

    public IIdentity Identity
    {
        get
        {
            return m_Identity;
        }

    }

    public bool IsInRole(string pRole)
    {
        // Relies on the list's Equals-based Contains, so matching of string roles is exact and
        // case-sensitive.
        return m_alRoles.Contains(pRole);
    }


}
