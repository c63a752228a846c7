/*
 * Runs the same checks against three Person types that share member names but not a common base.
 * It uses dynamic to set and read their properties and IDataErrorInfo to read their messages. One
 * test expects exactly the nine required messages from a new instance and validity once those
 * fields are filled. The other checks name length, age, membership order, the SSN pattern and
 * homepage forms through the indexer.
 */
using System;
using System.Linq;
using ValidationMethods.Defines;
using Xunit;

namespace ValidationMethods.Tests
{
    /// <summary>
    /// The three forms whose Person implements IDataErrorInfo: IDataErrorInfo (ValidatesOnDataErrors),
    /// ValidationErrorTemplates (the same, with an error template) and DataErrorValidationRule
    /// (src/Person.cs, read by an explicit DataErrorValidationRule). Each binding reads the
    /// indexer, and OK closes only while IsValid is true.
    /// </summary>
    public class DataErrorInfoPersonTests
    {
        private static dynamic NewPerson(Type personType)
        {
            // Needs a public parameterless constructor; the result is dynamic, so property names
            // are bound at run time against whichever type is passed.
            return Activator.CreateInstance(personType);
        }

        /// <summary>
        /// Sets exactly the nine required fields with values each type accepts; optional fields
        /// keep their defaults.
        /// </summary>
        private static dynamic ValidPerson(Type personType)
        {
            dynamic person = NewPerson(personType);
            person.FirstName = "Jane";
            person.LastName = "Doe";
            person.Gender = Gender.Female;
            person.MaritalStatus = MaritalStatus.Married;
            person.DayOfBirth = DateTime.Now.AddYears(-30);
            person.SSN = "123-45-6788";
            person.Identification = "ID-4711";
            person.PhoneNumber = "(212) 555-0134";
            person.Email = "jane.doe@example.com";
            return person;
        }

        [Theory]
        [InlineData(typeof(ValidationMethods.IDataErrorInfo.Person))]
        [InlineData(typeof(ValidationMethods.ValidationErrorTemplates.Person))]
        [InlineData(typeof(ValidationMethods.DataErrorValidationRule.Person))]
        public void NewPersonListsRequiredMessagesUntilTheEntryIsValid(Type personType)
        {
            var person = (System.ComponentModel.IDataErrorInfo)NewPerson(personType);

            Assert.False(((dynamic)person).IsValid);
            // Error joins the messages with newlines, and splitting and sorting them ordinally
            // makes the assert independent of the order each type uses. The homepage is absent
            // from the list because it is optional.
            Assert.Equal(
                new[]
                {
                    "DayOfBirth is required.", "Email address is required.", "FirstName is required.",
                    "Gender is required.", "Identification is required.", "LastName is required.",
                    "MaritalStatus is required.", "PhoneNumber is required.", "Social security number is required.",
                },
                person.Error.Split(Environment.NewLine).OrderBy(m => m, StringComparer.Ordinal));

            Assert.True(ValidPerson(personType).IsValid);
        }

        [Theory]
        [InlineData(typeof(ValidationMethods.IDataErrorInfo.Person))]
        [InlineData(typeof(ValidationMethods.ValidationErrorTemplates.Person))]
        [InlineData(typeof(ValidationMethods.DataErrorValidationRule.Person))]
        public void NameAgeMembershipSsnAndHomePageRules(Type personType)
        {
            dynamic person = ValidPerson(personType);
            var info = (System.ComponentModel.IDataErrorInfo)person;

            // Length 1 is refused and length 2, the lower bound, is accepted, with an empty string
            // as the indexer's no-error value.
            person.FirstName = "J";
            Assert.Equal("First Name needs to be between 2 and 50 characters.", info["FirstName"]);
            person.FirstName = "Jo";
            Assert.Equal(string.Empty, info["FirstName"]);

            // One day short of 18 years, so the age rule fails.
            person.DayOfBirth = DateTime.Now.AddYears(-18).AddDays(1);
            Assert.Equal("You must be at least 18 years old to be an member.", info["DayOfBirth"]);

            // A start one day after the end is reported under both date properties.
            person.MembershipStartDate = person.MembershipEndDate.AddDays(1);
            Assert.Equal("Membership start date must be before membership end date.", info["MembershipStartDate"]);
            Assert.Equal("Membership start date must be before membership end date.", info["MembershipEndDate"]);

            // 219-09-9999 is one of the numbers the pattern lists as refused.
            person.SSN = "219-09-9999";
            Assert.Equal("Please enter a valid social security number.", info["SSN"]);

            // A port and a query string are both accepted by the homepage check.
            person.HomePage = "http://localhost:8080/";
            Assert.Equal(string.Empty, info["HomePage"]);
            person.HomePage = "http://www.example.com/search?q=member&page=2";
            Assert.Equal(string.Empty, info["HomePage"]);
        }
    }
}
