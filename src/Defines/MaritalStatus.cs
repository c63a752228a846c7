namespace ValidationMethods.Defines
{
    /// <summary>
    /// The marital states offered by the customer forms' marital status combo box.
    /// </summary>
    public enum MaritalStatus
    {
        Single,
        Married,
        Divorced,
        Widowed
    }
}
