/*
 * Title and body text for a prompt confirming a delete.
 */
namespace Fleet.Constants;

public static class DeleteConfirmation
{
    public const string Title = "Delete";
    public const string Text = "Are you sure you want to delete this item?";
}
