namespace ValidationMethods.Defines
{
    /// <summary>
    /// One value per validation method; the main window passes it to ShowViewCommand, which opens
    /// that method's customer form.
    /// </summary>
    public enum ValidationViews
    {
        DataAnnotation,
        IDataErrorInfo,
        ValidationRule,
        ValidationRule_Binding,
        BindingGroup,
        ErrorTemplates,
        DataErrorValidationRule,
        ExceptionValidationRule,
        INotifyDataErrorInfo
    }
}
