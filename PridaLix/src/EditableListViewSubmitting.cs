/*
 * Declares the handler signature: a sender plus EditableListViewSubmittingEventArgs.
 */
namespace PridaLix
{
	public delegate void EditableListViewSubmitting(object sender, EditableListViewSubmittingEventArgs e);
}
