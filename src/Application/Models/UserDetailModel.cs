/*
 * Carries a single user id, which is null when unset.
 */
namespace Application.Models
{
    public class UserDetailModel
    {
        public string AspnetUserId { get; set; }
    }
}
