/*
 * Declares a callback taking a Catapult project and a file package creator.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;

namespace TELTATRO.CatapultProjectExporterKit
{
    public delegate void InitializePackageController(CatapultProject project, IFilePackageCreator im);
}
