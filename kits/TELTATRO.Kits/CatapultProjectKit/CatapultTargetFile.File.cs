using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.CatapultProjectKit
{
    public partial class CatapultTargetFile : ICatapultFile
    {
    }
}
