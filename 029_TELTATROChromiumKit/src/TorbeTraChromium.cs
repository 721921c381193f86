/*
 * Wraps a CefSharp ChromiumWebBrowser in a WPF control that implements the app's IWebBrowser
 * interface. The constructor runs Chromium settings setup and creates a browser, and
 * OnApplyTemplate later swaps in the templated browser and grid, moving handlers and event
 * subscriptions over to them. Address is cached in a field and kept in step with Chromium on its
 * dispatcher. DocumentText and DocumentStream write HTML to a temporary file and navigate to it.
 * Chromium events are turned into the interface's own events, cookie methods go through one static
 * cookie manager, and Dispose unhooks events, disposes the browser and deletes the temp file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TELTATRO.AppKit.WebBrowser;
using TELTATRO.AppKit.WebBrowser.Events;
using TELTATRO.AppKit.WebBrowser.Models;
using TELTATRO.ChromiumKit.ResourceHandlers;
using TELTATRO.ChromiumKit.Settings;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.OsThemeHelper;
using CefSharp;
using CefSharp.Event;
using CefSharp.Handler;
using CefSharp.Wpf;
using Cookie = System.Net.Cookie;
using DownloadHandler = TELTATRO.ChromiumKit.ResourceHandlers.DownloadHandler;
using IWebBrowser = TELTATRO.AppKit.WebBrowser.IWebBrowser;

namespace TELTATRO.ChromiumKit
{
    /// <summary>
    /// Both parts must exist in the control template, because OnApplyTemplate throws when either
    /// one is missing.
    /// </summary>
    [TemplatePart(Name = PartChromium, Type = typeof(ChromiumWebBrowser))]
    [TemplatePart(Name = PartGrid, Type = typeof(Grid))]
    public class TorbeTraChromium : Control, IWebBrowser, IDisposable
    {
        #region Fields

        /// <summary>
        /// Id counter for DevTools protocol messages; SetMedium increments it before each send so
        /// each message gets a new id.
        /// </summary>
        private int _browserMessageId;

        public const string PartChromium = "PART_CHROMIUM";
        public const string PartGrid = "PART_GRID";

        private readonly SystemTheme systemTheme;
        /// <summary>
        /// Static, so every instance shares one cookie manager; it is fetched when the browser
        /// initializes or lazily by the cookie methods.
        /// </summary>
        private static ICookieManager cookieManager;
        /// <summary>
        /// Created on the first DocumentText write and reused for every later write; Dispose
        /// deletes it.
        /// </summary>
        private string tempFilePath;

        /// <summary>
        /// Cached address that holds a value set before the browser exists and answers reads made
        /// off the dispatcher thread.
        /// </summary>
        private string address = null;

        private object objectForScripting;
        private string documentText;
        private Stream documentStream;
        private string documentTitle;
        private bool useSystemThemeColors;
        private SolidColorBrush backgroundColor;

        #endregion

        #region Properties

        private ChromiumWebBrowser Chromium { get; set; }

        private Grid BrowserGrid { get; set; }

        public bool HideBrowserScrollbars { get; set; }

        public string ObjectForScriptingName { get; set; } = "bound";
        /// <summary>
        /// The request handler reads this property through a lambda on each request, so reassigning
        /// it later still takes effect; a null delegate allows the navigation.
        /// </summary>
        public Func<string, bool> NavigationAllowed { get; set; } = url => true;

        public string Address
        {
            // Only a caller on Chromium's dispatcher refreshes the cache from Chromium, and a null
            // browser address keeps the old value; other threads get the last cached address
            // without a cross-thread call.
            get
            {
                if (Chromium?.Dispatcher?.CheckAccess() ?? false)
                {
                    var chromiumAddress = Chromium.Address;
                    if (chromiumAddress != null)
                        address = chromiumAddress;
                }
                return address;
            }
            set
            {
                // Off-thread sets are re-run synchronously on the dispatcher through this same
                // setter.
                if (!Chromium.Dispatcher.CheckAccess())
                {
                    Chromium.Dispatcher.Invoke(() => Address = value);
                    return;
                }

                // The cache is stored before the comparison, so the getter returns the new value
                // even when Chromium already shows this address.
                address = value;

                if (Chromium == null || value == Chromium.Address)
                    return;

                Chromium.Address = value;
            }
        }

        public bool CanGoBack => Chromium?.CanGoBack ?? false;

        public bool CanGoForward => Chromium?.CanGoForward ?? false;

        public bool IsBrowserLoading { get; private set; }

        /// <summary>
        /// Reads the flag synchronously on the dispatcher when called from another thread; returns
        /// false while there is no browser.
        /// </summary>
        public bool IsBrowserInitialized
        {
            get
            {
                var browserInitialized = false;

                if (Chromium == null)
                    return browserInitialized;

                if (!Chromium.Dispatcher.CheckAccess())
                {
                    Chromium.Dispatcher.Invoke(() =>
                    {
                        browserInitialized = Chromium.IsBrowserInitialized;
                    });
                }
                else { browserInitialized = Chromium.IsBrowserInitialized; }
                return browserInitialized;
            }
        }

        public object ObjectForScripting
        {
            get { return objectForScripting; }
            // The binding is registered under the ObjectForScriptingName current at this moment,
            // so set the name before the object.
            set {
                objectForScripting = value;
                RegisterJavascriptBindingObject(objectForScripting, ObjectForScriptingName); 
            }
        }
        /// <summary>
        /// The first call picks a temporary .htm path; each later call overwrites that same file.
        /// </summary>
        private void WriteTempFile(string contents)
        {
            if (tempFilePath == null)
            {
                var tempFileUrl = Url.GenerateTemporary("htm");
                tempFilePath = tempFileUrl.ToFileSystemPath();
            }

            File.WriteAllText(tempFilePath, contents);
        }

        public BrowserPopupBehavior PopupBehavior { get; set; }

        public bool ScriptErrorsSuppressed { get; set; }

        public string DocumentText
        {
            get => documentText;
            set
            {
                // Null or whitespace text is ignored, and the same text is skipped while the temp
                // file is already shown. Setting an address equal to the current one is a no-op,
                // so when the page already points at the temp file the rewritten file is shown by
                // Reload instead.
                if ((Address == tempFilePath && value == documentText) || String.IsNullOrWhiteSpace(value))
                    return;

                documentText = value;

                WriteTempFile(documentText);

                if (Address != tempFilePath)
                    Address = tempFilePath;
                else
                    Reload();
            }
        }

        public Stream DocumentStream
        {
            set
            {
                // Compared by reference; a new stream is read to the end and closed by the
                // StreamReader.
                if (documentStream == value)
                    return;
                documentStream = value;
                UpdateBrowserStream();
            }
            get { return documentStream; }
        }

        private void UpdateBrowserStream()
        {
            // A null stream yields an empty string, which the DocumentText setter ignores, so the
            // page stays as it was.
            var documentContents = DocumentStream;
            var contents = String.Empty;
            if (documentContents != null)
            {
                using (var reader = new StreamReader(documentContents))
                {
                    contents = reader.ReadToEnd();
                }
            }

            DocumentText = contents;
        }


        public string DocumentTitle
        {
            get => documentTitle;
            set
            {
                // DocumentTitleChanged is raised only when the title actually changes.
                if (value == documentTitle)
                    return;
                documentTitle = value;
                DocumentTitleChanged?.Invoke(this, new WebBrowserDocumentTitleChangedEventArgs());
            }
        }

        public bool UseSystemThemeColors
        {
            get => useSystemThemeColors;
            set
            {
                // Toggling recomputes the background from either the system theme or white.
                if (value == useSystemThemeColors)
                    return;
                useSystemThemeColors = value;
                SetBackgroundColor();
            }
        }

        public SolidColorBrush BackgroundColor
        {
            get => backgroundColor;
            set
            {
                // Ignored until the template provides BrowserGrid, which is why OnApplyTemplate
                // calls SetBackgroundColor again.
                if (BrowserGrid == null || value == backgroundColor)
                    return;

                if (!BrowserGrid.Dispatcher.CheckAccess())
                {
                    BrowserGrid.Dispatcher.Invoke(() => BackgroundColor = value);
                    return;
                }

                backgroundColor = value;

                if (BrowserGrid != null)
                    BrowserGrid.Background = backgroundColor;
            }
        }
        #endregion

        public event EventHandler TemplateApplied;

        /// <summary>
        /// Sets the default style keys so WPF finds the styles that supply the template parts.
        /// </summary>
        static TorbeTraChromium()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TorbeTraChromium), new FrameworkPropertyMetadata(typeof(TorbeTraChromium)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Grid), new FrameworkPropertyMetadata(typeof(Grid)));
        }

        /// <summary>
        /// Settings setup runs before the ChromiumWebBrowser is created; this browser serves until
        /// OnApplyTemplate replaces it with the templated one.
        /// </summary>
        public TorbeTraChromium()
        {
            RunWebBrowserSetup();
            Chromium = new ChromiumWebBrowser();
            SetCustomHandlers();
            RenderOptions.SetBitmapScalingMode(Chromium, BitmapScalingMode.HighQuality);

            systemTheme = new SystemTheme();
            useSystemThemeColors = false;
            SetBackgroundColor();
            HookEvents();
        }

        /// <summary>
        /// Detaches handlers from the current Chromium and theme before OnApplyTemplate replaces
        /// the browser, so the old browser stops reporting into this control.
        /// </summary>
        private void UnHookEvents()
        {
            // remove event handlers
            if (Chromium != null)
            {
                Chromium.AddressChanged -= OnAddressChanged;
                Chromium.LoadingStateChanged -= OnLoadingStateChanged;
                Chromium.LoadError -= OnLoadError;
                Chromium.TitleChanged -= OnTitleChanged;
                Chromium.IsBrowserInitializedChanged -= OnBrowserInitializedChanged;
                Chromium.FrameLoadEnd -= OnFrameLoadEnded;
            }

            if (systemTheme != null)
                systemTheme.ThemeChanged -= OnThemeChanged;
        }

        /// <summary>
        /// Called from the constructor and again from OnApplyTemplate once the templated browser is
        /// in place.
        /// </summary>
        private void HookEvents()
        {
            // set event handlers
            if (Chromium != null)
            {
                Chromium.AddressChanged += OnAddressChanged;
                Chromium.LoadingStateChanged += OnLoadingStateChanged;
                Chromium.LoadError += OnLoadError;
                Chromium.TitleChanged += OnTitleChanged;
                Chromium.IsBrowserInitializedChanged += OnBrowserInitializedChanged;
                Chromium.JavascriptMessageReceived += OnJavascriptMessageReceived;
                Chromium.FrameLoadEnd += OnFrameLoadEnded;
            }

            if (systemTheme != null)
                systemTheme.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// Order matters: unhook from the constructor's browser, fetch both template parts, reapply
        /// handlers and background to them, then hook events. The control becomes its own
        /// DataContext only when none is set, and TemplateApplied is raised last.
        /// </summary>
        public override void OnApplyTemplate()
        {
            UnHookEvents();
            BrowserGrid = GetTemplateChild(PartGrid) as Grid;
            if (BrowserGrid == null)
                throw new Exception("Unable to locate PART_GRID in template.");

            Chromium = GetTemplateChild(PartChromium) as ChromiumWebBrowser;
            if (Chromium == null)
                throw new Exception("Unable to locate PART_CHROMIUM in template.");

            SetCustomHandlers();

            SetBackgroundColor();
            HookEvents();

            if (DataContext == null)
                DataContext = this;

            TemplateApplied?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// PopupBehavior is copied into the lifespan handler at this call, so later changes reach
        /// only handlers created afterwards; EnableMicrosoftSSO is read through a lambda on each
        /// request.
        /// </summary>
        private void SetCustomHandlers()
        {

            Chromium.MenuHandler = new ChromiumContextMenu();
            Chromium.DownloadHandler = new DownloadHandler();
            Chromium.LifeSpanHandler = new ChromiumLifespanHandler { PopupBehavior = PopupBehavior };
            Chromium.RequestHandler = new NavigationRequestHandler(url => NavigationAllowed?.Invoke(url) ?? true, () => EnableMicrosoftSSO);
        }

        #region IWebBrowser Execution Methods

        /// <summary>
        /// Returns false without navigating when the browser is not initialized or has no earlier
        /// entry.
        /// </summary>
        public bool GoBack()
        {
            if (Chromium.IsBrowserInitialized && Chromium.CanGoBack)
            {
                Chromium.Back();
                return true;
            }
            return false;
        }

        public bool GoForward()
        {
            if (Chromium.IsBrowserInitialized && Chromium.CanGoForward)
            {
                Chromium.Forward();
                return true;
            }
            return false;
        }

        public void Stop()
        {
            if (Chromium.IsBrowserInitialized)
                Chromium.Stop();
        }

        public void Reload()
        {
            if (Chromium.IsBrowserInitialized)
                Chromium.Reload();
        }

        /// <summary>
        /// Uses the dispatcher-aware IsBrowserInitialized property instead of reading Chromium
        /// directly.
        /// </summary>
        public void Print()
        {
            if (IsBrowserInitialized)
                Chromium.Print();
        }

        public void ShowPrintDialog()
        {
            Print();
        }

        public void ShowDevTools()
        {
            if (Chromium.IsBrowserInitialized)
                Chromium.GetBrowser().GetHost().ShowDevTools();
        }

        /// <summary>
        /// Sends a DevTools Emulation.setEmulatedMedia message on the CEF UI thread; the first call
        /// with "print" sends {"id":1, "method": "Emulation.setEmulatedMedia", "params": {"media":
        /// "print"} }.
        /// </summary>
        public void SetMedium(string medium)
        {
            if (Chromium.IsBrowserInitialized)
            {
                Cef.UIThreadTaskFactory.StartNew(delegate
                {
                    const string script = @"{{""id"":{0}, ""method"": ""Emulation.setEmulatedMedia"", ""params"": {{""media"": ""{1}""}} }}";
                    var message = string.Format(script, ++_browserMessageId, medium);
                    Chromium.GetBrowser().GetHost().SendDevToolsMessage(message);
                });
            }
        }

        /// <summary>
        /// Marshals to Chromium's dispatcher and then goes through the Address setter, so the cache
        /// and the browser stay in step.
        /// </summary>
        public void Navigate(string url)
        {
            if (!Chromium.Dispatcher.CheckAccess())
            {
                Chromium.Dispatcher.Invoke(() =>
                {
                    Navigate(url);
                });
                return;
            }

            Address = url;
        }

        public void Hide()
        {
            if (!CheckAccess())
            {
                Dispatcher.Invoke(Hide);
                return;
            }

            Visibility = Visibility.Hidden;
        }

        public void Show()
        {
            if (!CheckAccess())
            {
                Dispatcher.Invoke(Show);
                return;
            }

            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// White is the default; with theme colors enabled, each theme component is converted to a
        /// byte and the brush is frozen so other threads can use it.
        /// </summary>
        private void SetBackgroundColor()
        {
            var color = Brushes.White;
            if (systemTheme != null && useSystemThemeColors)
            {
                var bg = systemTheme.GetBackground();
                color = new SolidColorBrush()
                {
                    Color = Color.FromArgb(Convert.ToByte(bg.A), Convert.ToByte(bg.R), Convert.ToByte(bg.G), Convert.ToByte(bg.B))
                };
                color.Freeze();
            }

            BackgroundColor = color;
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            SetBackgroundColor();
        }

        private void RegisterJavascriptBindingObject(object bindingObject, string bindingName)
        {
            if (bindingObject == null)
                return;

            // Binding is lazy: the object is registered only when page script asks for this name,
            // and IsBound prevents a second registration. With isAsync true, script calls on the
            // object return promises.
            Chromium.JavascriptObjectRepository.ResolveObject += new EventHandler<CefSharp.Event.JavascriptBindingEventArgs>((sender, e) =>
            {
                var repo = e.ObjectRepository;
                if (e.ObjectName == bindingName)
                {
                    if (!repo.IsBound(bindingName))
                    {
                        var options = BindingOptions.DefaultBinder;
                        repo.Register(bindingName, bindingObject, isAsync: true, options: options);

                    }
                }
            });
        }

        /// <summary>
        /// Does nothing when the main frame cannot run script; args are passed on only when some
        /// are given.
        /// </summary>
        public void ExecuteScriptAsync(string script, params object[] args)
        {
            if (!Chromium.CanExecuteJavascriptInMainFrame)
                return;

            if (args.Any())
                Chromium.ExecuteScriptAsync(script, args);
            else
                Chromium.ExecuteScriptAsync(script);
        }

        public async Task<WebBrowserJavascriptResponse> EvaluateScriptAsync(string script,
            params object[] args)
        {
            // Returns a failed response instead of throwing when script cannot run yet.
            if (!Chromium.CanExecuteJavascriptInMainFrame)
                return new WebBrowserJavascriptResponse
                {
                    Message = "Unable to Execute Javascript at this time.",
                    Result = null,
                    Success = false
                };

            var jsResponse = args.Any()
                ? await Chromium.EvaluateScriptAsync(script, args)
                : await  Chromium.EvaluateScriptAsync(script);

            return new WebBrowserJavascriptResponse
            {
                Message = jsResponse.Message,
                Result = jsResponse.Result,
                Success = jsResponse.Success
            };
        }
        #endregion

        public event WebBrowserAddressChangedEventHandler AddressChanged;

        private void OnAddressChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
           
            var args = new WebBrowserAddressChangedEventArgs(e.OldValue as string, e.NewValue as string);
            AddressChanged?.Invoke(this, args);
        }

        public bool EnableMicrosoftSSO { get; set; } = false;

        public event WebBrowserNavigatedEventHandler Navigated;

        public event WebBrowserNavigatingEventHandler Navigating;

        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // No navigation events are raised until an address is known; if Address does not
            // parse, uri stays null.
            if (Address == null)
                return;

            Uri.TryCreate(Address, UriKind.RelativeOrAbsolute, out var uri);

            var args = new WebBrowserNavigatingEventArgs(uri)
            {
                IsComplete = !e.IsLoading
            };

            // Navigating is raised both when loading starts and when it ends, with IsComplete
            // telling which.
            Navigating?.Invoke(sender, args);

            if (e.IsLoading)
                return;

            // Once loading ends, the browser takes focus, and Navigated and then DocumentCompleted
            // are raised.
            e.Browser.GetHost().SetFocus(true);

            var navigatedEventArgs = new WebBrowserNavigatedEventArgs(uri)
            {
                IsComplete = !e.IsLoading
            };

            Navigated?.Invoke(sender, navigatedEventArgs);

            // This seems to be the only equivalent method in CefSharp for the WebBrowserExt
            // version of this called "OnDocumentCompleted"
            DocumentCompleted?.Invoke(sender, new WebBrowserDocumentCompletedEventArgs());
        }

        public event WebBrowserLoadErrorEventHandler LoadError;
        private void OnLoadError(object sender, LoadErrorEventArgs e)
        {
            // Chromium's error code is passed on as a plain int together with its text and the
            // failed URL.
            var args = new WebBrowserLoadErrorEventArgs(this, (int) e.ErrorCode,    e.ErrorText, e.FailedUrl);

            LoadError?.Invoke(this, args);
        }

        public event WebBrowserTitleChangedEventHandler TitleChanged;

        private void OnTitleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var newTitle = e.NewValue as string;
            // Updating DocumentTitle first raises DocumentTitleChanged before TitleChanged.
            DocumentTitle = newTitle;
            var args = new WebBrowserTitleChangedEventArgs(e.OldValue as string, newTitle);

            TitleChanged?.Invoke(this, args);
        }

        public event WebBrowserInitializedChangedEventHandler BrowserInitializedChanged;

        private void OnBrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool isInitialized)
            {
                if (isInitialized)
                {
                    // Once the browser is ready the binding is registered and the page loads
                    // Chromium's address, or else the cached one, so an address set before
                    // initialization is still loaded.
                    RegisterJavascriptBindingObject(objectForScripting, ObjectForScriptingName);

                    // Load the address
                    Chromium.Load(Chromium.Address ?? Address);

                    // setup cookie manager
                    cookieManager = Cef.GetGlobalCookieManager();
                }

                // Raised for both true and false values.
                BrowserInitializedChanged?.Invoke(this, new WebBrowserInitializedChangedEventArgs(isInitialized));

            }
        }

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public event WebBrowserDocumentTitleChangedEventHandler DocumentTitleChanged;

        private void OnJavascriptMessageReceived(object sender, CefSharp.JavascriptMessageReceivedEventArgs e)
        {
        }

        #region Custom Navigation
        public event WebBrowserFrameLoadEndEventHandler FrameLoadEnded;

        /// <summary>
        /// When the frame is no longer valid the event reports a null URL and a non-main frame;
        /// IsBrowserLoading is cleared after any frame finishes.
        /// </summary>
        private void OnFrameLoadEnded(object sender, FrameLoadEndEventArgs args)
        {
            string url = null;
            bool frameTypeMain = false;
            var statusCode = args.HttpStatusCode; 

            if (args.Frame.IsValid)
            {
                url = args.Frame.Url;
                frameTypeMain = args.Frame.IsMain;
           }

            if (FrameLoadEnded != null)
            {
                FrameLoadEnded(this, new WebBrowserFrameLoadEndEventArgs(url, statusCode, frameTypeMain));
            }

            IsBrowserLoading = false;

            if (HideBrowserScrollbars && args.Frame.IsValid && args.Frame.IsMain)
            {
                // Hiding the body overflow is applied only to the main frame.
                args.Browser.MainFrame.ExecuteJavaScriptAsync("document.body.style.overflow = 'hidden'");
            }
        }
        #endregion

        #region Cookie Methods

        /// <summary>
        /// A cookie with no expiry is reported as expiring at DateTime.MaxValue.
        /// </summary>
        public async Task<List<Cookie>> ReadCookiesAsync()
        {
            if (cookieManager == null)
                cookieManager = Cef.GetGlobalCookieManager();
            var cookies = await cookieManager.VisitAllCookiesAsync();
            return cookies.Select(cookie => new Cookie
            {
                Name = cookie.Name,
                Domain = cookie.Domain,
                Path = cookie.Path,
                Expires = cookie.Expires ?? DateTime.MaxValue,
                Value = cookie.Value,
                HttpOnly = cookie.HttpOnly
            }).ToList();
        }

        public async Task DeleteCookiesAsync(System.Collections.Generic.IEnumerable<Cookie> cookiesToDelete)
        {
            if (cookiesToDelete == null)
                return;

            if (cookieManager == null)
                cookieManager = Cef.GetGlobalCookieManager();

            foreach (var cookie in cookiesToDelete)
            {
                if (cookie == null)
                    continue;

                await cookieManager.DeleteCookiesAsync($"https://{cookie.Domain.TrimStart('.')}", cookie.Name);
            }
        }

        public async Task DeleteAllCookiesAsync()
        {
            if (cookieManager == null)
                cookieManager = Cef.GetGlobalCookieManager();

            // With no URL or name, the cookie manager deletes every cookie.
            await cookieManager.DeleteCookiesAsync();
        }
        #endregion

        public void ClearLocalStorage()
        {
            ExecuteScriptAsync("window.localStorage.clear();");
        }

        /// <summary>
        /// Alt+Left and Alt+Right navigate back and forward; the key is marked handled even when
        /// there is no history to move through.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            var handled = false;
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                if (Keyboard.IsKeyDown(Key.Left))
                {
                    GoBack();
                    handled = true;
                   
                }

                if (Keyboard.IsKeyDown(Key.Right))
                {
                    GoForward();
                    handled = true;
                }
            }

            e.Handled = handled;
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Returns whether Chromium settings are initialized; the constructor ignores the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RunWebBrowserSetup()
        {
            ChromiumSettings.InitializeDefault();
            return ChromiumSettings.IsInitialized;
        }

        public void TakeFocus()
        {
            Focus();
            Keyboard.Focus(this);
        }

        /// <summary>
        /// Passes keyboard focus on to the inner browser, which receives the actual key input.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            Keyboard.Focus(Chromium);
        }

        /// <summary>
        /// Handlers are detached before the browser is disposed; the temp HTML file is deleted only
        /// if one was created and still exists.
        /// </summary>
        public void Dispose()
        {
            UnHookEvents();
            Chromium.Dispose();

            if (tempFilePath != null && File.Exists(tempFilePath))
                TELTATRO.CoreKit.FileSystem.Shared.TryDeleteFile(new Url(tempFilePath));
        }

        /// <summary>
        /// Returns early when Chromium reports IsInitialized; otherwise runs the default settings
        /// setup.
        /// </summary>
        public void Initialize()
        {
            if (Chromium.IsInitialized)
                return;

            ChromiumSettings.InitializeDefault();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            var chromiumWebBrowser = Chromium;
            if (chromiumWebBrowser == null)
                return;

            // The host is null until the browser is created; invalidating the view makes the
            // browser repaint at the new size.
            var chromiumHost = chromiumWebBrowser.GetBrowserHost();
            chromiumHost?.Invalidate(PaintElementType.View);

        }
    }
}
