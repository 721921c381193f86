/*
 * Base for per-user documents, holding the join field that relates users and their searches.
 */
using Nest;

namespace TELTATRO.ElasticPcl
{
    public abstract class PersonalData
    {
        [PropertyName("user_relations")]
        public JoinField UserRelations { get; set; }
    }
}
