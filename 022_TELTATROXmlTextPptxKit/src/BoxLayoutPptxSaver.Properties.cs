using System.Xml;

namespace TELTATRO.XmlTextPptxKit
{
	public partial class BoxLayoutPptxSaver
	{
		/// <summary>
		/// A document property of the target's DocumentProperties element: its attribute of that
		/// name, else its child element's text; null when it has neither.
		/// </summary>
		string GetDocumentProperty(XmlNode propertiesNode, string name)
		{
			var attribute = propertiesNode.Attributes?[name];

			if (attribute != null)
			{
				return attribute.Value;
			}

			return propertiesNode[name]?.InnerText;
		}
	}
}
