namespace Fleet.Helper
{
    public static class WhiteSpaceHelper
    {
        /// <summary>
        /// Trims the leading and trailing white space of the model's writable text properties.
        /// </summary>
        public static T RtrimLtrim<T>(this T model)
        {
            if (model == null) return model;
            foreach (var property in model.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanRead && p.CanWrite))
                property.SetValue(model, ((string)property.GetValue(model))?.Trim());
            return model;
        }
    }
}
