/*
 * Connection kinds, numbered implicitly from Syndicate at 0.
 */
namespace TELTATRO.CloudApiKit.Enums
{
    public enum ConnectionType
    {
        Syndicate,

        FTP,

        SFTP
    }
}
