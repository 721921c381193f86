/*
 * Application-wide user roles with explicit values 0 through 3.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum UserAppRole
    {
        SystemAdmin = 0,

        Admin = 1,

        User = 2,
        
        MadAdmin = 3
    }
}
