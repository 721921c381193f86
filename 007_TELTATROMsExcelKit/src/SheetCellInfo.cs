/*
 * Bundles an Aspose worksheet, a cell and a string-keyed tokenized string into one mutable object,
 * so callers can carry all three together; it has no logic beyond storing them.
 */
using System.Collections.Generic;
using Aspose.Cells;

using TELTATRO.CommonInterfacesKit;
using TELTATRO.CommonInterfacesKit.Translation;

namespace TELTATRO.MsExcelKit;

/// <summary>
/// Helper class to store all necessary info.
/// </summary>
public class SheetCellInfo // SheetCellInfo - start
{
	public Aspose.Cells.Worksheet ParentWorksheet { get; set; }
	public Aspose.Cells.Cell CurrentCell { get; set; }
	public KeyValuePair<string, ITokenizedString> StoredResult { get; set; }

	/// <summary>
	/// Leaves both references null and StoredResult with a null key and value until the properties
	/// are set.
	/// </summary>
	public SheetCellInfo() { }
	public SheetCellInfo(Aspose.Cells.Worksheet ws, Aspose.Cells.Cell cell, 
		KeyValuePair<string, ITokenizedString> sr)
	{
		this.ParentWorksheet = ws;
		this.CurrentCell = cell;
		this.StoredResult = sr;
	}

} // SheetCellInfo - end
