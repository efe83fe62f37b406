namespace Fleet.Helper
{
    public static class WhiteSpaceHelper
    {
        /// <summary>
        /// Trims the white space around every writable string property of the model.
        /// </summary>
        public static T RtrimLtrim<T>(T model)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanRead && p.CanWrite))
                property.SetValue(model, ((string)property.GetValue(model))?.Trim());
            return model;
        }
    }
}
