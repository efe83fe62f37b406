namespace CoreLibrary.Helper
{
    /// <summary>
    /// Trims the leading and trailing white space of a model's string properties.
    /// </summary>
    public static class WhiteSpaceHelper
    {
        public static T RtrimLtrim<T>(T model)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanRead && p.CanWrite))
                property.SetValue(model, ((string)property.GetValue(model))?.Trim());
            return model;
        }
    }
}
