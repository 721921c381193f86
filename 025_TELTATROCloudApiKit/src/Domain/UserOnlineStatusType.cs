/*
 * Presence states; User.OnlineStatus picks one from the time elapsed since LastOnline.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum UserOnlineStatusType
    {
        Offline,
        Online,
        Away
    }
}
