namespace Fleet.Constants.CommonProperty
{
    public static class ConstantVariables
    {
        public const int PageSize = 10;
    }
}
