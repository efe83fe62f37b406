using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    /// <summary>[Required] where the model's PricingModel is Dynamic: only then do its forms show the field (the client, its manager and designation).</summary>
    public class RequiredWhenDynamicAttribute : RequiredAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
            => Equals(validationContext.ObjectType.GetProperty("PricingModel")?.GetValue(validationContext.ObjectInstance), "Dynamic")
                ? base.IsValid(value, validationContext) : ValidationResult.Success;
    }
}
