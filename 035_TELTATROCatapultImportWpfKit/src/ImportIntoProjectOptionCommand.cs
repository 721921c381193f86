/*
 * Shared base type, so one type test handles both project options.
 */
using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class ImportIntoProjectOptionCommand : Command
	{
	}
}
