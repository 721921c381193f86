/*
 * Builds the designer controls, then replaces their texts with localized strings.
 * DestinationDialog is null when the host dialog does not implement IDestinationDialog.
 */
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using System.Windows.Forms;

namespace TELTATRO.MitaFen
{
    public partial class SyndicateDestinationOptions : DialogPanel
    {
        protected IDestinationDialog DestinationDialog => Dialog as IDestinationDialog;

        public SyndicateDestinationOptions()
        {
            InitializeComponent();
            InitLocalizedStrings();
        }
    }
}
