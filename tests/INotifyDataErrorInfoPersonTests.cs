/*
 * Tests the INotifyDataErrorInfo Person: required messages on a new instance, one refused SSN, and
 * the background homepage check. The homepage test serves one page from a local HttpListener and
 * points a second check at a port with nothing listening. It also replaces a third address while
 * that address's check runs. All three checks run concurrently, and each is waited for with a time
 * bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ValidationMethods.Defines;
using ValidationMethods.INotifyDataErrorInfo;
using Xunit;

namespace ValidationMethods.Tests
{
    /// <summary>
    /// The INotifyDataErrorInfo form: its view binds with ValidatesOnNotifyDataErrors, OK closes
    /// only while IsValid is true, and the homepage is checked for reachability in the background.
    /// </summary>
    public class INotifyDataErrorInfoPersonTests
    {
        private static IEnumerable<string> Messages(Person person, string propertyName)
        {
            // GetErrors returns Error objects here; only their messages are compared.
            return ((IEnumerable<Error>)person.GetErrors(propertyName)).Select(e => e.Message);
        }

        [Fact]
        public void IsValidReportsRequiredMessagesUntilTheEntryIsValid()
        {
            var person = new Person();

            Assert.False(person.IsValid);
            Assert.True(person.HasErrors);
            var required = new Dictionary<string, string>
            {
                { "FirstName", "First name is required." },
                { "LastName", "Last name is required." },
                { "Gender", "Gender is required." },
                { "MaritalStatus", "Marital status is required." },
                { "SSN", "Social security number is required." },
                { "DayOfBirth", "Day of birth is required." },
                { "Identification", "Identification is required." },
                { "Phone", "Phone number is required." },
                { "Email", "Email is required." },
            };
            foreach (var entry in required)
                Assert.Equal(new[] { entry.Value }, Messages(person, entry.Key));

            person.FirstName = "Jane";
            person.LastName = "Doe";
            person.Gender = Gender.Female;
            person.MaritalStatus = MaritalStatus.Widowed;
            person.SSN = "123-45-6788";
            person.DayOfBirth = DateTime.Now.AddYears(-30);
            person.Identification = "ID-4711";
            person.Phone = "212.555.0134";
            person.Email = "jane.doe@example.com";

            Assert.True(person.IsValid);
            Assert.False(person.HasErrors);
        }

        [Fact]
        public void ListedSsnIsRefused()
        {
            var person = new Person();

            person.SSN = "219-09-9999";

            Assert.Equal(new[] { "Please enter a valid social security number." }, Messages(person, "SSN"));
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port, which is read back and
            // released, so the number was free when probed.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Sets the homepage and waits, bounded, for the background check to replace the
        /// "in progress" entry; returns the errors it left.
        /// </summary>
        private static async Task<IEnumerable<string>> CheckHomePage(string url)
        {
            var person = new Person();
            // Continuations run asynchronously, so the awaiting test code does not run inside the
            // ErrorsChanged handler on the thread that raised it.
            var checkDone = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            int homePageChanges = 0;
            person.ErrorsChanged += (sender, e) =>
            {
                // The first HomePage change is the in-progress entry set when the address is
                // assigned; the second is the check's outcome, which completes the wait.
                if (e.PropertyName == "HomePage" && ++homePageChanges == 2)
                    checkDone.TrySetResult(true);
            };

            person.HomePage = url;
            Assert.Equal(new[] { "HomePage validation in progress." }, Messages(person, "HomePage"));
            Assert.False(person.IsValid);

            // Waits at most 30 seconds; if the delay finishes first, Assert.Same fails instead of
            // the test hanging.
            Assert.Same(checkDone.Task, await Task.WhenAny(checkDone.Task, Task.Delay(TimeSpan.FromSeconds(30))));
            // With no errors left, GetErrors returns null, which is mapped to an empty sequence.
            return person.GetErrors("HomePage") == null ? Enumerable.Empty<string>() : Messages(person, "HomePage");
        }

        [Fact]
        public async Task HomePageCheckClearsReachablePagesAndFlagsUnreachableOnes()
        {
            int port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Serves exactly one request and closes the response, so the reachable check sees a
            // successful reply; awaiting this task later confirms the request was served.
            var serving = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                byte[] page = Encoding.UTF8.GetBytes("<html>member page</html>");
                await context.Response.OutputStream.WriteAsync(page, 0, page.Length);
                context.Response.Close();
            });

            // Both checks start here and run at the same time; they are awaited only after the
            // replaced-address case is set up.
            var reachable = CheckHomePage("http://127.0.0.1:" + port + "/");
            // A second probed port with no listener, so this address cannot be reached.
            var unreachable = CheckHomePage("http://127.0.0.1:" + FreePort() + "/");

            // An address replaced while its check runs: that check's late result must not
            // overwrite the newer address's error.
            var replaced = new Person();
            replaced.HomePage = "http://127.0.0.1:" + FreePort() + "/";
            replaced.HomePage = "not a url";
            var lateResult = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Subscribed after the second assignment, so any event caught here comes from the
            // first address's check finishing late.
            replaced.ErrorsChanged += (sender, e) => lateResult.TrySetResult(true);
            var lateResultBound = Task.WhenAny(lateResult.Task, Task.Delay(TimeSpan.FromSeconds(10)));

            Assert.Empty(await reachable);
            Assert.Equal(new[] { "URL is not reachable." }, await unreachable);
            await serving;
            // Either the late event or the 10-second bound ends this wait; the assert below holds
            // only if the late result left the newer error in place.
            await lateResultBound;
            Assert.Equal(new[] { "Please enter a valid URL." }, Messages(replaced, "HomePage"));
        }
    }
}
