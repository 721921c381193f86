/*
 * Writes a box layout out as a PowerPoint presentation. Save calls StartPackage, AddPages and Add
 * in that order, with EndPackage in a finally block so the writer is closed and disposed even when
 * drawing throws or is aborted. StartPackage creates the writer and opens the presentation;
 * AddPages creates one empty slide per layout page, and Add then opens each of those slides by
 * index and draws the page into it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlPageKit;
using TELTATRO.XmlTextKit;
using TELTATRO.PptxKit;
namespace TELTATRO.XmlTextPptxKit
{
	public partial class BoxLayoutPptxSaver : Controller, IBoxLayoutSaver
	{
		PptxPresentationWriter _writer;

		/// <summary>
		/// Offset added to each page index when Add opens slides. StartPackage resets it to zero
		/// and Add advances it by the page count, so if Add runs again after a 3-page layout, that
		/// layout's page 0 opens slide 3.
		/// </summary>
		int _runningPageIndex;

		public IUrl Url { get; private set; }

		public IUrl ProjectUrl { get; set; }
		
		public IVariableSource VariableSource { get; set; }

		public StringList NamedDestinations { get; set; }

		public XmlDocument TOCDocument { get; set; }

		public bool RTL { get; set; }

		public string ProjectLanguage { get; set; }

		public List<MetaTagModel> DocumentMeta { get; set; }

		public void LoadTargetSettings(XmlNode targetNode)
		{
			_targetNode = targetNode;
		}

		/// <summary>
		/// Stays null until LoadTargetSettings sets it; then StartPackage passes null properties to
		/// OpenPresentation.
		/// </summary>
		XmlNode _targetNode;

		public void Save(BoxLayout layout)
		{
			// The output keeps the source document's path and takes the PowerPoint extension.
			IUrl url = layout.BoxDocument.SourceUrl.ToExtension(FileExtensions.MsPowerPoint);

			Save(layout, url);
		}

		public void Save(BoxLayout layout, IUrl url)
		{
			try
			{
				StartPackage(url);

				AddPages(layout);

				Add(layout);
			}
			finally
			{
				EndPackage();
			}
		}

		public void StartPackage(IUrl url)
		{
			Url = url;

			_runningPageIndex = 0;

			_writer = new PptxPresentationWriter(url);

			_writer.ExecContext = ExecContext;

			PptxPresentationProperties propsXml = null;

			if (_targetNode != null)
			{
				XmlNode tgtNode = XmlNodeWrapper.LookupChild(_targetNode, "DocumentProperties");

				if (tgtNode != null)
				{
					// The target's "Description" entry goes into Comments; the other properties
					// keep their own names.
					propsXml = new PptxPresentationProperties
					{
						Title = GetDocumentProperty(tgtNode, "Title"),
						Author = GetDocumentProperty(tgtNode, "Author"),
						Subject = GetDocumentProperty(tgtNode, "Subject"),
						Keywords = GetDocumentProperty(tgtNode, "Keywords"),
						Category = GetDocumentProperty(tgtNode, "Category"),
						Comments = GetDocumentProperty(tgtNode, "Description"),
						Company = GetDocumentProperty(tgtNode, "Company"),
						Manager = GetDocumentProperty(tgtNode, "Manager"),
						HyperlinkBase = GetDocumentProperty(tgtNode, "HyperlinkBase")
					};
				}
			}

			_writer.OpenPresentation(propsXml, DocumentMeta);
		}

		public void AddPages(BoxLayout layout)
		{
			for (int i = 0; i < layout.PageCount; i++)
			{
				// The slides have to exist before Add can open them by index.
				_writer.AddSlide();
			}
		}

		public void Add(BoxLayout layout)
        {
			ExecContext.SetProgress2(0, layout.PageCount);

			for (int pageIndex = 0;  pageIndex < layout.PageCount; pageIndex++)
			{
				PageXmlPageObject pageCrop = layout.Pages[pageIndex];
				SizeF sliceSizeInch = pageCrop.AnchoredRectangleF.Size;
				DrawContext drawContextRaw = _writer.OpenSlide(_runningPageIndex + pageIndex, sliceSizeInch, layout.SharedBookmarkInfoMap);

				BoxDrawContext drawContext = new BoxDrawContext(drawContextRaw);

				drawContext.DrawBackground = false;

				layout.DrawPage(pageIndex, drawContext);

				// Each slide's drawing is committed before the next slide is opened.
				drawContextRaw.Commit();

				ExecContext.IncProgress2(1);

				// Abort is checked after each slide, so a slide that is already drawn stays
				// committed before the writer is closed.
				ExecContext.ThrowOnAborted();
			}

			_runningPageIndex += layout.PageCount;
		}

		public void EndPackage()
		{
			_writer.ClosePresentation();

			_writer.Dispose();
		}
	}
}
