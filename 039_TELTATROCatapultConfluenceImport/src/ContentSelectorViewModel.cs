/*
 * Builds and tracks a checkbox tree of Confluence pages for one space. LoadSpace fetches the pages
 * asynchronously and turns each into a PageViewModel, or into a FolderViewModel when it has child
 * pages. Nodes add themselves to CheckedPages and call RaiseSelectedContentChanged when their
 * checked state changes. SelectedIDs reads that set and can also apply a saved selection to the
 * whole tree.
 */
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CoreKit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Models = TELTATRO.CatapultConfluenceImportKit.Models;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class ContentSelectorViewModel : PropertyChangedBase
    {
        /// <summary>
        /// While true, SelectedContentChanged is held back, so a bulk SelectedIDs assignment does
        /// not raise one event per node.
        /// </summary>
        private bool DisableEvents;

        private ObservableCollection<TreeNodeViewModel> _rootItems = new ObservableCollection<TreeNodeViewModel>();

        public ConfluenceClient Client { get; set; }
        public string SpaceKey { get; set; }

        public IEnumerable<string> SelectedIDs
        {
            get
            {
                // IDs follow the enumeration order of the CheckedPages hash set, not tree order.
                foreach (var item in CheckedPages)
                {
                    yield return item.Content.ID;
                }
            }

            set
            {
                DisableEvents = true;
                // Duplicate IDs collapse in the set; a null sequence makes the HashSet constructor
                // throw.
                HashSet<string> idSet = new HashSet<string>(value);
                foreach (var item in RootItems)
                {
                    foreach (var item2 in item.AllItems)
                    {
                        // Each node, folders included, is set through the normal IsChecked path,
                        // so CheckedPages still updates; only the change event is suppressed.
                        item2.IsChecked = idSet.Contains(item2.Content.ID);
                    }
                }
                DisableEvents = false;
            }
        }

        public ObservableCollection<TreeNodeViewModel> RootItems
        {
            get { return _rootItems; }
            private set
            {
                SetProperty(ref _rootItems, value);
            }
        }

        public HashSet<TreeNodeViewModel> CheckedPages { get; set; } = new HashSet<TreeNodeViewModel>();

        public async Task LoadSpace(ConfluenceClient client, string spaceKey)
        {
            // Reloading the same client and space is skipped, which keeps the current tree and its
            // checks.
            if (Client == client && SpaceKey == spaceKey)
                return;

            // The static counter blocks check propagation on every node while the tree is rebuilt,
            // including across the await below.
            TreeNodeViewModel.DisableUpdate++;

            RootItems.Clear();
            CheckedPages.Clear();
            Client = client;
            SpaceKey = spaceKey;

            if (client != null)
            {
                var pages = await client.TryGetExpandedPagesForSpaceAsync(spaceKey);

                // A null result, such as a failed request, leaves an empty tree.
                if (pages != null)
                {
                    foreach (var page in pages.Results)
                    {
                        RootItems.Add(CreateNode(page));
                    }
                }
            }

            TreeNodeViewModel.DisableUpdate--;
        }

        private TreeNodeViewModel CreateNode(Models.Content page)
        {
            // A page with children becomes a folder whose first item is a page node for the same
            // content, so the parent page can be selected on its own. For example, page A with
            // children B and C gives Folder(A) containing Page(A), B and C.
            if (page.Children.Page.Results.Count == 0)
            {
                return new PageViewModel()
                {
                    ContentSelector = this,
                    Content = page,
                };
            }
            else
            {
                var folder = new FolderViewModel()
                {
                    ContentSelector = this,
                    Content = page,
                };

                folder.Items.Add(new PageViewModel()
                {
                    ContentSelector = this,
                    Content = page,
                    Parent = folder,
                });

                foreach (var c in page.Children.Page.Results)
                {
                    var node = CreateNode(c);
                    node.Parent = folder;
                    folder.Items.Add(node);
                }

                return folder;
            }
        }

        #region Recount Event

        public event EventHandler SelectedContentChanged;

        public void RaiseSelectedContentChanged()
        {
            // Events are dropped, not queued, while DisableEvents is set.
            if (!DisableEvents)
            {
                SelectedContentChanged?.Invoke(this, new EventArgs());
            }
        }

        #endregion
    }
}
