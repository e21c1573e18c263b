/*
 * Plain data holder describing one user, including flags for super-user status and for access to
 * more than one licence.
 */
namespace Syvetia.Office.Common.API.Models.Auth
{
    public class UserDetailsModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string IdentityHash { get; set; }
        public bool IsSuperUser { get; set; }
        public bool HasAccessToMultipleLicences { get; set; }
    }
}
