/*
 * A labeled phone number; UserModel.PhoneNumber reads the Value of the first one in its list.
 */
namespace TELTATRO.CloudApiKit.Models.Identity
{
    public class PhoneNumberModel
    {
        public int Id { get; set; }

        public string Label { get; set; }

        public string Value { get; set; }
    }
}
