/*
 * Maps a user identified by IP address, which also serves as the document id; Type always reads
 * user, and the inherited join field relates users to their searches.
 */
using Nest;

namespace TELTATRO.ElasticPcl
{
    [ElasticsearchType(RelationName = "user", IdProperty = "Ip")]
    public class User : PersonalData
    {
        [Text(Name = "ip_address")]
        public string Ip { get; set; }

        [Text(Name = "type")]
        public string Type => "user";

        public User() { }
        public User(string ip)
        {
            Ip = ip;
        }
    }
}
