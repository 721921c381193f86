using Aspose.Cells;
using TELTATRO.CommonInterfacesKit;


namespace TELTATRO.MsExcelKit;

/// <summary>
/// Static helper methods for converting border types to Aspose border types.
/// </summary>
public static class BorderTypeExtension // BorderTypeExtension - start
{
	/// <summary>
	/// Maps only the four sides; diagonal Aspose border types are never returned.
	/// </summary>
	public static Aspose.Cells.BorderType ToAsposeBorderType(this MsExcelBorderType bt)
	{
		switch(bt)
		{
			case MsExcelBorderType.Top: return BorderType.TopBorder;
			case MsExcelBorderType.Bottom: return BorderType.BottomBorder;
			case MsExcelBorderType.Left: return BorderType.LeftBorder;
			// Every value not matched above, including Right and any value outside the named
			// members, falls through to the right border side.
			default: return BorderType.RightBorder;
		}

	} // ToAsposeBorderType - end

} // BorderTypeExtension - end
