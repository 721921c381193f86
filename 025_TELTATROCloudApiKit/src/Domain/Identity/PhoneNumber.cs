/*
 * A labeled phone number for a user; User.PhoneNumber returns a number with IsDefault set before
 * any other.
 */
namespace TELTATRO.CloudApiKit.Domain.Identity
{
    public class PhoneNumber : Entity
    {
        public string Label { get; set; }

        public string Value { get; set; }

        public User User { get; set; }

        public bool IsDefault { get; set; }
    }
}
