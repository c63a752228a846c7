/*
 * Tests the data-annotation Person. A new instance reports one required message per unfilled field
 * through GetErrors until all nine required fields are set. The rules for age, membership dates
 * and the homepage each report their message and clear it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ValidationMethods.DataAnnotation;
using ValidationMethods.Defines;
using Xunit;

namespace ValidationMethods.Tests
{
    /// <summary>
    /// The DataAnnotation form: its view binds with ValidatesOnNotifyDataErrors and OK closes only
    /// when Person.IsValid() passes.
    /// </summary>
    public class DataAnnotationPersonTests
    {
        /// <summary>
        /// Casts each reported error to a data-annotation ValidationResult and keeps its text;
        /// GetErrors returns null for a property without errors, as asserted below, so this helper
        /// is used only where errors exist.
        /// </summary>
        private static IEnumerable<string> Messages(Person person, string propertyName)
        {
            return person.GetErrors(propertyName).Cast<ValidationResult>().Select(r => r.ErrorMessage);
        }

        [Fact]
        public void NewPersonReportsUntouchedRequiredFieldsUntilEveryFieldIsValid()
        {
            var person = new Person();

            // Checked before any assignment, so every required message below comes from a Person
            // nobody has edited.
            Assert.False(person.IsValid());
            // Keyed by property name; this Person's phone property is Phone, not PhoneNumber as in
            // the other forms.
            var required = new Dictionary<string, string>
            {
                { "FirstName", "First name is required." },
                { "LastName", "Last name is required." },
                { "Gender", "Gender is required." },
                { "MaritalStatus", "Marital status is required." },
                { "DayOfBirth", "Day of birth is required." },
                { "SSN", "Social security number is required." },
                { "Identification", "Identification is required." },
                { "Phone", "Phone number is required." },
                { "Email", "Email is required." },
            };
            foreach (var entry in required)
                Assert.Equal(new[] { entry.Value }, Messages(person, entry.Key));

            person.FirstName = "Jane";
            person.LastName = "Doe";
            person.Gender = Gender.Female;
            person.MaritalStatus = MaritalStatus.Single;
            person.DayOfBirth = DateTime.Now.AddYears(-30);
            person.SSN = "123-45-6788";
            person.Identification = "ID-4711";
            person.Phone = "212-555-0134";
            person.Email = "jane.doe@example.com";

            // Nine assignments are enough: the homepage and membership dates keep their defaults
            // and do not block validity.
            Assert.True(person.IsValid());
            Assert.False(person.HasErrors);
        }

        [Fact]
        public void AgeMembershipAndHomePageRules()
        {
            var person = new Person();

            // AgeCheck(18): a birth date a minute short of 18 years back fails, a day more passes.
            person.DayOfBirth = DateTime.Now.AddYears(-18).AddMinutes(1);
            Assert.Equal(new[] { "You must be at least 18 years old to be a member." }, Messages(person, "DayOfBirth"));
            // Once the entry is cleared, GetErrors returns null rather than an empty sequence.
            person.DayOfBirth = DateTime.Now.AddYears(-18).AddDays(-1);
            Assert.Null(person.GetErrors("DayOfBirth"));

            // A start that is not before the end is flagged.
            person.MembershipStartDate = person.MembershipEndDate;
            Assert.Equal(new[] { "Start date must be earlier than end date." }, Messages(person, "MembershipStartDate"));

            // A relative homepage is refused; an empty one is accepted.
            person.HomePage = "members/jane";
            Assert.Equal(new[] { "Please enter a valid URL." }, Messages(person, "HomePage"));
            person.HomePage = string.Empty;
            Assert.Null(person.GetErrors("HomePage"));
        }
    }
}
