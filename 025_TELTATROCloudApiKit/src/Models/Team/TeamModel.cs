namespace TELTATRO.CloudApiKit.Models.Team
{
    /// <summary>
    /// A group of users under one licence.
    /// </summary>
    public class TeamModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int LicenseId { get; set; }

        public string Description { get; set; }

        public string Initials { get; set; }
    }
}
