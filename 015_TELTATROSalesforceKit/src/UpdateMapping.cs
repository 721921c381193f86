using System.Collections.Generic;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Update map specification.
/// </summary>
[DataContract( Name="updateMapping" )]
public class UpdateMappings
{
    /// <summary>
    /// True if all images should be conveyed; false otherwise.
    /// </summary>
    [DataMember( Name = "conveyImages" )]
    public bool ConveyImages { get; set; }

    /// <summary>
    /// Update type mappings.
    /// </summary>
    [DataMember( Name = "types" )]
    public List<UpdateMapType>? Types { get; set; }
}

/// <summary>
/// Update types.
/// </summary>
[DataContract]
public class UpdateMapType
{
    /// <summary>
    /// Name of the mapping type.
    /// </summary>
    [DataMember( Name = "name" )]
    public string? Name { get; set; }

    /// <summary>
    /// Type mappings.
    /// </summary>
    [DataMember( Name = "mappings" )]
    public List<UpdateMapTypeItem>? Mappings { get; set; }
}

/// <summary>
/// Update types.
/// </summary>
[DataContract]
public class UpdateMapTypeItem
{
    /// <summary>
    /// Id within the system being published from for this mapping.
    /// </summary>
    [DataMember( Name = "id", IsRequired = true )]
    public string? Id { get; set; }

    /// <summary>
    /// Field path within the system being published from for this mapping.
    /// </summary>
    [DataMember( Name = "path", IsRequired = true )]
    public string? Path { get; set; }
    
    /// <summary>
    /// Literal string representing the update type.
    /// </summary>
    [DataMember( Name = "updateType", IsRequired = true )]
    public string? UpdateTypeLiteral
    {
        // The enum is the stored value, so an unset mapping serialises as the literal for Update.
        get => UpdateType.GetLiteral();
        // Deserialising goes through this setter, so the literal is never kept and only its enum
        // form survives.
        set => UpdateType = value.GetEnum<UpdateItemUpdateType>();
    }

    /// <summary>
    /// Type of update to conduct.
    /// </summary>
    [IgnoreDataMember]
    public UpdateItemUpdateType UpdateType { get; set; } = UpdateItemUpdateType.Update;
}
