/*
 * A style list item tagged with a StyleMappingType; two items are equal only when the base
 * comparison holds and their mapping types match.
 */
using TELTATRO.ControlsKit;
using TELTATRO.CatapultProjectKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class ImportStyleListBoxItem : StyleListBoxItem
	{
		public StyleMappingType Type      { get; set; }

		public string NameValue	{ get; set; }

		public ImportStyleListBoxItem(StyleMappingType type, string name) : base(name, false, true)
		{
			Type				= type;
			NameValue			= name;
		}

		public override bool Equals(object o)
		{
			return base.Equals(o) && (Type == ((ImportStyleListBoxItem)o).Type);;
		}
	}
}
