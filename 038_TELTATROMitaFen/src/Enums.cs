using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TELTATRO.MitaFen
{
    ///<summary>
    ///This is the type of the content.
    ///</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ContentType
    {
        Structure,
        Node,
        Leaf
    }//ENUM_END

    ///<summary>
    ///This is the resource type of the content.
    ///</summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ResourceType
    {
        Flare ,
        Course,
        Lesson,
        Topic,
        MicroContent,
        Other
    }//ENUM_END
}//NAMESPACE_END
