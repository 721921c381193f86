namespace TELTATRO.CloudApiKit.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using TELTATRO.CloudApiKit.Models;

    public interface IDialogService
    {
        /// <summary>
        /// This is synchronously and will be shown modal. The return type is a DialogResponse of CloudLoginResult
        /// which contains the CloudProviderToken and PublishKey see the namespace TELTATRO.CloudApiKit.Models.CloudLoginResult
        /// </summary>
        DialogResponse<CloudLoginResult> ShowLoginDialog();

        /// <summary>
        /// This will spawn a task while viewing the BusyIndicator with animation and a title.
        /// </summary>
        /// <param name="task">a Delegate for the Task result.</param>
        /// <param name="titleText">The text that would appear on the top.</param>
        void ShowProgressDialog(Func<Task> task, string titleText);

        /// <summary>
        /// This will return an existing Dialog cached in memory. 
        /// This is assuming we already registered it.
        /// </summary>
        /// <typeparam name="T">he registered Wpf Dialog's ViewModel.</typeparam>
        T GetDialog<T>();

        /// <summary>
        /// Shows a dialog instance directly and returns its response.
        /// </summary>
        DialogResponse ShowWpfDialog<T>(T dialog);
    }
}
