/*
 * Action-name strings, each valued as its constant's name without the ActionName prefix and
 * spelled exactly as the constant is.
 */
namespace Fleet.Constants
{
    public static class BaseModelConstant
    {
        public const string ActionNameLoad = "Load";
        public const string ActionNamePatch = "Patch";
        public const string ActionNameCreateOrder = "CreateOrder";
        public const string ActionNameSaveRemark = "SaveRemark";
        public const string ActionNameUpdateAdditonalInformation = "UpdateAdditonalInformation";
    }
}
