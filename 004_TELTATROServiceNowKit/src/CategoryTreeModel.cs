using System;
using System.Collections.Generic;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.ServiceNowKit
{
    public interface ICategoryNode
    {
        /// <summary>
        /// Tells wether this is a category (category nodes have children).
        /// </summary>
        bool IsCategory
        {
            get;
        }

        /// <summary>
        /// Tells wether this is an article (i.e. not a category).
        /// </summary>
        bool IsArticle
        {
            get;
        }

        /// <summary>
        /// Gets the parent of this node, or optionally the kind of 'virtual' parent.
        /// </summary>
        ICategoryNode Parent
        {
            get;
        }

        /// <summary>
        /// Gets the title of this node.
        /// </summary>
        /// <value>The title.</value>
        string Title
        {
            get;
        }

        /// <summary>
        /// Gets a list with that contains the child nodes (categories or articles)
        /// of this node.
        /// </summary>
        /// <value>The children.</value>
        List<ICategoryNode> Children
        {
            get;
        }

        /// <summary>
        /// Contains the number of children including this item itself (could be 0).
        /// </summary>
        /// <value>The count.</value>
        int Count
        {
            get;
        }

        /// <summary>
        /// Gets a key path that is max 40 chars per step.
        /// </summary>
        string KeyPath40
        {
            get;
        }

        /// <summary>
        /// Gets the value given the specified zero-based index list.
        /// </summary>
        /// <param name="idxs">The list of indexes.</param>
        /// <returns>ICategoryNode.</returns>
        ICategoryNode this[List<int> idxs]
        {
            get;
        }

        /// <summary>
        /// Gets the value pointed at by the specified relative link.
        /// </summary>
        /// <param name="rel">The relat.</param>
        /// <returns>ICategoryNode.</returns>
        List<ICategoryNode> this[IUrl rel]
        {
            get;
        }

        /// <summary>
        /// Gets a list of indexes that denotes the zero-based path to this node.
        /// </summary>
        List<int> TranslationPath
        {
            get;
        }
    }

    /// <summary>
    /// Base tree node; a node with no Parent is a root whose position is looked up in TopList, so
    /// TopList must be set on every root before TranslationPath is read.
    /// </summary>
    public abstract class CategoryTreeModel<T> : ICategoryNode
    {
        /// <summary>
        /// Tells wether this is a category (category nodes have children). 
        /// This implementation impartes to top-level items always being categories.
        /// </summary>
        public virtual bool IsCategory { get { return Parent == null || Children.Count > 0; } }

        /// <summary>
        /// Tells wether this is an article (i.e. not a category).
        /// </summary>
        public virtual bool IsArticle { get { return Parent != null && Children.Count == 0; } }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public List<ICategoryNode> Children
        {
            get;
        } = new List<ICategoryNode>();

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public ICategoryNode Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the title of this node.
        /// </summary>
        /// <value>The title.</value>
        public abstract string Title
        {
            get;
        }

        /// <summary>
        /// Gets the title source.
        /// </summary>
        public virtual T TitleSource
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the number of children including this item itself (could be 0).
        /// </summary>
        /// <value>The count.</value>
        public abstract int Count
        {
            get;
        }

        /// <summary>
        /// Gets a list that contains the model items that represent the top-level
        /// categories for this model.
        /// </summary>
        public List<ICategoryNode> TopList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a list of indexes that denotes the zero-based path to this node.
        /// </summary>
        public List<int> TranslationPath
        {
            get
            {
                List<int> result = new List<int>();

                if (Parent != null)
                {
                    // Assumes the parent is a CategoryTreeModel of the same T; any other
                    // ICategoryNode parent makes this cast null and the next line throws.
                    CategoryTreeModel<T> XctmParent = Parent as CategoryTreeModel<T>;
                    result.AddRange(XctmParent.TranslationPath);
                    // IndexOf gives -1 if this node is not in its parent's Children list, and that
                    // -1 is kept in the path.
                    result.Add(Parent.Children.IndexOf(this));
                }
                else
                    result.Add(TopList.IndexOf(this));

                return result;
            }                        
        }

        /// <summary>
        /// Gets a key path that is max 40 chars per step.
        /// </summary>
        /// <value>The address40.</value>
        public string KeyPath40
        {
            get
            {
                string result = Title;
                // Each step is cut to its first 40 characters before joining, e.g. a 55-char title
                // adds only 40 chars plus the "/" separator.
                if (result.Length > 40)
                    result = result.Substring(0, 40);

                if (Parent == null)
                    return result;
                return Parent.KeyPath40 + "/" + result;
            }
        }

        /// <summary>
        /// Gets the <see cref="CategoryTreeModel&lt;T&gt;"/> with the specified idxs.
        /// </summary>
        /// <value>The <see cref="CategoryTreeModel&lt;T&gt;"/>.</value>
        /// <param name="idxs">The idxs.</param>
        public ICategoryNode this[List<int> idxs]
        {
            get
            {
                // The list is consumed: each recursion removes its first index, so the caller's
                // idxs ends up holding only the last index. A negative index is not guarded and
                // throws.
                if (idxs.Count == 1 && Children.Count > idxs.First())
                    return Children[idxs.First()] as CategoryTreeModel<T>;
                else if (idxs.Count > 1 && Children.Count > idxs.First())
                {
                    int idx = idxs.First();
                    idxs.RemoveAt(0);
                    // A child that is not a CategoryTreeModel<T> makes this cast null and the
                    // indexer call throws.
                    return (Children.ElementAt(idx) as CategoryTreeModel<T>)[idxs];
                }
                    
                // Empty lists and indexes past the end of Children both give null.
                return null;
            }
        }

        /// <summary>
        /// Gets the value pointed at by the specified relative link.
        /// </summary>
        /// <param name="rel">The relative link.</param>
        /// <returns>ICategoryNode.</returns>
        public abstract List<ICategoryNode> this[IUrl rel] { get; }
    }

    /// <summary>
    /// Tree node backed by an XML node; the title and the link are both read from TitleSource.
    /// </summary>
    public class LinkTreeModel : CategoryTreeModel<System.Xml.XmlNode>
    {
        /// <summary>
        /// Gets or sets a function that recursively gets the title for this item.
        /// </summary>
        /// <value>The title function.</value>
        public Func<System.Xml.XmlNode, IUrl, string> TitleFunc
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the title of this node.
        /// </summary>
        /// <value>The title.</value>
        public override string Title
        {
            get
            {
                // Walks three levels up from the node's BaseURI before calling TitleFunc, so
                // TitleFunc receives the base three steps above the document's own address.
                IUrl url = new Url(TitleSource.BaseURI, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
                return TitleFunc(TitleSource, url.ToBaseUrl().ToBaseUrl().ToBaseUrl());
            }
        }

        /// <summary>
        /// Contains the number of children including this item itself (could be 0).
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get
            {
                // Counts this node plus all descendants, so a leaf gives 1 and a parent with two
                // leaves gives 3.
                return 1 + Children.Select(item => item.Count).Sum();
            }
        }

        /// <summary>
        /// Gets the value pointed at by the specified relative link.
        /// </summary>
        /// <param name="rel">The relative link.</param>
        /// <returns>ICategoryNode.</returns>
        public override List<ICategoryNode> this[IUrl rel]
        {
            get
            {
                // A missing Link attribute passes null to Url; the node then matches only whatever
                // rel equals such a Url.
                Url link = new Url(TitleSource.Attributes["Link"]?.Value, UrlParseOptions.None, UriKind.RelativeOrAbsolute);

                // A matching node returns only itself; its subtree is not searched.
                if (link.Equals(rel))
                    return new List<ICategoryNode>() { this };

                // Each child is searched twice, once in the filter and once in the select, so deep
                // trees pay double per level. All matches are returned in child order.
                List<List<ICategoryNode>> lcnl = Children.Where(item => item[rel].Count > 0).Select(item => item[rel]).ToList();

                List<ICategoryNode> result = new List<ICategoryNode>();
                foreach (List<ICategoryNode> list in lcnl)
                    result.AddRange(list);

                return result;              
            }
        }
    }
}
