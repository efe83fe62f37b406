namespace CoreLibrary.Helper
{
    public static class WhiteSpaceHelper
    {
        /// <summary>
        /// Trims the leading and trailing white space of every string property of the model.
        /// </summary>
        public static T RtrimLtrim<T>(T model)
        {
            foreach (var property in model.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetIndexParameters().Length == 0))
                property.SetValue(model, ((string)property.GetValue(model))?.Trim());
            return model;
        }
    }
}
