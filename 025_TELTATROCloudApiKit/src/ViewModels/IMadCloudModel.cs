/*
 * Read-only view model contract that exposes only a UserModel through its single User property.
 */
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.Project;
using TELTATRO.CloudApiKit.Models.SourceControl;
using System.Collections.Concurrent;

namespace TELTATRO.CloudApiKit.ViewModels
{
	public interface IMadCloudModel
	{
		UserModel User { get; }
	}
}
