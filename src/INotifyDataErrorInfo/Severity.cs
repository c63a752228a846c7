namespace ValidationMethods.INotifyDataErrorInfo
{
    /// <summary>
    /// The severity of an <see cref="Error"/>: a real error, or a note such as a check in progress.
    /// </summary>
    public enum Severity
    {
        ERROR,
        INFORMATION
    }
}
