/*
 * Carries a patch request body as one string on top of BaseModel.
 */
namespace Application.Models
{
    public class PatchBaseModel : BaseModel
    {
        public string PatchRequestBody { get; set; }
    }
}
