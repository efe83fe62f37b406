namespace Fleet.Constants
{
    /// <summary>
    /// Single-member enum; B2B is its only member, with value 0.
    /// </summary>
    public enum VehicleType
    {
        B2B
    }
}
