/*
 * Holds two flat views of a license. The first keeps keys, label, activation status and a source
 * control group id. The wider one drops the group id and adds company name, vanity base URL,
 * license type and auto-renew settings.
 */
using TELTATRO.CloudApiKit.Domain;

namespace TELTATRO.CloudApiKit.Models.License
{
   public class LicenseModel
   {
      public int Id { get; set; }
      
      public string Key { get; set; }
      
      public string ShortKey { get; set; }
      
      public string KeyLabel { get; set; }

      /// <summary>
      /// Virtual, so a subclass may override this property.
      /// </summary>
      public virtual LicenseActivationType LicenseActivationStatus { get; set; }
      public int SourceControlGroupId { get; set; }
   }

   public class LicenseSimpleModel
   {
      public int Id { get; set; }
      
      public string Key { get; set; }
      
      public string ShortKey { get; set; }
      
      public string KeyLabel { get; set; }
      
      public LicenseActivationType LicenseActivationStatus { get; set; }
      
      [System.ComponentModel.DisplayName("Company Name")]
      public string CompanyName { get; set; }

      public string VanityBaseUrl { get; set; }
      
      public LicenseType LicenseType { get; set; }

      public bool IsAutoRenew { get; set; }
      /// <summary>
      /// Nullable, so a license may carry no month count; nothing here ties its value to
      /// IsAutoRenew.
      /// </summary>
      public int? AutoRenewMonths { get; set; }
   }
}
