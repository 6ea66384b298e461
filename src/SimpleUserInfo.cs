/*
 * Holds a user's numeric identifier, names, location and photo address as plain settable
 * properties with no checks.
 */
namespace Utils
{
    public class SimpleUserInfo
    {
        public long Uid { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string PhotoUrl { get; set; }
    }
}
