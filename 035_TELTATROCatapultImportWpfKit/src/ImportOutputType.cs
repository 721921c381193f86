/*
 * Holds an output's category, its output name and an image Url built from the given string; Type
 * cannot change after construction.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class ImportOutputType
	{
		public OutputCategoryType Type { get; }
		
		public string Output { get; set; }
		
		public Url ImageUrl { get; set; }

		public ImportOutputType(OutputCategoryType type, string output, string imageUrl)
		{
			Type				= type;
			Output				= output;
			ImageUrl			= new Url(imageUrl);
		}
	}
}
