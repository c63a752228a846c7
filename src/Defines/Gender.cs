namespace ValidationMethods.Defines
{
    /// <summary>
    /// The genders offered by the customer forms' gender combo box.
    /// </summary>
    public enum Gender
    {
        Male,
        Female
    }
}
