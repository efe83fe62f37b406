/*
 * Location tags kept as string constants; nameof makes each value equal its identifier, for
 * example GarageDelivery holds "GarageDelivery", so renaming a member changes the stored text.
 */
namespace Fleet.Constants;

public  static class PickTakenLocation
{
    public const string EmployeeCollection = nameof(EmployeeCollection);
    public const string EmployeeDelivery = nameof(EmployeeDelivery);
    public  const string GarageCollection = nameof(GarageCollection);
    public const string GarageDelivery = nameof(GarageDelivery);
    public const string CarWashingByDriver = nameof(CarWashingByDriver);
    public const string UserDiagnosisPictures = nameof(UserDiagnosisPictures);
}
