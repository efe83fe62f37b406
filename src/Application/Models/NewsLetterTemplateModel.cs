namespace Application.Models
{
    public class NewsLetterTemplateModel
    {
    }
}
