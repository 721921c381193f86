namespace TELTATRO.SalesforceKit
{
  using TELTATRO.CoreKit;
  using TELTATRO.LicensingKit;

  /// <summary>
  /// Implements a Salesforce plugin license controller. 
  /// </summary>
  public class SalesforceLicenseController : PluginLicenseController
  {
    #region shared singleton 

    /// <summary>
    /// Stores the shared instance.
    /// </summary>
    private static SalesforceLicenseController _shared;

    /// <summary>
    /// Gets a shared singleton.
    /// </summary>
    public static SalesforceLicenseController Shared
    {
      get
      {
        // Lazy creation is not synchronized, so two threads reading Shared at the same time can
        // each construct a controller and one may be replaced.
        if (_shared == null)
        {
          _shared = new SalesforceLicenseController();
        }
        // Every later read returns the same instance, so license state set through Shared is seen
        // by all callers.
        return _shared;
      }
    }

    #endregion

    /// <summary>
    /// Initializes a new instance of <see cref="SalesforceLicenseController"/> class.
    /// </summary>
    public SalesforceLicenseController()
      : base(new SalesforceLicenseConfiguration())
    {
    }
  }
}
