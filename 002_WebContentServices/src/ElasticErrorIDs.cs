/*
 * Holds fixed user-facing error messages as string constants; each constant carries the full
 * message text rather than a numeric code.
 */
namespace Web.ContentServices
{
    public class ElasticErrorIDs
    {
        public const string COULD_NOT_CONNECT_TO_TARGETS = "Could not connect to your targets.";

        public const string CONNECTION_NOT_ESTABLISHED = "Could not establish a connection with your target.";

        public const string TARGET_NOT_PUBLISHED = "Your target could not be published locally.";

        public const string INDEX_NOT_FOUND = "Requested index could not be found.";
    }
}
