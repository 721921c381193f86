/*
 * License controller for the Salesforce plugin that declares the single feature id "salesforce" on
 * top of the local Catapult controller.
 */
namespace TELTATRO.SalesforceKit
{
	using System.Collections.Generic;
	using TELTATRO.CatapultProjectKit;
	using TELTATRO.LicensingKit;

	public class SalesforceLicenseController : LocalCatapultLicenseController
	{
		#region Methods
		
		/// <summary>
		/// Initializes the feature ids.
		/// </summary>
		/// <returns></returns>
		protected override IList<string> InitializeFeatureIds()
		{
			return new List<string>()
			{
				"salesforce",
			};
		}
		#endregion
	}
}
