/*
 * Carries a single integer id, which is 0 when unset.
 */
namespace Application.Models
{
    public class SuccessData
    {
        public int Id { get; set; }
    }
}
