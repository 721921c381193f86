namespace TELTATRO.CloudApiKit.Models.Identity
{
    /// <summary>
    /// A user as lists show them: name, initials and avatar.
    /// </summary>
    public class UserSimplifiedModel
    {
        public string Id { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Initials { get; set; }

        public AvatarModel Avatar { get; set; }
    }

    /// <summary>
    /// A stored avatar image: its address and pixel size.
    /// </summary>
    public class AvatarModel
    {
        public int Id { get; set; }

        public string Url { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
