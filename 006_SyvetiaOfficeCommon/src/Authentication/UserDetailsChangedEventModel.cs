/*
 * Combines a UserData instance with super-user and multiple-licence access flags for a
 * user-details change.
 */
using Syvetia.Office.Common.Data;

namespace Syvetia.Office.Common.Authentication
{
    public class UserDetailsChangedEventModel
    {
        public UserData UserData { get; set; }
        public bool IsSuperUser { get; set; }
        public bool HasAccessToMultipleLicences { get; set; }
    }
}
