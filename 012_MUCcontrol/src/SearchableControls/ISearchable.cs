namespace SearchableControls
{
    /// <summary>
    /// A control support find and replace function
    /// </summary>
    public interface ISearchable
    {
        /// <summary>
        /// Find dialog attached to this control.
        /// </summary>
        FindDialog FindDialog { get; }
    }
}
