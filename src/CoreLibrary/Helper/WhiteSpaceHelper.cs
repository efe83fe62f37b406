namespace CoreLibrary.Helper
{
    public static class WhiteSpaceHelper
    {
        /// <summary>
        /// Trims the spaces around every text property of the model.
        /// </summary>
        public static T RtrimLtrim<T>(this T model)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanRead && p.CanWrite))
                property.SetValue(model, (property.GetValue(model) as string)?.Trim());
            return model;
        }
    }
}
