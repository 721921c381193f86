/*
 * Represents a tree node with children and a three-state checkbox. Checking or unchecking the
 * folder pushes that state to every descendant and updates the selector's CheckedPages. A change
 * among the children recomputes the folder as true, false or null (mixed) and passes the update on
 * to the parent. The shared static DisableUpdate counter stops these two directions from feeding
 * back into each other.
 */
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class FolderViewModel : TreeNodeViewModel
    {
        private ObservableCollection<TreeNodeViewModel> _items = new ObservableCollection<TreeNodeViewModel>();

        /// <summary>
        /// The icons are loaded once and shared by all folders.
        /// </summary>
        private static ImageSource SharedOpenImage = UrlToImageSourceConverter.ConvertToImageSource(
            new Url("resources:Images/FileBrowser/FolderOpen.bmp", UrlParseOptions.Default, UriKind.RelativeOrAbsolute));

        private static ImageSource SharedClosedImage = UrlToImageSourceConverter.ConvertToImageSource(
            new Url("resources:Images/FileBrowser/Folder.bmp", UrlParseOptions.Default, UriKind.RelativeOrAbsolute));

        public ImageSource OpenImage { get { return SharedOpenImage; } }
        public ImageSource ClosedImage { get { return SharedClosedImage; } }

        public ObservableCollection<TreeNodeViewModel> Items
        {
            get { return _items; }
            private set
            {
                SetProperty(ref _items, value);
            }
        }

        public override IEnumerable<TreeNodeViewModel> AllItems
        {
            get
            {
                // The folder lists itself first, then each descendant depth-first in item order.
                yield return this;

                foreach (var item in Items)
                {
                    foreach (var item2 in item.AllItems)
                    {
                        yield return item2;
                    }
                }
            }
        }

        public FolderViewModel()
        {
            // Adding or removing an item recomputes this folder's state.
            _items.CollectionChanged += (sender, e) => UpdateCheckbox();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (propertyName == "IsChecked")
            {
                // The cascade runs only for a direct change; a change made through SetChecked or
                // during a load leaves DisableUpdate above zero and is skipped.
                if (DisableUpdate <= 0)
                {
                    foreach (var item in AllItems)
                    {
                        // A null (mixed) state counts as unchecked here, so setting a folder to
                        // null clears all its descendants.
                        item.SetChecked(IsChecked == true);
                    }
                    // Page nodes are added or removed here because SetChecked suppressed their own
                    // bookkeeping.
                    foreach (var i in AllItems.Where(item => item is PageViewModel))
                    {
                        if (IsChecked == true)
                        {
                            ContentSelector.CheckedPages.Add(i);
                        }
                        else
                        {
                            ContentSelector.CheckedPages.Remove(i);
                        }
                    }
                    ContentSelector.RaiseSelectedContentChanged();
                }
            }
            else if (propertyName == "Items")
            {
                UpdateCheckbox();
            }

            base.OnPropertyChanged(propertyName);
        }

        protected override void UpdateCheckbox()
        {
            // Skipped during suppression, which stops a state written by SetChecked from feeding
            // back down.
            if (DisableUpdate > 0)
                return;

            var anyTrue = false;
            var allTrue = true;

            foreach (var item in Items)
            {
                // Mixed children count toward anyTrue. Children true and false give anyTrue true
                // and allTrue false, so the folder becomes null; all false gives false. No items
                // at all gives allTrue true, so the folder becomes true.
                anyTrue = anyTrue || item.IsChecked != false;
                allTrue = allTrue && item.IsChecked == true;
            }

            var value = default(bool?);

            if (!allTrue)
            {
                if (!anyTrue)
                    value = false;
            }
            else
            {
                value = true;
            }

            // SetChecked writes the state without cascading it back to the children.
            SetChecked(value);

            // The base call continues the recount at the parent.
            base.UpdateCheckbox();
        }
    }
}
