/*
 * Delegate types for search and replace events, each carrying its own argument type.
 */
namespace SearchableControls
{
    public delegate void SearchEventHandler(object sender, SearchEventArgs e);
    public delegate void ReplaceEventHandler(object sender, ReplaceEventArgs e);
}
