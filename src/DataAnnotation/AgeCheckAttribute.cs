/*
 * Validation attribute that fails a date of birth less than a set number of whole years before the
 * current local time. A null value passes, which leaves a missing date to other attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ValidationMethods.DataAnnotation
{
    [AttributeUsage(
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Parameter,
    AllowMultiple = false)]
    public class AgeCheckAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            DateTime? dateOfBirthValue = (DateTime?)value;
            DateTime minimumDate = DateTime.Now.AddYears(-1*MinimumAge);            
            // With MinimumAge 18, any date on or after the moment eighteen years before now is too
            // recent and yields the formatted error.
            if (dateOfBirthValue != null && dateOfBirthValue >= minimumDate)
            {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }
            return ValidationResult.Success;
        }

        public int MinimumAge { get; private set; }

        public AgeCheckAttribute(int minimumAge)
        {
            MinimumAge = minimumAge;
        }        
    }
}
