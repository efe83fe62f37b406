/*
 * Lists the page actions Load and Delete.
 */
namespace Fleet.Resources.Enums
{
    public enum PageActions
    {
        Load,
        Delete
    }
}
