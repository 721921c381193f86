/*
 * A file-tree selector that shows the URLs in FilesOfConcern as root nodes and expands spreadsheet
 * files (xls, xlsx, csv) into one child node per worksheet. Each child's URL is the workbook URL
 * plus a Worksheet argument. Worksheet names come from an Excel wrapper loaded while the node is
 * created, and each worksheet URL is added to GeneratedUrls. Helper methods read a SpreadsheetML
 * table to build row or column nodes whose URLs carry Row or Column, number and header arguments.
 * These helpers honor ss:Index gaps and skip hidden entries unless ShowHidden is set. Lookups fall
 * back to a depth-first walk over the nodes already created, and GetUnselectedFiles reports the
 * URLs of unchecked nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELTATRO.FileBrowserKit;
using TELTATRO.AppKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using System.Windows.Forms;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using System.Xml;

namespace TELTATRO.CatapultMsExcelImportUserInterfaceKit
{
    public class CustomFileTreeSelectorFileBrowser : FileTreeSelectorFileBrowser
    {
        /// <summary>
        /// Root URLs that LoadRootElements turns into top-level nodes; it is enumerated without a
        /// null check, so it must be set before the tree loads.
        /// </summary>
        public UrlList FilesOfConcern{get; set;}

        /// <summary>
        /// When false, GetDimension leaves out rows or columns that GetHiddenStatus flags as
        /// hidden.
        /// </summary>
        public bool ShowHidden { get; set; }

        protected override FileBrowserNode CreateFileBrowserFolderNode1(FileBrowserNode parent, IUrl el)
        {
            FileBrowserNode node = base.CreateFileBrowserFolderNode1(parent, el);
            // Folder nodes start checked, so GetUnselectedFiles reports a folder only after the
            // user clears its box.
            node.Checked = true;
            return node;
        }
        protected override FileBrowserNode CreateFileBrowserNode1(FileBrowserNode parent, IUrl el)
        {
            // Only these extensions get the worksheet expansion; every other file, including xml,
            // goes to the base implementation at the end.
            if (el.HasExtensionIn("xls;xlsx;csv"))
            {
                GenericFileBrowserNode node = new GenericFileBrowserNode();

                // Companion file that each worksheet node points at through its Tag: the Url
                // already stored in the element's Tag, or else a freshly generated temporary .xml
                // path.
                Url fileUrl = el.Tag as Url ?? Url.GenerateTemporary("xml");
                // When that file is missing, a sibling of the workbook with the same name and an
                // .xml extension is copied into it if one exists; for Book1.xlsx the source is
                // Book1.xml in the same folder. If neither exists, the Tag still points at a file
                // that does not exist.
                if (!fileUrl.DoesFileExist())
                {
                    Url xmlUrl = new Url(el);
                    xmlUrl.Extension = "xml";
                    if (FileSystem.Shared.DoesFileExist(xmlUrl))
                    {
                        FileSystem.Shared.CopyFile(xmlUrl, fileUrl);
                    }
                }

                List<FileBrowserNode> temp = new List<FileBrowserNode>();
                // The registry flag Office/DontUseExcel (default false) is passed to the loader; a
                // null wrapper leaves the spreadsheet node with no worksheet children instead of
                // failing.
                IMsExcelWrapper msExcelWrapper = ComponentLoader.TryLoadMsExcelWrapper(Registry.Shared.GetBool("Office/DontUseExcel", false));
                if (msExcelWrapper != null)
                {
                    List<string> wsNames = msExcelWrapper.GetWorksheetNames(el);

                    foreach (string wsName in wsNames)
                    {
                        Url url = new Url(el);
                        // For Book1.xlsx and Sheet1 this gives Book1.xlsx with Worksheet=Sheet1,
                        // which ArgumentFileBrowserNode shows as "Worksheet : Sheet1".
                        url.SetArgument("Worksheet", wsName);
                        FileBrowserNode wsNode = new ArgumentFileBrowserNode
                        {
                            Arguments = new string[] { "Worksheet" },
                            FileBrowser = this,
                            Url = url,
                            Tag = fileUrl
                        };

                        GeneratedUrls.Add(url);

                        temp.Add(wsNode);
                    }
                }
                // Reversing flips the wrapper's order, so a workbook listed as Sheet1, Sheet2,
                // Sheet3 shows Sheet3 first.
                temp.Reverse();
                node.Nodes.AddRange(temp.ToArray());
                return node;
            }
            return base.CreateFileBrowserNode1(parent, el);
        }

        protected enum SheetDimension
        {
            Column,
            Row
        }

        /// <summary>
        /// Accumulates the argument URLs built by worksheet node creation and by GetDimension;
        /// initialized non-null.
        /// </summary>
        public UrlList GeneratedUrls { get; set; } = new UrlList();

        /// <summary>
        /// Maps a zero-based column index to letters by dividing by 26: 0 gives "A", 25 gives "Z",
        /// 26 gives intDiv 1 and remainder 0, so "AA", and 27 gives "AB". The result has one or two
        /// letters, and leftChar is used only when intDiv is above zero.
        /// </summary>
        public static string GetColumnName(int col)
        {
            int dividend = col;
            string columnName = String.Empty;

            int modulo = 26;
            int intDiv = dividend / modulo;
            int remainder = dividend % modulo;

            char leftChar = Convert.ToChar(((int)'A') + (intDiv - 1));
            char rightChar = Convert.ToChar(((int)'A') + (remainder));

            if (intDiv == 0)
            {
                return rightChar.ToString();
            }

            return leftChar.ToString() + rightChar.ToString();
        }

        /// <summary>
        /// Works in the other direction but is one-based: each letter adds its position (A=1) to
        /// the running total times 26. So "A" gives 1, "Z" gives 26 and "AA" gives 1*26+1 = 27, and
        /// GetColumnIndex(GetColumnName(i)) equals i + 1. Uppercase letters are assumed.
        /// </summary>
        public static int GetColumnIndex(string name)
        {
            int modulo = 26;
            int ascii_factor = (int)('A');
            int result = 0;
                
            foreach (char c in name)
            {
                result = result * modulo + (c - ascii_factor + 1);
            }
            return result;
        }

        /// <summary>
        /// Builds one node per row or column of a worksheet table. The count is read from
        /// ss:ExpandedColumnCount or ss:ExpandedRowCount, with the enum name spliced into the
        /// attribute name. A missing or non-numeric count returns an empty array.
        /// </summary>
        protected ArgumentFileBrowserNode[] GetDimension(SheetDimension d, IUrl master, string wsName, XmlNode table)
        {
            var temp = new List<ArgumentFileBrowserNode>();
            string columns = XmlNodeWrapper.GetAttribute(table, string.Concat("ss:Expanded", d, "Count"), true)?.Value;
            if (!string.IsNullOrEmpty(columns) && int.TryParse(columns, out int count))
            {
                string[] headers = GetHeadersAndHiddenStatus(d, table);
                bool[] hideState = GetHiddenStatus(d, table);

                // Walking from the last index down fills temp in descending order, so index
                // count-1 comes first in the returned array.
                for (int i = count - 1; i >= 0; i--)
                {
                    if (ShowHidden || !hideState[i])
                    {
                        var url = new Url(master);
                        url.SetArgument("Worksheet", wsName);
                        // Column values are letters from GetColumnName, while Row values are the
                        // zero-based index itself; the Number argument is one-based for both. For
                        // i = 2 this gives Column=C and ColumnNumber=3, or Row=2 and RowNumber=3.
                        url.SetArgument(d.ToString(), (d == SheetDimension.Column ? GetColumnName(i) : (i).ToString()));
                        url.SetArgument(d.ToString() + "Number", i + 1);
                        if (!string.IsNullOrEmpty(headers[i]))
                        {
                            // Header is set only when one was found, so the node text is either
                            // "Column : C - Header : Price" or just "Column : C".
                            url.SetArgument("Header", headers[i]);
                        }
                        var wsNode = new ArgumentFileBrowserNode
                        {
                            Arguments = new string[] { d.ToString(), "Header" },
                            FileBrowser = this,
                            Url = url
                        };

                        GeneratedUrls.AddUnique(url);

                        temp.Add(wsNode);
                    }
                }
            }
            return temp.ToArray();
        }
        /// <summary>
        /// Despite its name, this returns only header text: one slot per row or column, or null
        /// when the count attribute is missing. Column headers come from the cells of the first Row
        /// element, and each row's header comes from that row's first cell.
        /// </summary>
        protected string[] GetHeadersAndHiddenStatus(SheetDimension d, XmlNode table)
        {
            string[] headers = null;
            string count = XmlNodeWrapper.GetAttribute(table, string.Concat("ss:Expanded", d, "Count"), true)?.Value;
            if (!string.IsNullOrEmpty(count))
            {

                headers = new string[int.Parse(count)];
                // One-based position of the next slot to fill; the array index is indexer - 1.
                int indexer = 1;

                if (d == SheetDimension.Column)
                {
                    XmlNode row = XmlNodeWrapper.LookupChild(table, "Row");
                    if (row != null)
                    {
                        XmlNodeList cells = XmlNodeWrapper.LookupChildren(row, "Cell");
                        if (cells != null)
                        {
                            foreach (XmlNode cell in cells)
                            {
                                var index = XmlNodeWrapper.GetAttribute(cell, "ss:Index", true)?.Value;
                                if (!string.IsNullOrEmpty(index))
                                {
                                    int ind = indexer;
                                    // A cell's ss:Index is the one-based column it sits in, and
                                    // skipped columns get empty headers. For cells at A and D
                                    // (ss:Index=4): after A, indexer is 2 and blanks = 2, so slots
                                    // 1 and 2 become empty and the D cell fills slot 3.
                                    if (int.TryParse(index, out ind))
                                    {
                                        int blanks = ind - indexer;
                                        for (int i = 0; i < blanks; i++)
                                        {
                                            headers[(indexer++) - 1] = string.Empty;
                                        }
                                    }
                                }
                                // A cell with no Data child stores null, which GetDimension treats
                                // the same as empty.
                                headers[(indexer++) - 1] = XmlNodeWrapper.LookupChild(cell, "Data")?.InnerText;
                            }
                        }
                    }
                }
                else
                {
                    foreach (XmlNode row in XmlNodeWrapper.LookupChildren(table, "Row"))
                    {
                        var rowIndex = XmlNodeWrapper.GetAttribute(row, "ss:Index", true)?.Value;
                        // A row's ss:Index fills the gap before it with empty headers. For
                        // example, after row 1, a row with ss:Index=5 empties slots 1 to 3 and
                        // then fills slot 4.
                        if (!string.IsNullOrEmpty(rowIndex) && int.TryParse(rowIndex, out int rowInd))
                        {
                            while (indexer < rowInd)
                            {
                                headers[(indexer++) - 1] = string.Empty;
                            }
                        }
                        XmlNode cell = XmlNodeWrapper.LookupChild(row, "Cell");
                        var index = XmlNodeWrapper.GetAttribute(cell, "ss:Index", true)?.Value;
                        // A row's header is its first cell's Data text only when that cell has no
                        // ss:Index, that is, when it sits in the first column; otherwise the row
                        // gets an empty header.
                        if (cell != null && string.IsNullOrEmpty(index))
                        {
                            headers[(indexer++) - 1] = XmlNodeWrapper.LookupChild(cell, "Data")?.InnerText;
                        }
                        else
                        {
                            headers[(indexer++) - 1] = string.Empty;
                        }
                    }
                }
            }
            return headers;
        }



        /// <summary>
        /// Flags each row or column as hidden, using an array sized by the same Expanded count
        /// attribute. Here int.Parse throws when that attribute is missing, while the other two
        /// helpers tolerate a missing count.
        /// </summary>
        protected bool[] GetHiddenStatus(SheetDimension d, XmlNode table)
        {
            bool[] hiddenNodes = new bool[int.Parse(XmlNodeWrapper.GetAttribute(table, $"ss:Expanded{d}Count", true)?.Value)];
            // Enumerates the table's Column or Row child elements, depending on d.
            var nodes = XmlNodeWrapper.LookupChildren(table, d.ToString());

            int i = 0;
            foreach (XmlNode node in nodes)
            {
                var index = XmlNodeWrapper.GetAttribute(node, "ss:Index", true)?.Value;

                // The position comes from ss:Index (one-based) when present, otherwise from the
                // slot after the previous element; the loop below only advances i to ind - 1. For
                // elements at 1 and at ss:Index=4, i goes 0, 1, 3, and slots 1 and 2 keep false.
                int ind = string.IsNullOrEmpty(index) ? i + 1 : int.Parse(index);
                if (ind - 1 > i)
                {
                    int blanks = ind - 1 - i;
                    for (int j = 0; j < blanks; j++)
                    {
                        i++;
                    }
                }

                var hidden = XmlNodeWrapper.GetAttribute(node, "ss:Hidden", true)?.Value;
                // Any non-empty ss:Hidden value counts as hidden; rows or columns without their
                // own element keep the default false.
                hiddenNodes[i] = !string.IsNullOrEmpty(hidden);

                i++;
            }
            return hiddenNodes;
        }

        /// <summary>
        /// Clears and rebuilds the tree from FilesOfConcern between BeginUpdate and EndUpdate
        /// calls.
        /// </summary>
        protected override void LoadRootElements()
        {
            TreeView.BeginUpdate();
            this.BeginUpdate();
            try
            {
                //            
                // Remove any existing nodes.
                //
                TreeView.Nodes.Clear();

                //
                // Load each of the main folders, as they will be the root elements.
                //
                foreach (Url element in FilesOfConcern)
                {
                    // can't load the main folders if there is no rfs to copy from at this point...
                    if (mRfs == null)
                    {
                        // Without mRfs no root can be loaded, so a no-root indicator is added for
                        // that element instead, once per element.
                        LoadNoRootIndicator();
                        continue;
                    }

                    // Load the root.
                    FileBrowserNode node = LoadRootElement(element);

                    // This will force the root to be selected when there is no selection.
                    if (TreeView.SelectedNode == null)
                    {
                        // Only the first root loaded gets selected, because SelectedNode is
                        // non-null after that.
                        TreeView.SelectedNode = node;
                    }

                    // Auto expand the root if the setting is enabled.
                    if (AutoExpandRoot)
                    {
                        node.Expand();
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
            TreeView.EndUpdate();
        }

        /// <summary>
        /// Collects the URL of each unchecked node returned by TreeView.GetAllNodes; argument nodes
        /// contribute their URLs with the arguments attached.
        /// </summary>
        public UrlList GetUnselectedFiles()
        {
            UrlList urls = new UrlList();
            foreach(FileBrowserNode node in TreeView.GetAllNodes())
            {
                if (!node.Checked)
                {
                    urls.Add(node.Url.ToUrl());
                }
            }
            return urls;
        }
        
        /// <summary>
        /// Depth-first, pre-order search for the node whose Url equals src. It visits only nodes
        /// already in the Nodes collections, loads nothing, and returns null when nothing matches.
        /// </summary>
        protected FileBrowserNode BasicRecursiveMatch(IUrl src, FileBrowserNode currentRoot)
        {
            FileBrowserNode fbn = null;
            if (currentRoot.Url.Equals(src))
            {
                fbn = currentRoot;
            }
            else
            {
                foreach (FileBrowserNode childNode in currentRoot.Nodes)
                {
                    fbn = BasicRecursiveMatch(src, childNode);
                    if (fbn != null)
                    {
                        break;
                    }
                }
            }
            return fbn;
        }

        public override FileBrowserNode LookupNode(IUrl src, bool loadIfNecc)
        {
            // The base lookup is tried first; only when it returns null are the existing root
            // subtrees searched, and that fallback ignores loadIfNecc.
            FileBrowserNode fbn = base.LookupNode(src, loadIfNecc);
            if (fbn == null)
            {
                foreach(FileBrowserNode rootNode in RootNodes)
                {
                    fbn = BasicRecursiveMatch(src, rootNode);
                    if (fbn != null)
                    {
                        break;
                    }
                }
            }
            return fbn;
        }
    }
    /// <summary>
    /// A node whose caption is built from chosen URL arguments rather than from the file name.
    /// </summary>
    public class ArgumentFileBrowserNode : GenericFileBrowserNode
    {
        public string[] Arguments { get; set; }
        /// <summary>
        /// Joins each argument that has a value as "name : value", with " - " between pairs;
        /// Worksheet=Sheet1 with no Header gives "Worksheet : Sheet1". When no argument has a
        /// value, the base caption is kept. Arguments must be non-null when this runs.
        /// </summary>
        protected override void InitText()
        {
            string text = string.Empty;
            foreach (string arg in Arguments)
            {
                string value = Url.GetArgument(arg, null);
                if (!string.IsNullOrEmpty(value))
                {
                    if(!string.IsNullOrEmpty(text))
                    {
                        text += " - ";
                    }
                    text += $"{arg} : {value}";
                }
            }
            if(!string.IsNullOrEmpty(text))
            {
                Text = text;
            }
            else
            {
                base.InitText();
            }
        }
    }
}
