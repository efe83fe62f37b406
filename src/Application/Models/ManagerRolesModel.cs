/*
 * Carries one role name string.
 */
namespace Application.Models
{
    public class ManagerRolesModel
    {
        public string Name { get; set; }
    }
}
