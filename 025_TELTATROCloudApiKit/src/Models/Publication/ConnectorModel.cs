/*
 * Records a typed connection to a URL under a license, with Settings kept as a raw string and an
 * optional LicenseUserId.
 */
using System;
using TELTATRO.CloudApiKit.Enums;

namespace TELTATRO.CloudApiKit.Models.Publication
{
    public class ConnectorModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public ConnectionType ConnectionType { get; set; }

        public string Url { get; set; }

        public int LicenseId { get; set; }

        public string Settings { get; set; }

        public int? LicenseUserId { get; set; }

        public DateTime? CreatedOn { get; set; }

        public bool IsDeleted { get; set; }
    }
}
